/*
 * Copies every wizard argument into the project's DTE Globals as a string and marks each one as
 * persisted with the project.
 */
using Telerik.VSX.WizardEngine;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class SetProjectPropertiesAction : ActionBase
    {
        #region Overrides

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            var globals = wizardContext.Project.DteProject.Globals;

            foreach (var argument in arguments)
            {
                // Every value goes through ToString, so a null argument value throws here.
                globals[argument.Key] = argument.Value.Value.ToString();
                // The flag is cleared and then set, so each variable ends with VariablePersists
                // true whatever its earlier state.
                globals.VariablePersists[argument.Key] = false;
                globals.VariablePersists[argument.Key] = true;
            }
        }

        #endregion Overrides
    }
}
