/*
 * Checks whether toolbox items for a full assembly name are already present for a Visual Studio
 * version by passing both values, in reverse parameter order, to the registry helper.
 */
using Telerik.VSX.Helpers;

namespace Telerik.WinControls.VSX.WizardFramework
{
    internal class ToolboxItemsAlreadyPresentCondition : Telerik.VSX.WizardFramework.ToolboxItemsAlreadyPresentCondition
    {
        protected override bool CheckToolboxItemsAlreadyPresent(string fullAssemblyName, string dteVersion)
        {
            return Registry.CheckVisualStudioToolboxItems(dteVersion, fullAssemblyName);
        }
    }
}
