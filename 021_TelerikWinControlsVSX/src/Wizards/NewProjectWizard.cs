/*
 * Extends the shared new-project wizard with a high-DPI scaling option. Each time the current
 * distribution changes, the distribution version decides whether the option is offered and turned
 * on. The resulting choice is exposed to later steps as "ShouldAddDPIScalingManifest", and other
 * property names go to the base wizard.
 */
using System.ComponentModel;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.Wizards.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;

namespace Telerik.WinControls.VSX.Wizards
{
    internal class NewProjectWizard : Telerik.VSX.Wizards.NewProjectWizard<NewProjectWizardViewModel, NewProjectWizardUI>
    {
        /// <summary>
        /// Decides HDPI support from the distribution version alone; set once in the constructor.
        /// </summary>
        private readonly HDPIScalingHelper dpiScalinghelper;

        public NewProjectWizard(FieldInfo fieldInfo):
            this(fieldInfo, new HDPIScalingHelper())
        { }

        public NewProjectWizard(FieldInfo fieldInfo, HDPIScalingHelper helper)
            : base(fieldInfo)
        {
            this.dpiScalinghelper = helper;
        }

        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "ShouldAddDPIScalingManifest":
                    // Returns the current choice as a bool, whether or not the option is enabled.
                    return this.Model.EnableHDPISelectorUIViewModel.ShouldEnableHDPI;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override void InitModel(Telerik.WizardFramework.IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            base.InitModel(allPropertyValues, context);
            // Attached after base initialization, so distribution changes made inside
            // base.InitModel do not reach the handler.
            this.Model.DistributionChooserViewModel.PropertyChanged += this.OnCurrentDistributionPropertyChanged;
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new NewProjectWizardViewModel();
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlUI CreateUI()
        {
            return new NewProjectWizardUI();
        }

        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {          
            // Other property changes on the chooser are ignored.
            if(e.PropertyName == "CurrentDistribution")
            {
                // Unlike the conversion wizard, only the version is checked, not the project.
                if (this.dpiScalinghelper.IsHDPIScalingSupported(this.Model.DistributionChooserViewModel.CurrentDistributionVersion))
                {
                    this.Model.EnableHDPISelectorUIViewModel.Enabled = true;
                    // Turned on together with Enabled, so every switch to a supported version
                    // resets the choice to checked, replacing an earlier unchecked choice.
                    this.Model.EnableHDPISelectorUIViewModel.ShouldEnableHDPI = true;
                }
                else
                {
                    // Both flags are cleared, so an unsupported version can never report a
                    // manifest request.
                    this.Model.EnableHDPISelectorUIViewModel.Enabled = false;
                    this.Model.EnableHDPISelectorUIViewModel.ShouldEnableHDPI = false;
                }
            }
        }
    }
}
