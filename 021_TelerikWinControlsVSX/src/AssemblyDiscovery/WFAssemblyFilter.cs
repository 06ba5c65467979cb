/*
 * Composes the filters applied to discovered distribution tokens: duplicates are dropped first,
 * then tokens whose framework build does not fit the given target framework. The list is built
 * once in the constructor and returned as-is by Filters.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;

namespace Telerik.WinControls.VSX.AssemblyDiscovery
{
    class WFAssemblyFilter : CompositeFilter<DistributionToken>
    {
        private readonly List<IFilter<DistributionToken>> filters;

        public WFAssemblyFilter(Version targetFramework)
        {
            this.filters = new List<IFilter<DistributionToken>>();

            // Ensure that no duplicate entries are present.
            this.filters.Add(new DistinctDistributionFilter());

            this.filters.Add(new WFTargetFrameworkDistributionFilter(targetFramework));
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
