/*
 * Specialises the shared assembly-conversion wizard for WinForms; its only change is that the base
 * builds a ConvertAssemblyWizardViewModel as the model, with the UI type fixed by the generic
 * argument.
 */
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Wizards;
using Telerik.VSX.Wizards.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WinControls.VSX.Wizards
{
    class ConvertAssemblyWizard : Telerik.VSX.Wizards.ConvertAssemblyWizard<ConvertAssemblyWizardViewModel, ConvertAssemblyWizardUI>
    {
        public ConvertAssemblyWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        { }

        protected override IWizardControlModel CreateModel()
        {
            return new ConvertAssemblyWizardViewModel();
        }
    }
}
