/*
 * Composite token filter whose only member is a LatestOnlyAssemblyFilter; the list is built once
 * in the constructor and Filters returns it on every call.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    internal class LatestOnlyDistributionFilter : CompositeFilter<DistributionToken>
    {
        private List<IFilter<DistributionToken>> filters;

        public LatestOnlyDistributionFilter()
        {
            this.filters = new List<IFilter<DistributionToken>>();
            this.filters.Add(new LatestOnlyAssemblyFilter());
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
