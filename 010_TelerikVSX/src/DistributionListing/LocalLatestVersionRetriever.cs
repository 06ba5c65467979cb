using System;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.UserSettings;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Finds the highest version among the distributions on this machine; the product supplies
    /// its searcher, product info and user settings.
    /// </summary>
    public abstract class LocalLatestVersionRetriever
    {
        private ProductInfo productInfo;
        private GeneralUserSettings userSettings;

        public ProductInfo ProductInfo
        {
            get
            {
                if (this.productInfo == null)
                {
                    this.productInfo = this.CreateProductInfo();
                }

                return this.productInfo;
            }
        }

        public GeneralUserSettings UserSettings
        {
            get
            {
                if (this.userSettings == null)
                {
                    this.userSettings = this.CreateUserSettings();
                }

                return this.userSettings;
            }
        }

        /// <summary>
        /// Gets the highest version of the distributions found, or null when none is found.
        /// </summary>
        public virtual Version GetLatestLocalVersion()
        {
            var distributions = this.CreateDistributionSearcher().GetDistributions();
            if (distributions == null || distributions.Count == 0)
            {
                return null;
            }

            return distributions.Max(d => d.Version);
        }

        protected abstract DistributionSearcher CreateDistributionSearcher();

        protected abstract ProductInfo CreateProductInfo();

        protected abstract GeneralUserSettings CreateUserSettings();
    }
}
