/*
 * Installs design-time assemblies into the GAC through GacOperator and writes the outcome to the
 * wizard log. A true result logs one success entry per assembly path, and a false result logs a
 * single warning for the whole set. A GacUtilException is caught and logged as a warning carrying
 * its message and inner exception, so it does not propagate out of the action.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Actions;
using Telerik.VSX.Helpers.GlobalAssemblyCache;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Helpers;

namespace Telerik.WinControls.VSX.Actions
{
    /// <summary>
    /// Used to add the required Telerik design-assemblies to the GAC.
    /// </summary>
    public class AddDesignAssembliesToGACAction : Telerik.VSX.Actions.AddDesignAssembliesToGACAction
    {
        protected override void AddAssembliesToGAC(IEnumerable<string> assemblyLoadInformations)
        {
            try
            {
                bool successfull = GacOperator.AddAssembliesToGAC(assemblyLoadInformations);
                LogResult(successfull, assemblyLoadInformations);
            }
            catch(GacUtilException exc)
            {
                // This warning is titled with the project name rather than GetLogEntryTitle.
                this.WizardContext.LogService.Warning(this.WizardContext.Project.ProjectName, "Design Assembly", string.Format("{0} Details: {1}", exc.Message, exc.InnerException.ToString()));
            }
        }

        private void LogResult(bool successfull, IEnumerable<string> assemblyLoadInformations)
        {
            if (successfull)
            {
                foreach (var assemblyLoadInformation in assemblyLoadInformations)
                {
                    this.WizardContext.LogService.Success(this.GetLogEntryTitle(), "Design Assembly", string.Format("Added {0} design assembly to GAC.", assemblyLoadInformation));
                }
            }
            else
            {
                // One warning covers the whole set, since the boolean result does not say which
                // assemblies failed.
                this.WizardContext.LogService.Warning(this.GetLogEntryTitle(), "Design Assemblies", string.Format("Failed to add one or more required design assemblies to GAC.", Array.Empty<object>()));
            }
        }
    }
}
