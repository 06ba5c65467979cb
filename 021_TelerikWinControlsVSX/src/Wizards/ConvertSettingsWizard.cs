/*
 * Configures the settings step of a conversion wizard, reusing the shared settings-wizard flow.
 * Its own logic decides the high-DPI scaling option from the selected distribution version and the
 * project. A helper answers both the support check and the disabled-option message.
 */
using Telerik.VSX.Helpers;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WinControls.VSX.Wizards.UI;

namespace Telerik.WinControls.VSX.Wizards
{
    internal class ConvertSettingsWizard : SettingsWizardBase<SettingsWizardViewModel, ConfigureSettingsWizardUI>
    {
        /// <summary>
        /// Answers whether high-DPI scaling is supported and what message to show when it is not.
        /// </summary>
        private readonly HDPIScalingHelper dpiScalinghelper;
        public ConvertSettingsWizard(FieldInfo fieldInfo)
            : this(fieldInfo, new HDPIScalingHelper())
        {            
        }

        public ConvertSettingsWizard(FieldInfo fieldInfo, HDPIScalingHelper dpiScalingHelper)
            : base(fieldInfo)
        {
            this.dpiScalinghelper = dpiScalingHelper;                       
        }

        #region WizardControl implementation

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new SettingsWizardViewModel();
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlUI CreateUI()
        {
            return new ConfigureSettingsWizardUI();
        }

        #endregion

        protected override void TrySetShouldEnableHDPIScaling(WizardContext context, IPropertyDataDictionary allPropertyValues)
        {
            // Throws InvalidCastException if the stored value is not a string.
            string selectedDistroVersion = (string)allPropertyValues["SelectedDistributionVersion"].Value;
            if (this.dpiScalinghelper.IsHDPIScalingSupported(selectedDistroVersion, context.Project))
            {
                // Only the Enabled flag is set here; the existing ShouldEnableHDPI choice is left
                // unchanged.
                this.Model.EnableHDPIScalingViewModel.Enabled = true;
            }
            else
            {
                // When unsupported, only the choice is cleared; Enabled is not changed on this
                // path.
                this.Model.EnableHDPIScalingViewModel.ShouldEnableHDPI = false;
            }

            // The message is set on both paths and depends only on the project.
            this.Model.EnableHDPIScalingViewModel.DisabledMessage = this.dpiScalinghelper.GetHDPIScalingOptionDisabledMessage(context.Project);
        }
    }
}
