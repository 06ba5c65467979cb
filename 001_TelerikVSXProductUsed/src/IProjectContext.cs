/*
 * Supplies the project root directory and raises events when the project context changes or a
 * document is saved.
 */
using System;
using System.IO;

namespace Telerik.VSX.ProductUsed
{
    public interface IProjectContext
    {
        event EventHandler ProjectContextChanged;
        
        event EventHandler<FileInfo> DocumentSaved;

        DirectoryInfo ProjectRoot { get; }
    }
}
