/*
 * Saves the user settings held in the wizard's configuration; the context must be a
 * WizardContextUIComponentsBase or the cast throws.
 */
using Telerik.VSX.UserSettings;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class SaveUserSettingsAction : ActionBase
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            ((WizardContextUIComponentsBase)wizardContext).Configuration.UserSettings.Save();
        }
    }
}
