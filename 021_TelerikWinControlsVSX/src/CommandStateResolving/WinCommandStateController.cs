using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.CommandStateResolving;
using Telerik.VSX.ProjectListing;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.VSPackage;

namespace Telerik.WinControls.VSX.CommandStateResolving
{
    /// <summary>
    /// Decides the state of each WinForms menu command for the first selected project, through the
    /// WinForms command state resolver of that project.
    /// </summary>
    internal class WinCommandStateController : CommandStateControllerBase
    {
        /// <summary>
        /// The command type whose rules each command id follows. The four document-processing
        /// commands follow their menu's rules; the toolbox command has no entry, because it needs no
        /// project.
        /// </summary>
        private static readonly IDictionary<CommandIds, CommandType> CommandTypes = new Dictionary<CommandIds, CommandType>
        {
            { CommandIds.CreateNewMain, CommandType.CreateNewMain },
            { CommandIds.ConvertMain, CommandType.ConvertMain },
            { CommandIds.ConfigureMain, CommandType.ConfigureMain },
            { CommandIds.UpgradeMain, CommandType.UpgradeMain },
            { CommandIds.CreateScenarioMain, CommandType.CreateScenarioMain },
            { CommandIds.ConfigureDplMain, CommandType.ConfigureDplMain },
            { CommandIds.ConvertContext, CommandType.ConvertContext },
            { CommandIds.ConfigureContext, CommandType.ConfigureContext },
            { CommandIds.UpgradeContext, CommandType.UpgradeContext },
            { CommandIds.CreateScenarioContext, CommandType.CreateScenarioContext },
            { CommandIds.LaunchStyleBuilder, WinCommandType.LaunchStyleBuilder },
            { CommandIds.ConfigureSpreadProcessing, CommandType.ConfigureDplMain },
            { CommandIds.ConfigureSpreadStreamProcessing, CommandType.ConfigureDplMain },
            { CommandIds.ConfigureWordProcessing, CommandType.ConfigureDplMain },
            { CommandIds.ConfigurePdfProcessing, CommandType.ConfigureDplMain },
        };

        /// <summary>
        /// Without a selected project, a new project can still be created and the solution's
        /// projects upgraded; the commands that work on a project are hidden.
        /// </summary>
        protected override CommandState GetState(OleMenuCommand menuCommand, DTE dte)
        {
            CommandType commandType;
            if (!CommandTypes.TryGetValue((CommandIds)menuCommand.CommandID.ID, out commandType))
            {
                return new CommandState { Enabled = true, Visible = true };
            }

            var project = ProjectWrapFactory.Instance.GetForFirstSelectedProject(dte);
            if (project == null)
            {
                if (commandType == CommandType.UpgradeMain)
                {
                    return this.GetUpgradeMainCommandState(dte.Solution);
                }

                var isCreateNew = commandType == CommandType.CreateNewMain;
                return new CommandState { Enabled = isCreateNew, Visible = isCreateNew };
            }

            var resolver = this.CommandStateResolverRepository.GetResolver(project, p => new WinCommandStateResolver(p));
            return resolver.GetCommandState(commandType);
        }

        protected override Telerik.VSX.ProjectListing.ProjectSearcher GetProjectSearcher(Solution solution)
        {
            return new Helpers.ProjectSearcher(solution);
        }
    }
}
