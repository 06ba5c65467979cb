/*
 * Base for token filters that remove entries in place: a subclass decides per index, and Filter
 * walks the list from the end so each RemoveAt leaves the indexes still to be visited unchanged.
 * When ShouldRemoveItem runs, items above the current index may already be gone.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    public abstract class DistributionFilterBase : IFilter<DistributionToken>
    {
        public abstract bool ShouldRemoveItem(IList<DistributionToken> distributions, int itemIndex);

        public void Filter(List<DistributionToken> distributions)
        {
            for (var componentIndex = distributions.Count - 1; componentIndex >= 0; componentIndex--)
            {
                if (this.ShouldRemoveItem(distributions, componentIndex))
                {
                    distributions.RemoveAt(componentIndex);
                }
            }
        }

    }
}
