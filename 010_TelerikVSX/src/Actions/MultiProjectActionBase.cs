/*
 * Runs one project-level action over every project in the SelectedProjectsList argument. The
 * argument is required. A single TAction instance is created and reused for all projects, so any
 * state it keeps carries from one project to the next.
 */
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal class MultiProjectActionBase<TAction> : ActionBase where TAction : IProjectAction, new()
    {
        private const string ErrorMessageFormatString = "{0} parameter missing in the data dictionary.";

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            if (!arguments.ContainsKey("SelectedProjectsList"))
            { 
                throw new System.ArgumentException(string.Format(ErrorMessageFormatString, "SelectedProjectsList"));
            }

            var projectAction = new TAction();
            // The value is cast to an IList of project wraps; a differently typed value throws
            // InvalidCastException.
            var projectsList = (System.Collections.Generic.IList<Internal.ProjectManagement.IProjectWrapUIComponents>)arguments["SelectedProjectsList"].Value;

            foreach (var projectWrap in projectsList)
            {
                projectAction.Execute(wizardContext, arguments, projectWrap);
            }
        }
    }
}
