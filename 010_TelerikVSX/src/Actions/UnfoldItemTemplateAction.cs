/*
 * Adds a new item from a named item template in the current project's language. It places the item
 * under the single selected project item when that item has a child item collection, and at the
 * project root otherwise.
 */
using EnvDTE;
using EnvDTE80;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal class UnfoldItemTemplateAction : ActionBase
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            string fileName = (string)arguments["ItemName"].Value;
            string templateName = (string)arguments["TemplateName"].Value;

            Solution2 solution = (Solution2)wizardContext.DTE.Solution;
            var templatePath = solution.GetProjectItemTemplate(templateName, wizardContext.Project.ProjectLanguageAsString);

            // All three conditions must hold; several selected items, or a selection that is not a
            // project item, send the new item to the project root.
            if (wizardContext.DTE.SelectedItems.Count == 1 && wizardContext.DTE.SelectedItems.Item(1).ProjectItem != null && wizardContext.DTE.SelectedItems.Item(1).ProjectItem.ProjectItems != null)
            {
                wizardContext.DTE.SelectedItems.Item(1).ProjectItem.ProjectItems.AddFromTemplate(templatePath, fileName);
            }
            else
            {
                wizardContext.Project.DteProject.ProjectItems.AddFromTemplate(templatePath, fileName);
            }
        }
    }
}
