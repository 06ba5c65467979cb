/*
 * Distribution filter that marks for removal every token whose version differs from the one given
 * to the constructor.
 */
using System;
using System.Collections.Generic;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class SpecificDistributionFilter : DistributionFilterBase
	{
		private Version version;
		public SpecificDistributionFilter(Version version)
		{
			this.version = version;
		}
		public override bool ShouldRemoveItem(IList<DistributionToken> distributions, int itemIndex)
		{
			// System.Version compares by value, so tokens with an equal version stay.
			return distributions[itemIndex].Version != this.version;
		}
	}
}
