/*
 * Keeps, in place, only the tokens that share the highest version, in their original order.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class LatestOnlyAssemblyFilter : IFilter<DistributionToken>
	{
		public void Filter(List<DistributionToken> distributions)
		{
			if (distributions.Count == 0)
			{
				return;
			}
			Version version = new Version();
			// Scanning from the end, a new maximum trims everything after it, a lower version is
			// removed, and an equal one stays. For example, versions 1, 3, 2, 3 end as 3, 3.
			for (int i = distributions.Count - 1; i >= 0; i--)
			{
				if (distributions[i].Version > version)
				{
					version = distributions[i].Version;
					this.Trim(distributions, i);
				}
				else
				{
					if (distributions[i].Version < version)
					{
						distributions.RemoveAt(i);
					}
				}
			}
		}
		public void Trim(IList<DistributionToken> distributions, int trimStartIndex)
		{
			// Removes every item after trimStartIndex, last first, so the remaining indexes stay
			// valid.
			for (int i = distributions.Count - 1; i > trimStartIndex; i--)
			{
				distributions.RemoveAt(i);
			}
		}
	}
}
