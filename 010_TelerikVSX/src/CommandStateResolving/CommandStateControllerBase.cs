using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.Shell;

namespace Telerik.VSX.CommandStateResolving
{
    /// <summary>
    /// This is the base class for any command state controller. This class also registers custom command state resolvers that are applied only to a certain command.
    /// </summary>
    /// <remarks> 
    /// Any command state resolver should be registered from this class in the constructor and assigned to only one <see cref="CommandState"/> property. 
    /// </remarks>
    public abstract class CommandStateControllerBase
    {
        public CommandStateControllerBase()
        {
            this.CommandStateResolverRepository = new CommandStateResolverRepository();
        }

        protected CommandStateResolverRepository CommandStateResolverRepository { get; private set; }

        /// <summary>
        /// An Unknown state is returned as it is. An enabled command is disabled while a solution
        /// build is in progress.
        /// </summary>
        public CommandState GetAsyncState(OleMenuCommand menuCommand, DTE dte)
        {
            var commandState = this.GetState(menuCommand, dte);
            if (commandState.Unknown)
            {
                return commandState;
            }

            if (commandState.Enabled)
            {
                var solution = dte.Solution;
                var solutionBuildState = solution.SolutionBuild.BuildState;

                if (solutionBuildState == vsBuildState.vsBuildStateInProgress)
                {
                    commandState.Enabled = false;
                }
            }

            return commandState;
        }

        protected abstract CommandState GetState(OleMenuCommand menuCommand, DTE dte);


        /// <summary>
        /// The command is shown and enabled only when the solution has at least one Telerik enabled
        /// project; otherwise it is hidden.
        /// </summary>
        protected CommandState GetUpgradeMainCommandState(Solution solution)
        {
            var projectSearcher = this.GetProjectSearcher(solution);
            var projects = projectSearcher.GetTelerikEnabledProjects();

            if (projects.Count > 0)
            {
                return new CommandState { Enabled = true, Visible = true };
            }

            return new CommandState { Enabled = false, Visible = false };
        }

        protected abstract ProjectSearcher GetProjectSearcher(Solution solution);
    }

    public class CommandState
    {
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// When true, GetAsyncState returns the state without applying the build-in-progress check.
        /// </summary>
        public bool Unknown { get; set; }
    }
}
