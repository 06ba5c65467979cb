/*
 * Narrows the updatable chooser's distribution list with a filter chosen by each subclass.
 * GetDistributions passes all discovered distributions through a composite filter, and the base
 * class then sorts and caches the result. The filter is built on first use and kept until
 * ResetDistributionFilter clears it, so the next listing rebuilds it.
 * CurrentDistributionLoadInformation gives the selected distribution's load text, or an empty
 * string when nothing is selected.
 */
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices;
using Telerik.VSX.WizardFramework;

namespace Telerik.VSX.ViewModels
{
    internal abstract class DistributionChooserViewModel
        : UpdatableDistributionChooserViewModelBase<DistributionToken>
    {
        private CompositeFilter<DistributionToken> distributionFilter;

        protected abstract CompositeFilter<DistributionToken> CreateDistributionFilter();

        /// <summary>
        /// The default constructor supplies a message box helper, the shared products service, a
        /// connection checker and a new VSDispatcher.
        /// </summary>
        public DistributionChooserViewModel(WizardContextUIComponentsBase context)
            : this(context, new MessageBoxHelper(), ProductsService.Instance, new InternetConnectionChecker(),new VSDispatcher.VSDispatcher())
        {
        }

        public DistributionChooserViewModel(
            WizardContextUIComponentsBase context,
            MessageBoxHelper messageBoxHelper,
            ProductsService productVersionServiceWrapper,
            IInternetConnectionChecker internetChecker,
            IVSDispatcher dispatcher)
            : base(context, messageBoxHelper, productVersionServiceWrapper, internetChecker, dispatcher)
        {
        }

        public string CurrentDistributionLoadInformation
        {
            get
            {
                // Reading CurrentDistribution may itself pick a default selection, so this check
                // can make the base class load and sort the distributions.
                if (CurrentDistribution == null)
                {
                    return string.Empty;
                }
                else
                {
                    return CurrentDistribution.GetLoadInformation();
                }
            }
        }

        private CompositeFilter<DistributionToken> DistributionFilter
        {
            get
            {
                if (this.distributionFilter == null)
                {
                    this.distributionFilter = this.CreateDistributionFilter();
                }

                return this.distributionFilter;
            }
        }

        protected void ResetDistributionFilter()
        {
            this.distributionFilter = null;
        }

        protected override System.Collections.Generic.IList<DistributionToken> GetDistributions()
        {
            var distributions = this.AllDistributions;
            var filteredDistributions = this.DistributionFilter.GetFilteredItems(distributions);
            return filteredDistributions;
        }
    }
}
