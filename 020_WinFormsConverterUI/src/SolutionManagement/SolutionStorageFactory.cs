using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.WizardEngine;

namespace Telerik.VSX.SolutionManagement
{
    /// <summary>
    /// Creates the storage of the solution a wizard works on.
    /// </summary>
    public static class SolutionStorageFactory
    {
        public static ISolutionStorage Create(WizardContext context)
        {
            return new SourceControlSolutionStorage(new ProjectItemSccOperator(context.DTE.SourceControl));
        }

        /// <summary>
        /// The solution's files as Visual Studio's source control holds them.
        /// </summary>
        private class SourceControlSolutionStorage : ISolutionStorage
        {
            private readonly IProjectItemSccOperator sccOperator;

            public SourceControlSolutionStorage(IProjectItemSccOperator sccOperator)
            {
                this.sccOperator = sccOperator;
            }

            public void EnsureCheckedOut(string fileFullPath)
            {
                this.sccOperator.EnsureItemCheckedOut(fileFullPath);
            }
        }
    }
}
