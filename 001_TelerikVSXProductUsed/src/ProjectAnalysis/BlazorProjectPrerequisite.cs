/*
 * Passes when the .csproj in the project root references the Telerik UI for Blazor package, in
 * either its regular or its trial form.
 */
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public class BlazorProjectPrerequisite : ProjectPrerequisite
    {
        private readonly IFileSystem fileSystem;
        private readonly IPackageReferenceXmlSearcher packageReferenceSearcher;

        public BlazorProjectPrerequisite(IProjectContext context, IFileSystem fileSystem, IPackageReferenceXmlSearcher packageReferenceSearcher)
            : base(context)
        {
            this.fileSystem = fileSystem;
            this.packageReferenceSearcher = packageReferenceSearcher;
        }

        public override bool Check()
        {
            // Only the root directory is searched, and a project with no .csproj there fails the
            // check instead of throwing.
            var projFile = this.fileSystem.FirstFileByExtensionOrDefault(".csproj", this.ProjectContext.ProjectRoot, SearchScope.Root);

            if (projFile == null)
            {
                return false;
            }

            // The trial package is looked up only when the regular package is not found.
            return this.packageReferenceSearcher.CheckPackageReferenceAvailable("Telerik.UI.for.Blazor", projFile) ||
                this.packageReferenceSearcher.CheckPackageReferenceAvailable("Telerik.UI.for.Blazor.Trial", projFile);
        }
    }
}
