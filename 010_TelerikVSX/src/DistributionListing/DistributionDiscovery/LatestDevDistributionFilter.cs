/*
 * Keeps, in place, only the non-trial tokens of the highest non-trial version.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class LatestDevDistributionFilter : IFilter<DistributionToken>
	{
		public void Filter(List<DistributionToken> distributions)
		{
			if (distributions.Count == 0)
			{
				return;
			}
			// The search starts at version 0.0. If every token is trial, the maximum stays 0.0 and
			// the second loop removes them all.
			Version version = new Version();
			foreach (DistributionToken current in distributions)
			{
				if (current.Version > version && current.Configuration != DistributionConfiguration.Trial)
				{
					version = current.Version;
				}
			}
			// Example: versions 2 Trial, 1 Commercial and 1 Commercial give a maximum of 1, so 2
			// Trial is removed and both 1 tokens stay.
			for (int i = distributions.Count; i > 0; i--)
			{
				if (distributions[i - 1].Version < version || distributions[i - 1].Configuration == DistributionConfiguration.Trial)
				{
					distributions.RemoveAt(i - 1);
				}
			}
		}
	}
}
