/*
 * Wraps one MinimumVersionDistributionFilter in a composite filter, so the minimum-version rule
 * can be used wherever a CompositeFilter of tokens is expected; the filter list is fixed at
 * construction.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    internal class MinimumVersionDistributionFilterer : CompositeFilter<DistributionToken>
    {
        private List<IFilter<DistributionToken>> filters;

        public MinimumVersionDistributionFilterer(System.Version minimumVersion)
        {
            this.filters = new List<IFilter<DistributionToken>>();
            this.filters.Add(new MinimumVersionDistributionFilter(minimumVersion));
        }

        protected override List<IFilter<DistributionToken>> Filters
        {
            get
            {
                return this.filters;
            }
        }
    }
}
