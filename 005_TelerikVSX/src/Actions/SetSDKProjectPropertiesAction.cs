/*
 * Writes every wizard argument into the project's DTE Globals as a string, with each marked as
 * persisted.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class SetSDKProjectPropertiesAction : ActionBase
    {
        #region Overrides

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            var globals = wizardContext.Project.DteProject.Globals;

            foreach (var argument in arguments)
            {
                // Here the persistence flag is set before the value is assigned, and it is set
                // only once.
                globals.VariablePersists[argument.Key] = true;
                // A null argument value makes ToString throw, so that argument and any later ones
                // are not written.
                globals[argument.Key] = argument.Value.Value.ToString();
            }
        }

        #endregion Overrides
    }
}
