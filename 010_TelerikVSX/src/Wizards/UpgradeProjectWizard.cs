/*
 * Passes the upgrade page's chosen release, its version and the checked projects to later steps.
 * It ties the page's valid state to the model's HasSelectedProjects flag. InitModel sets the
 * context, subscribes to that flag's change notification and sets the initial state.
 * GetPropertyValue reads the model on each request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.Wizards.UI;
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
    /// The page of the upgrade wizard where the user picks the release and the projects to move
    /// to it; the page is valid while a project is checked.
    /// </summary>
    internal abstract class UpgradeProjectWizard<TModel, TUI, TDistributionToken, TProjectsPresenter> : WizardControl<TModel, TUI>
        where TModel : UpgradeProjectWizardViewModel<TDistributionToken, TProjectsPresenter>
        where TUI : FrameworkElement, IWizardControlUI
        where TDistributionToken : PathDistributionToken
        where TProjectsPresenter : ProjectsPresenter
    {
        protected UpgradeProjectWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        /// <summary>
        /// Gives the chosen release (a <see cref="Telerik.VSX.DistributionListing.DistributionDiscovery.DistributionTokenContainer"/>),
        /// its version, and the checked projects of every group.
        /// </summary>
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "SelectedDistribution":
                    // The container object itself is returned; the options page reads it back
                    // under this same key.
                    return this.Model.DistributionChooserViewModel.CurrentDistribution;
                case "SelectedDistributionVersion":
                    return this.Model.DistributionChooserViewModel.CurrentDistributionVersion;
                case "SelectedProjectsList":
                    // A new list is built on every request, so callers get the selection as it is
                    // at that moment.
                    return this.GetSelectedProjects();
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override IWizardControlUI CreateUI()
        {
            // The view is always a new UpgradeProjectWizardUI.
            return new UpgradeProjectWizardUI();
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            this.Model.WizardContext = (WizardContextUIComponentsBase)context;
            this.Model.PropertyChanged += (s, e) =>
            {
                // Only this property's notifications change validity; other model changes leave it
                // alone.
                if (e.PropertyName == "HasSelectedProjects")
                {
                    this.SetValidState(this.Model.HasSelectedProjects);
                }
            };
            // Sets the state right away, because the flag may already be true before any
            // notification arrives.
            this.SetValidState(this.Model.HasSelectedProjects);
        }

        private List<IProjectWrapUIComponents> GetSelectedProjects()
        {
            // ProjectItems maps each group to its items. All groups are flattened and only checked
            // items are kept; for example, groups of 2 and 3 items with one checked in each give a
            // list of 2 projects.
            return this.Model.ProjectItems.Values
                .SelectMany(items => items)
                .Where(item => item.IsChecked)
                .Select(item => item.Item)
                .ToList();
        }
    }
}
