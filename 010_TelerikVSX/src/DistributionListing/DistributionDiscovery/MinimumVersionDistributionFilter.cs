/*
 * Removes tokens whose version is strictly below a fixed minimum, so a token exactly at the
 * minimum is kept.
 */
using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    internal class MinimumVersionDistributionFilter : DistributionFilterBase
    {
        private readonly System.Version minimumVersion;

        public MinimumVersionDistributionFilter(System.Version minimumVersion)
        {
            this.minimumVersion = minimumVersion;
        }

        public override bool ShouldRemoveItem(IList<DistributionToken> distributions, int itemIndex)
        {
            // Compares all version parts as stored, e.g. minimum 2012.2.0 removes 2012.1.999 but
            // keeps 2012.2.0.0.
            return distributions[itemIndex].Version < this.minimumVersion;
        }
    }
}
