/*
 * Defines one extra command type, Launch Style Builder, as a single shared instance placed after
 * the version information command.
 */
using Telerik.VSX.CommandStateResolving;

namespace Telerik.WinControls.VSX.CommandStateResolving
{
    class WinCommandType : CommandType
    {
        private static WinCommandType launchStyleBuilder = new WinCommandType() { CommandPosition = CommandPosition.AfterVersionInformationCommand };

        public static WinCommandType LaunchStyleBuilder
        {
            get { return launchStyleBuilder; }
        }
    }
}
