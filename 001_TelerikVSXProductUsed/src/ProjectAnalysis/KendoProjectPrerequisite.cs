/*
 * Shared base for prerequisites that scan the root package.json with a regular expression that
 * each subclass supplies.
 */
using System.Text.RegularExpressions;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public abstract class KendoProjectPrerequisite : ProjectPrerequisite
    {
        private readonly IFileSystem fileSystem;

        public KendoProjectPrerequisite(IProjectContext context, IFileSystem fileSystem) : base(context)
        {
            this.fileSystem = fileSystem;
        }

        protected bool CheckIsCompatible(string packageRegex)
        {
            var packageJsonFile = this.fileSystem.FirstFileOrDefault("package.json", this.ProjectContext.ProjectRoot, SearchScope.Root);

            if(packageJsonFile == null)
            {
                return false;
            }

            string packageJson = this.fileSystem.ReadAllText(packageJsonFile);
            // A missing package.json fails the check. Otherwise a single match anywhere in the raw
            // text is enough, and the JSON is never parsed.
            return Regex.Matches(packageJson, packageRegex).Count > 0;
        }
    }
}
