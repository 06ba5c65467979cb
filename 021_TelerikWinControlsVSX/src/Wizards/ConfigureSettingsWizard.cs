/*
 * Drives a settings wizard page whose one exposed value is whether to add the DPI scaling
 * manifest. SettingsWizardBase sets the model from the wizard context and saved property values,
 * binds the model as the UI's data context, and answers property queries from it;
 * ConfigureSettingsWizard supplies the concrete model and UI. An HDPIScalingHelper decides whether
 * the option can be offered and supplies the text shown when it cannot.
 */
using System;
using System.Windows;
using Telerik.VSX.Wizards.UI;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WinControls.VSX.Wizards.UI;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.Wizards
{
    abstract class SettingsWizardBase<TModel, TUI> : WizardControl<TModel, TUI>
        where TModel : SettingsWizardViewModel
        where TUI : ConfigureSettingsWizardUI, IWizardControlUI
    {
        /// <summary>
        /// Either a new default instance or the one passed to the two-argument constructor.
        /// </summary>
        private readonly HDPIScalingHelper dpiScalinghelper;

        public SettingsWizardBase(FieldInfo fieldInfo)
            : this(fieldInfo, new HDPIScalingHelper())
        {
            // Only this constructor marks the control valid; the two-argument one leaves the valid
            // state as the base sets it.
            this.SetValidState(true);
        }

        public SettingsWizardBase(FieldInfo fieldInfo, HDPIScalingHelper helper)
            : base(fieldInfo)
        {
            this.dpiScalinghelper = helper;
        }

        /// <summary>
        /// Only "ShouldAddDPIScalingManifest" is answered, read from the HDPI view model; any other
        /// name throws ArgumentException.
        /// </summary>
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "ShouldAddDPIScalingManifest":
                    return this.Model.EnableHDPIScalingViewModel.ShouldEnableHDPI;
                default:
                    throw new ArgumentException(propertyName);
            }
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, Telerik.VSX.WizardEngine.WizardContext context)
        {
            this.TrySetShouldEnableHDPIScaling(context, allPropertyValues);
        }

        protected override void InitUI()
        {
            this.UI.DataContext = this.Model;
        }

        protected virtual void TrySetShouldEnableHDPIScaling(Telerik.VSX.WizardEngine.WizardContext context, IPropertyDataDictionary allPropertyValues)
        {
            // Support depends on the version of the project's main assembly reference and on the
            // project itself; when supported, the option is enabled and its value restored from
            // the saved property, defaulting to false when none was saved.
            if (this.dpiScalinghelper.IsHDPIScalingSupported(context.Project.GetMainAssemblyReference().Version, context.Project))
            {
                this.Model.EnableHDPIScalingViewModel.Enabled = true;
                
                if (allPropertyValues.ContainsKey("ShouldAddDPIScalingManifest"))
                {
                    this.Model.EnableHDPIScalingViewModel.ShouldEnableHDPI = (bool)allPropertyValues["ShouldAddDPIScalingManifest"].Value;
                }
                else
                {
                    this.Model.EnableHDPIScalingViewModel.ShouldEnableHDPI = false;
                }
            }
            else
            {
                // Unsupported projects get the option unchecked and disabled, whatever value was
                // saved.
                this.Model.EnableHDPIScalingViewModel.ShouldEnableHDPI = false;
                this.Model.EnableHDPIScalingViewModel.Enabled = false;
            }

            // Set in every case, whether the option ends up enabled or not.
            this.Model.EnableHDPIScalingViewModel.DisabledMessage = this.dpiScalinghelper.GetHDPIScalingOptionDisabledMessage(context.Project);
        }
    }

    class ConfigureSettingsWizard : SettingsWizardBase<SettingsWizardViewModel, ConfigureSettingsWizardUI>
    {
        public ConfigureSettingsWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new SettingsWizardViewModel();
        }

        protected override IWizardControlUI CreateUI()
        {
            return new ConfigureSettingsWizardUI();
        }
    }
}
