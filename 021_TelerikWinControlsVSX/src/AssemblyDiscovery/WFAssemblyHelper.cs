/*
 * Recognizes the main controls assembly by a case-insensitive, culture-invariant comparison of its
 * simple name.
 */
using System;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.WinControls.VSX.AssemblyDiscovery
{
    public class WFAssemblyHelper
    {
        #region Static members

        public static bool CheckIsMainWinControlsAssembly(AssemblyWrap assembly)
        {
            // Only the name is compared, so every version of that assembly matches.
            bool isMainWinControlsAssemblyName = assembly.AssemblyName.Name.Equals("Telerik.WinControls", StringComparison.InvariantCultureIgnoreCase);

            bool isMainWinControlsAssembly = isMainWinControlsAssemblyName;

            return isMainWinControlsAssembly;
        }
        #endregion
    }
}
