/*
 * Composite filter that drops tokens not matching the target framework and keeps only those of the
 * highest version.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class TargetedUpdateCheckerDistributionFilter : CompositeFilter<DistributionToken>
	{
		private List<IFilter<DistributionToken>> filters;
		protected override List<IFilter<DistributionToken>> Filters
		{
			get
			{
				return this.filters;
			}
		}
		public TargetedUpdateCheckerDistributionFilter(Version targetFramework)
		{
			this.filters = new List<IFilter<DistributionToken>>();
			// The framework filter is listed before LatestOnlyAssemblyFilter, so if filters run in
			// list order, the highest version is picked among compatible tokens only.
			this.filters.Add(new TargetFrameworkDistributionFilter(targetFramework));
			this.filters.Add(new LatestOnlyAssemblyFilter());
		}
	}
}
