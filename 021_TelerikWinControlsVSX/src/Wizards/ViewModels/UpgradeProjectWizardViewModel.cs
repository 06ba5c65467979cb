/*
 * Upgrade-project wizard view model over path-based distribution tokens and ProjectsPresenter. It
 * shows the API analyzer button and supplies the factory for checkable project items, the project
 * searcher for a solution, and the distribution chooser for the upgrade.
 */
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.ViewModels;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.ProjectConfigurators;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
    internal class UpgradeProjectWizardViewModel : 
        Telerik.VSX.Wizards.ViewModels.UpgradeProjectWizardViewModel<PathDistributionToken, ProjectsPresenter>
    {
        public override bool ApiAnalyzerButtonVisible
        {
            get
            {
                // Fixed to true for this product.
                return true;
            }
        }

        #region Protected members

        protected override CheckableProjectItemsFactory<PathDistributionToken, ProjectsPresenter>
            CreateCheckableProjectItemsFactory()
        {
            // The factory receives AllProjectItems as it stands when this method is called.
            return new CheckableProjectItemsFactory(AllProjectItems);
        }

        protected override Telerik.VSX.ProjectListing.ProjectSearcher CreateProjectSearcher(EnvDTE.Solution solution)
        {
            // The Helpers qualifier selects this product's searcher, because the base
            // ProjectSearcher name is also in scope.
            return new Helpers.ProjectSearcher(solution);
        }

        protected override DistributionChooserUpgradeViewModel CreateDistributionChooserUpgradeViewModel()
        {
            return new WFDistributionChooserUpgradeViewModel(this.WizardContext);
        }

        #endregion
    }
}
