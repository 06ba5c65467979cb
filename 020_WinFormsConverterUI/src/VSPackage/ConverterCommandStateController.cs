using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.CommandStateResolving;
using Telerik.WinControls.VSX.Helpers;

namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// The converter works on the open solution: its command is shown always and enabled while a
    /// solution is open.
    /// </summary>
    internal class ConverterCommandStateController : CommandStateControllerBase
    {
        protected override CommandState GetState(OleMenuCommand menuCommand, DTE dte)
        {
            return new CommandState { Visible = true, Enabled = dte.Solution != null && dte.Solution.IsOpen };
        }

        protected override Telerik.VSX.ProjectListing.ProjectSearcher GetProjectSearcher(Solution solution)
        {
            return new ProjectSearcher(solution);
        }
    }
}
