/*
 * Specializes the shared update-references action by naming the main controls assembly; all other
 * behavior comes from the base class.
 */
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Update;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WizardFramework;


namespace Telerik.WinControls.VSX.Actions
{
    /// <summary>
    /// Used to perform the update references action.
    /// </summary>
    internal class UpdateReferencesAction : Telerik.VSX.Actions.UpdateReferencesAction
    {
        #region Abstract overrides

        protected override string MainAssemblyShortName
        {
            get
            {
                // Given as a simple name, with no version, culture or public key token.
                return "Telerik.WinControls";
            }
        }

        #endregion
    }
}
