/*
 * Wizard action whose Execute does no work: it ignores both the wizard context and the arguments,
 * so running it as a wizard step has no effect.
 */
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.VSPackage.Actions;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;

namespace Telerik.VSX.Actions
{
    public class SaveUserSettingsAction : ActionBase
    {
        #region Overrides

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // Nothing to save.
        }

        #endregion Overrides
    }
}
