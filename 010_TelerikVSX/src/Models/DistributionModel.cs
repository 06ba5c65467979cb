/*
 * Base for product models that find installed distributions through a searcher, which the subclass
 * creates lazily and which is kept for later calls.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace Telerik.VSX.Models
{
    public abstract class DistributionModel
    {
        private DistributionSearcher distributionSearcher;

        public abstract DistributionSearcher CreateDistributionSearcher();

        public virtual DistributionSearcher DistributionSearcher
        {
            get
            {
                // A null result from CreateDistributionSearcher is not cached, so creation is
                // tried again on the next access.
                if (distributionSearcher == null)
                {
                    distributionSearcher = this.CreateDistributionSearcher();
                }

                return distributionSearcher;
            }
        }

        public IList<DistributionToken> GetDistributions()
        {
            return DistributionSearcher.GetDistributions();
        }

        public abstract string GetMainAssemblyFileName();
    }
}
