using System;
using System.IO;

namespace Telerik.VSX.ProductUsed
{
    /// <summary>
    /// A project given by its root folder. The folder never changes, so ProjectContextChanged is
    /// never raised; DocumentSaved is raised through OnDocumentSaved.
    /// </summary>
    public class ProjectContext : IProjectContext
    {
        public ProjectContext(DirectoryInfo projectRoot)
        {
            this.ProjectRoot = projectRoot;
        }

        public event EventHandler ProjectContextChanged;

        public event EventHandler<FileInfo> DocumentSaved;

        public DirectoryInfo ProjectRoot { get; private set; }

        public void OnDocumentSaved(FileInfo document)
        {
            this.DocumentSaved?.Invoke(this, document);
        }
    }
}
