/*
 * Runs the assembly-configuration wizard with assemblies chosen before it opens. InitModel
 * captures the list passed in the "SelectedAssemblyReferences" property before the base
 * initialises the model, and GetSelectedAssemblies later appends that list to whatever the base
 * selects, so the preselected assemblies reach the result.
 */
using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Wizards;
using Telerik.VSX.Wizards.UI;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WinControls.VSX.Wizards
{
    /// <summary>
    /// This is a wizard that is started from package commands. The selected assemblies are already specified.
    /// </summary>
    class ConfigurePreselectedAssembliesWizard : ConfigurePreselectedAssembliesWizard<ConfigureAssemblyWizardViewModel, ConfigureAssemblyWizardUI>
    {
        private List<string> assemblyReferences;

        public ConfigurePreselectedAssembliesWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        { }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, Telerik.VSX.WizardEngine.WizardContext context)
        {
            bool containsSelectedAssemblies = allPropertyValues.ContainsKey("SelectedAssemblyReferences");
            // A missing property yields an empty list, so the later AddRange adds nothing; a
            // present value must be a List<string> or the cast throws.
            this.assemblyReferences = containsSelectedAssemblies ? (List<string>)allPropertyValues["SelectedAssemblyReferences"].Value : new List<string>();

            base.InitModel(allPropertyValues, context);
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new ConfigureAssemblyWizardViewModel();
        }

        protected override IList<string> GetSelectedAssemblies()
        {
            // The base selection comes first, then the preselected names, e.g. [A] plus [B, C]
            // gives [A, B, C].
            List<string> assemblies = base.GetSelectedAssemblies() as List<string>;
            assemblies.AddRange(this.assemblyReferences);
            return assemblies;
        }
    }
}
