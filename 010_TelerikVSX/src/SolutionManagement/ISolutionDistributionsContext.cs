namespace Telerik.VSX.SolutionManagement
{
    using System;
    using Telerik.VSX.Internal.Assembly;
    using Telerik.VSX.WizardEngine.Helpers;

    /// <summary>
    /// The distributions copied into a solution and the projects that use each of them; changes
    /// are kept until they are saved.
    /// </summary>
    public interface ISolutionDistributionsContext
    {
        ILogService LogService { get; }

        /// <summary>
        /// Records that the project uses the distribution rooted at the assembly, adding the
        /// distribution when the solution does not hold it yet.
        /// </summary>
        SolutionDistribution AddProjectDependency(IAssemblyWrap rootAssembly, Guid projectGuid);

        /// <summary>
        /// Records that the project no longer uses any of the solution's distributions.
        /// </summary>
        void RemoveProjectDependency(Guid projectGuid);

        /// <summary>
        /// Gets the folder the distribution is copied to.
        /// </summary>
        string GetDistributionFolder(SolutionDistribution distribution);

        /// <summary>
        /// Drops the distributions that no project uses.
        /// </summary>
        void RemoveUnusedDistributions();

        /// <summary>
        /// Copies new distributions into the solution, deletes dropped ones and writes the changed
        /// definitions.
        /// </summary>
        void SaveChanges();
    }
}
