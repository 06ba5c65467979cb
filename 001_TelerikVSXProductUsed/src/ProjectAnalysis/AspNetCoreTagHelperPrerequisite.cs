/*
 * Passes when Views/_ViewImports.cshtml under the project root contains an @addTagHelper
 * directive, matched in any letter case.
 */
using System;
using System.Linq;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    internal class AspNetCoreTagHelperPrerequisite : ProjectPrerequisite
    {
        private readonly IFileSystem fileSystem;

        public AspNetCoreTagHelperPrerequisite(IProjectContext projectContext, IFileSystem fileSystem)
            : base(projectContext)
        {
            this.fileSystem = fileSystem;
        }

        public override bool Check()
        {
            // Lowering the text makes "@addTagHelper" and "@AddTagHelper" match alike.
            return this.GetImportsFileContent().ToLower().Contains("@addtaghelper");
        }

        private string GetImportsFileContent()
        {
            var viewsFolderPath = this.fileSystem.PathCombine(ProjectContext.ProjectRoot.FullName, "Views");
            var viewImportsPath = this.fileSystem.PathCombine(viewsFolderPath, "_ViewImports.cshtml");

            // A missing imports file yields an empty string, so Check returns false instead of
            // throwing.
            if (!fileSystem.FileExists(viewImportsPath))
            {
                return string.Empty;
            }

            return fileSystem.ReadAllText(viewImportsPath);
        }
    }
}
