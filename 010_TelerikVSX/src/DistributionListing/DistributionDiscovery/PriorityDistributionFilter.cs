/*
 * Where tokens share a version, removes the lower-priority ones in place. A trial token loses to
 * any other configuration of the same version, and within one configuration the kind decides.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class PriorityDistributionFilter : IFilter<DistributionToken>
	{
		public void Filter(List<DistributionToken> distributions)
		{
			// The loop runs backwards and checks each token against the already shrunk list. Of
			// two tokens with the same version, configuration and kind, the later one is removed
			// first, and the earlier one then survives.
			for (int i = distributions.Count - 1; i >= 0; i--)
			{
				DistributionToken checkedToken = distributions[i];
				if (!this.CheckTokenShouldRemain(checkedToken, distributions))
				{
					distributions.RemoveAt(i);
				}
			}
		}
		internal bool CheckTokenShouldRemain(DistributionToken checkedToken, IList<DistributionToken> distributions)
		{
			foreach (DistributionToken current in distributions)
			{
				// Skips comparing a token with itself.
				if (checkedToken != current)
				{
					if (checkedToken.Version == current.Version)
					{
						if (checkedToken.Configuration == current.Configuration)
						{
							if (!this.CheckTokenShouldRemainByKind(checkedToken, current))
							{
								return false;
							}
						}
						else
						{
							// With equal versions but different configurations, only the trial
							// side is dropped; a commercial token stays whatever the other's kind
							// is.
							if (checkedToken.Configuration == DistributionConfiguration.Trial)
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}
		internal bool CheckTokenShouldRemainByKind(DistributionToken checkedDistribution, DistributionToken currentDistribution)
		{
			// Returns false when the other token has the same kind, is InstallFolder, or is
			// Download while this one is Custom. So InstallFolder outranks Download, which
			// outranks Custom; for example, a Custom token loses to a Download token of equal
			// version and configuration.
			return !(checkedDistribution.Kind == currentDistribution.Kind) && (currentDistribution.Kind != DistributionKind.InstallFolder && (currentDistribution.Kind != DistributionKind.Download || checkedDistribution.Kind != DistributionKind.Custom));
		}
	}
}
