/*
 * Stores every wizard argument as a named global variable on the current DTE project. Each value
 * is turned into text with ToString, so a null value throws, and is marked persistent so it is
 * kept with the project.
 */
using System.Collections.Generic;
using EnvDTE;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class SetProjectPropertiesAction : ActionBase
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            Globals globals = wizardContext.Project.DteProject.Globals;

            foreach (KeyValuePair<string, PropertyData> pair in arguments)
            {
                globals.set_VariableValue(pair.Key, pair.Value.Value.ToString());
                globals.set_VariablePersists(pair.Key, true);
            }
        }
    }
}
