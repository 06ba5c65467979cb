/*
 * Binds the shared assembly-configuration wizard to the WinForms view model and UI types; the
 * constructor forwards the field info unchanged, and the only override makes the base build a
 * ConfigureAssemblyWizardViewModel as its model.
 */
using Telerik.WizardFramework;
using Telerik.VSX.Wizards;
using Telerik.VSX.Wizards.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Wizards
{
    class ConfigureAssemblyWizard : ConfigureAssemblyWizard<ConfigureAssemblyWizardViewModel, ConfigureAssemblyWizardUI>
    {
        public ConfigureAssemblyWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        { }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new ConfigureAssemblyWizardViewModel();
        }
    }
}
