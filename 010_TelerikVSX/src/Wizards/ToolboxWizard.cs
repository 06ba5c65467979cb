/*
 * Lets the toolbox page fall back to a main assembly load information passed in by an earlier step
 * when the user has not picked a distribution. InitModel stores that value and then tracks the
 * chooser to keep the page valid. GetPropertyValue prefers the user's pick.
 */
using System.Windows;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards
{
    /// <summary>
    /// The page of the toolbox wizard where the user picks the distribution whose controls go
    /// into the toolbox; the latest one found is offered first.
    /// </summary>
    internal abstract class ToolboxWizard<TModel, TUI> : WizardControl<TModel, TUI>
        where TModel : ToolboxWizardViewModel
        where TUI : FrameworkElement, IWizardControlUI
    {
        protected ToolboxWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "MainAssemblyLoadInformation")
            {
                var distribution = this.Model.DistributionChooserViewModel.CurrentDistribution;
                // With nothing picked, the passed-in value is returned as it is, which may be
                // null.
                return distribution == null ? this.Model.LatestMainAssemblyLoadInfo : distribution.GetLoadInformation();
            }

            return base.GetPropertyValue(propertyName);
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // Unlike the other pages, the context is stored without a cast.
            this.Model.WizardContext = context;
            if (allPropertyValues.ContainsKey("MainAssemblyLoadInformation"))
            {
                // A value that is not a string becomes null, so the page is then valid only once a
                // distribution is picked.
                this.Model.LatestMainAssemblyLoadInfo = allPropertyValues["MainAssemblyLoadInformation"].Value as string;
            }

            this.Model.DistributionChooserViewModel.PropertyChanged += (s, e) => this.UpdateValidState();
            this.UpdateValidState();
        }

        private void UpdateValidState()
        {
            // The page is valid with either a pick or a nonempty fallback; for example, no pick
            // plus a fallback path still lets the user continue.
            this.SetValidState(this.Model.DistributionChooserViewModel.CurrentDistribution != null
                || !string.IsNullOrEmpty(this.Model.LatestMainAssemblyLoadInfo));
        }
    }
}
