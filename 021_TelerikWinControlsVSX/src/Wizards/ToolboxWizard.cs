/*
 * Specialises the shared toolbox wizard for WinForms by naming the view model and UI types and
 * overriding both factories, so the base builds a ToolboxWizardViewModel and a ToolboxWizardUI.
 */
using EnvDTE;
using Telerik.VSX;
using Telerik.VSX.Wizards;
using Telerik.VSX.Wizards.UI;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.ProjectListing;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WizardFramework.ScenarioDriven;


namespace Telerik.WinControls.VSX.Wizards
{
    internal class ToolboxWizard : Telerik.VSX.Wizards.ToolboxWizard<ToolboxWizardViewModel, ToolboxWizardUI>
    {

        public ToolboxWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new ToolboxWizardViewModel();
        }

        protected override IWizardControlUI CreateUI()
        {
            return new ToolboxWizardUI();
        }
    }
}
