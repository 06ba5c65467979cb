namespace Telerik.VSX.SolutionManagement
{
    using System.Collections.Generic;
    using System.IO;
    using EnvDTE;
    using Telerik.VSX.Internal.FileSystem;
    using Telerik.VSX.Shell.SourceControl;

    /// <summary>
    /// Solution storage of a solution under source control: added files are pended for add,
    /// deleted ones for delete, and changed ones are checked out first.
    /// </summary>
    public class TfsSolutionStorage : SolutionStorage
    {
        private readonly Solution solution;
        private readonly IFileOperator fileOperator;
        private readonly ISourceControlProvider sourceControlProvider;

        public TfsSolutionStorage(Solution solution, string solutionDirectory, IFileOperator fileOperator, ISourceControlProvider sourceControlProvider)
            : base(solutionDirectory)
        {
            this.solution = solution;
            this.fileOperator = fileOperator;
            this.sourceControlProvider = sourceControlProvider;
        }

        public override void CopyDistribution(string sourceFolder, IEnumerable<string> additionalRelativePaths, string targetFolder)
        {
            base.CopyDistribution(sourceFolder, additionalRelativePaths, targetFolder);
            this.sourceControlProvider.PendAdd(Directory.GetFiles(targetFolder, "*", SearchOption.AllDirectories));
        }

        public override void DeleteDistribution(string distributionFolder)
        {
            if (this.fileOperator.CheckDirectoryExists(distributionFolder))
            {
                this.sourceControlProvider.PendDelete(distributionFolder);
            }

            base.DeleteDistribution(distributionFolder);
        }

        public override void EnsureCheckedOut(string filePath)
        {
            if (this.fileOperator.CheckExists(filePath) && this.sourceControlProvider.IsItemCheckedIn(filePath))
            {
                this.sourceControlProvider.Edit(filePath);
            }
        }

        /// <summary>
        /// Pends for add every file of the copied distributions; used when the solution is added
        /// to source control after the distributions were copied.
        /// </summary>
        public override void CommitAllFiles()
        {
            if (!this.fileOperator.CheckDirectoryExists(this.DistributionsFolder))
            {
                return;
            }

            this.sourceControlProvider.PendAdd(Directory.GetFiles(this.DistributionsFolder, "*", SearchOption.AllDirectories));
        }
    }
}
