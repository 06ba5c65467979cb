/*
 * Base for wizards that convert an assembly to a chosen distribution. GetPropertyValue answers
 * three property names from the distribution currently selected in the model's chooser. Every
 * other name is passed on to the base class. The three answers are the selection's load
 * information, its kind as text and its version as text.
 */
using System;
using System.Windows;
using Telerik.VSX.Wizards.UI;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.Wizards
{
    internal abstract class ConvertAssemblyWizard<TModel, TUI> : AssemblyWizardBase<TModel, TUI> 
        where TModel : ConvertAssemblyWizardViewModel
        where TUI : FrameworkElement, IWizardControlUI
    { 
        public ConvertAssemblyWizard(FieldInfo fieldInfo) : base(fieldInfo)
        { 
        }

        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "SelectedDistribution":
                    return GetLoadInformation();
                case "SelectedDistributionType":
                    return GetDistributionKind();
                case "SelectedDistributionVersion":
                    return GetDistributionVersion();
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override IWizardControlUI CreateUI()
        {
            return new ConvertAssemblyWizardUI();
        }

        private string GetLoadInformation()
        {
            // This returns null when nothing is selected, so callers reading
            // "SelectedDistribution" must handle null; GetDistributionKind behaves the same way.
            string loadInfo = null;
            if (Model.DistributionChooserViewModel.CurrentDistribution != null)
            {
                loadInfo = Model.DistributionChooserViewModel.CurrentDistribution.GetLoadInformation();
            }
            return loadInfo;
        }

        private string GetDistributionKind()
        {
            string distKind = null;
            if (Model.DistributionChooserViewModel.CurrentDistribution != null)
            {
                distKind = Model.DistributionChooserViewModel.CurrentDistribution.Kind.ToString();
            }
            return distKind;
        }
        private string GetDistributionVersion()
        {
            // Unlike the two getters above, this returns an empty string rather than null. It does
            // so both when no distribution is selected and when the selected one has no version.
            if (Model.DistributionChooserViewModel.CurrentDistribution != null && Model.DistributionChooserViewModel.CurrentDistribution.Version != null)
            {
                return Model.DistributionChooserViewModel.CurrentDistribution.Version.ToString();
            }
            return string.Empty;
        }
    }
}
