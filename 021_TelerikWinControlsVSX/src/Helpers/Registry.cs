/*
 * Gets the WinForms install directories by passing the "RadControlsForWinForms" key to the shared
 * registry helper.
 */
namespace Telerik.WinControls.VSX.Helpers
{
    using System.Collections.Generic;

    using Telerik.VSX.Helpers;

    internal class Registry : Telerik.VSX.Helpers.Registry
    {
        public static List<string> GetInstallDirs()
        {
            return Telerik.VSX.Helpers.Registry.GetInstallDirsForKey("RadControlsForWinForms");
        }
    }
}
