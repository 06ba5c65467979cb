namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.IO;
    using EnvDTE;
    using Telerik.VSX.Helpers;
    using Telerik.VSX.Internal.FileSystem;
    using Telerik.VSX.Shell.Helpers;
    using Telerik.VSX.Shell.SourceControl;
    using Telerik.VSX.WizardEngine.Helpers;

    /// <summary>
    /// Creates the storage of the wizard project's solution: a source-controlled one when the
    /// solution is bound to source control.
    /// </summary>
    public static class SolutionStorageFactory
    {
        public static ISolutionStorage Create(IAdvancedWizardContext context)
        {
            Solution solution = context.Project.DteProject.DTE.Solution;
            string solutionDirectory = Path.GetDirectoryName(solution.FullName);

            if (solution.GetIsInSourceControl())
            {
                var sourceControlProvider = VSActivator.CreateInstance<ISourceControlProvider>(new Version(solution.DTE.Version).Major);
                return new TfsSolutionStorage(solution, solutionDirectory, new FileOperator(), sourceControlProvider);
            }

            return new SolutionStorage(solutionDirectory);
        }
    }
}
