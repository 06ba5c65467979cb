/*
 * Publishes the chosen distribution and project type of the new project page to later steps as
 * named property values. It also keeps the page's valid state in step with both selectors.
 * InitModel wires the selectors' change events and then computes the first state. GetPropertyValue
 * reads the current selections on every call.
 */
using System.Linq;
using System.Windows;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards
{
    /// <summary>
    /// The page of the new project wizard where the user picks the distribution and the kind of
    /// project; the page is valid once both are picked.
    /// </summary>
    internal abstract class NewProjectWizard<TModel, TUI> : WizardControl<TModel, TUI>
        where TModel : NewProjectWizardViewModel
        where TUI : FrameworkElement, IWizardControlUI
    {
        protected NewProjectWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        public override object GetPropertyValue(string propertyName)
        {
            // Both selections are read on every call, and each case yields null while the
            // selection it needs is missing.
            var distribution = this.Model.DistributionChooserViewModel.CurrentDistribution;
            var projectType = this.Model.ProjectSelectorViewModel.CurrentProjectType;
            switch (propertyName)
            {
                case "MainAssemblyLoadInformation":
                    return distribution == null ? null : distribution.GetLoadInformation();
                case "SelectedDistributionType":
                    // The distribution kind is passed on as its enum member name.
                    return distribution == null ? null : distribution.Kind.ToString();
                case "SelectedDistributionVersion":
                    return this.Model.DistributionChooserViewModel.CurrentDistributionVersion;
                case "SelectedReferencesNames":
                    // The reference names are handed out as a new List.
                    return projectType == null ? null : projectType.ReferenceNames.ToList();
                case "ThemeName":
                    return projectType == null ? null : projectType.ThemeName;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // The context must be a WizardContextUIComponentsBase; any other context type throws
            // an InvalidCastException here.
            this.Model.WizardContext = (WizardContextUIComponentsBase)context;
            // Any property change on either selector rechecks validity, not only a change of the
            // current selection.
            this.Model.DistributionChooserViewModel.PropertyChanged += (s, e) => this.UpdateValidState();
            this.Model.ProjectSelectorViewModel.PropertyChanged += (s, e) => this.UpdateValidState();
            // Sets the initial state, since no change event may fire before the user acts.
            this.UpdateValidState();
        }

        private void UpdateValidState()
        {
            this.SetValidState(this.Model.DistributionChooserViewModel.CurrentDistribution != null
                && this.Model.ProjectSelectorViewModel.CurrentProjectType != null);
        }
    }
}
