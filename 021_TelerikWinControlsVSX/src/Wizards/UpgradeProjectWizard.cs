/*
 * Answers the upgrade wizard's property queries for .NET 2.0 and .NET 4.0 separately.
 * GetPropertyValue maps each framework-prefixed property name to a helper called with that
 * framework version and passes any other name to the base. The distribution helpers all go through
 * TryGetDistributionToken, which narrows the distribution currently chosen in the model to the
 * framework and takes the first match; when there is none, each helper returns a neutral value
 * instead of throwing. The project list comes from the model's checked project items grouped by
 * presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telerik.VSX;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Wizards.UI;
using Telerik.VSX.Wizards;
using Telerik.WinControls.VSX.Wizards.ViewModels;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Wizards
{
    class UpgradeProjectWizard : Telerik.VSX.Wizards.UpgradeProjectWizard<UpgradeProjectWizardViewModel, UpgradeProjectWizardUI, PathDistributionToken, ProjectsPresenter>
    {
        public UpgradeProjectWizard(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        /// <summary>
        /// For example "Net40DistributionVersion" narrows the chosen distribution to .NET 4.0 and
        /// returns the first matching token's version as text, or an empty string when nothing
        /// matches.
        /// </summary>
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                //
                // .NET version 2.0 distribution properties
                //
                case "Net20SelectedDistributionType":
                    return TryGetDistributionKind(Telerik.VSX.Internal.TargetFrameworkConstants.Net20Version);
                case "Net20DistributionVersion":
                    return TryGetDistributionVersion(Telerik.VSX.Internal.TargetFrameworkConstants.Net20Version);
                case "Net20MainAssemblyLoadInformation":
                    return this.TryGetMainLoadInformation(Telerik.VSX.Internal.TargetFrameworkConstants.Net20Version);
                case "Net20SelectedProjectsList":
                    return this.TryGetProjects(Telerik.VSX.Internal.TargetFrameworkConstants.Net20Version);

                //
                // .NET version 4.0 distribution properties
                //
                case "Net40SelectedDistributionType":
                    return this.TryGetDistributionKind(Telerik.VSX.Internal.TargetFrameworkConstants.Net40Version);
                case "Net40DistributionVersion":
                    return TryGetDistributionVersion(Telerik.VSX.Internal.TargetFrameworkConstants.Net40Version);
                case "Net40MainAssemblyLoadInformation":
                    return this.TryGetMainLoadInformation(Telerik.VSX.Internal.TargetFrameworkConstants.Net40Version);
                case "Net40SelectedProjectsList":
                    return this.TryGetProjects(Telerik.VSX.Internal.TargetFrameworkConstants.Net40Version);

                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new UpgradeProjectWizardViewModel();
        }

        private DistributionKind TryGetDistributionKind(System.Version targetFramework)
        {
            // None is the result both when no distribution is chosen and when no token suits the
            // framework.
            DistributionKind result = DistributionKind.None;
            DistributionToken distToken = this.TryGetDistributionToken(targetFramework);

            if (distToken != null)
            {
                result = distToken.Kind;
            }

            return result;
        }

        private string TryGetDistributionVersion(System.Version targetFramework)
        {
            DistributionToken distToken = this.TryGetDistributionToken(targetFramework);

            if (distToken != null)
            {
                return distToken.Version.ToString();
            }

            // An empty string, not null, signals that no token matched.
            return string.Empty;
        }

        private string TryGetMainLoadInformation(System.Version targetFramework)
        {
            string result = string.Empty;
            DistributionToken distToken = this.TryGetDistributionToken(targetFramework);

            if (distToken != null)
            {
                result = distToken.GetLoadInformation();
            }

            return result;
        }

        private IList<IProjectWrapUIComponents> TryGetProjects(System.Version targetFramework)
        {
            List<IProjectWrapUIComponents> result = new List<IProjectWrapUIComponents>();
            IDictionary<ProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>> projects = this.Model.ProjectItems;

            // A null Model.ProjectItems gives an empty list.
            if (projects != null)
            {
                // A fresh presenter with an empty name and the target framework is built only to
                // look up the group; the lookup succeeds only when the dictionary's key comparison
                // counts this new instance equal to a stored key.
                ProjectsPresenter presenter = new ProjectsPresenter(String.Empty, targetFramework);

                if (projects.ContainsKey(presenter))
                {
                    IList<CheckableItem<IProjectWrapUIComponents>> items = projects[presenter];
                    // Keeps the wrapped project of each checked item, in list order, e.g. checked
                    // A, unchecked B, checked C gives [A, C].
                    result = items.Where((CheckableItem<IProjectWrapUIComponents> cpi) => cpi.IsChecked).Select((CheckableItem<IProjectWrapUIComponents> cpi) => cpi.Item).ToList();
                }
            }

            return result;
        }

        private DistributionToken TryGetDistributionToken(System.Version targetFramework)
        {
            DistributionToken result = null;
            DistributionTokenContainer distToken = this.Model.DistributionChooserViewModel.CurrentDistribution;
            // When the model has no current distribution, the result stays null.
            if (distToken !=null)
            {
                // A filter built for the target framework narrows the container's tokens; a null
                // or empty result leaves null, otherwise the first token is used and any later
                // matches are ignored.
                var distributionFilter = new WFAssemblyFilter(targetFramework);
                IList<DistributionToken> filteredItems = distributionFilter.GetFilteredItems(distToken.DistributionTokens);
                if (filteredItems !=null && filteredItems.Any())
                {
                    result = filteredItems[0];
                }
            }
            return result;
        }
    }
}
