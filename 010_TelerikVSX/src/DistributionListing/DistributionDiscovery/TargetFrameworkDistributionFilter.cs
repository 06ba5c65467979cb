/*
 * Distribution filter that marks a token for removal unless TargetFrameworkChecker reports that
 * its version matches the target framework version given to the constructor.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Helpers;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class TargetFrameworkDistributionFilter : DistributionFilterBase
	{
		protected Version TargetFramework
		{
			get;
			private set;
		}
		public TargetFrameworkDistributionFilter(Version targetFramework)
		{
			this.TargetFramework = targetFramework;
		}
		public override bool ShouldRemoveItem(IList<DistributionToken> distributions, int itemIndex)
		{
			// The token's own version, not a framework field, is what gets checked against the
			// target.
			return !TargetFrameworkChecker.CheckAssemblyMatchesFramework(distributions[itemIndex].Version, this.TargetFramework);
		}
	}
}
