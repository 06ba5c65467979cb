/*
 * Fetches every discovered distribution and lets the composite filter work on that same list,
 * which is then returned.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;

namespace Telerik.VSX.Helpers
{
    internal static class FilteredDistributionFetcher
    {
        public static IList<DistributionToken> GetFilteredDistributions(DistributionSearcher distributionDiscoverer, CompositeFilter<DistributionToken> filter)
        {
            List<DistributionToken> tokens = distributionDiscoverer.GetDistributions();
            filter.Filter(tokens);
            return tokens;
        }
    }
}
