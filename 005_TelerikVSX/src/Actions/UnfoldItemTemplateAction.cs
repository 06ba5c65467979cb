using EnvDTE80;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    /// <summary>
    /// Adds a new item from a named template for the project's language, either under the selected
    /// node or at the project root.
    /// </summary>
    internal class UnfoldItemTemplateAction : ActionBase
    {
        #region Overrides of IWizardAction

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            var itemName = (string)arguments["ItemName"].Value;
            var templateName = (string)arguments["TemplateName"].Value;

            var templatePath = ((Solution2)wizardContext.DTE.Solution).GetProjectItemTemplate(templateName, wizardContext.Project.ProjectLanguageAsString);

            // The item is nested only when exactly one node is selected and that node can hold
            // child items; otherwise it goes to the project root.
            if (wizardContext.DTE.SelectedItems.Count == 1 &&
                wizardContext.DTE.SelectedItems.Item(1).ProjectItem != null &&
                wizardContext.DTE.SelectedItems.Item(1).ProjectItem.ProjectItems != null)
            {
                // There is one selected item in the Solution Explorer and it is an item group -> add the new item under this group
                wizardContext.DTE.SelectedItems.Item(1).ProjectItem.ProjectItems.AddFromTemplate(templatePath, itemName);
            }
            else
            {
                // The new item will be directly under the project node in the Solution Explorer.
                wizardContext.Project.DteProject.ProjectItems.AddFromTemplate(templatePath, itemName);
            }
        }

        #endregion
    }
}
