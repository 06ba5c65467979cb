/*
 * Resolves the Launch Style Builder command itself and passes every other command type to the base
 * resolver.
 */
using Telerik.VSX.CommandStateResolving;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.WinControls.VSX.Helpers;

namespace Telerik.WinControls.VSX.CommandStateResolving
{
    class WinCommandStateResolver : CommandStateResolver
    {
        public WinCommandStateResolver(IProjectWrapUIComponents project)
            : base (project)
        {
        }

        public override CommandState GetCommandState(CommandType commandType)
        {
            if (commandType == WinCommandType.LaunchStyleBuilder)
            {
                // Starts hidden and disabled; this is what is returned when the project lacks a
                // valid reference or no Style Builder executable was found.
                CommandState result = new CommandState() { Enabled = false, Visible = false };

                if (this.Project.HasTelerikReference == false  ||
                    this.Project.IsTelerikReferenceValid == false)
                {
                    return result;
                }

                // The cast requires the project to be this assembly's ProjectWrap; its
                // StyleBuilderPath searches distributions on first read and is cached after that.
                string styleBuilderPath = ((ProjectWrap)this.Project).StyleBuilderPath;
                if(string.IsNullOrEmpty(styleBuilderPath) == false)
                {
                    result.Enabled = true;
                    result.Visible = true;
                }

                return result;
            }

            return base.GetCommandState(commandType);
        }
    }
}
