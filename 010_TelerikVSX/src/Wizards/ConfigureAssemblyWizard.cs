/*
 * Base for wizards that configure an assembly. When the model is initialized, it runs the base
 * setup and then requires a "MainAssemblyLoadInformation" property. It copies that property's
 * string value into the view model, and throws ArgumentException when the key is absent.
 */
using System;
using System.Windows;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.Wizards.UI;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Helpers;


namespace Telerik.VSX.Wizards
{
    internal abstract class ConfigureAssemblyWizard<TModel, TUI> : AssemblyWizardBase<TModel, TUI> 
        where TModel : ConfigureAssemblyWizardViewModel
        where TUI : ConfigureAssemblyWizardUI
    { 
        public ConfigureAssemblyWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        protected override IWizardControlUI CreateUI()
        {
            return new ConfigureAssemblyWizardUI();
        }

        protected override void InitModel(Telerik.WizardFramework.IPropertyDataDictionary allPropertyValues, WizardEngine.WizardContext context)
        {
            // Base initialization runs before the key check, so its work is already done even when
            // the check below then throws.
            base.InitModel(allPropertyValues, context);
            if (!allPropertyValues.ContainsKey("MainAssemblyLoadInformation"))
            {
                throw new ArgumentException(PropertyDataHelper.GetMissingPropertyDataString("MainAssemblyLoadInformation"));
            }
            // The value is cast directly to string, so a value of any other type throws
            // InvalidCastException here.
            Model.MainAssemblyLoadInfo = (string)allPropertyValues["MainAssemblyLoadInformation"].Value;
        }
    }
}
