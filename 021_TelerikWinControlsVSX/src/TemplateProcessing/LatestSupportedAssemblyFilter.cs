/*
 * Builds a composite filter over distribution tokens for one target framework. It holds three
 * parts in this order: a distinct-distribution filter, a target-framework filter made from the
 * given version, and a latest-only assembly filter.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.DistributionListing;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.TemplateProcessing
{
	internal class LatestSupportedAssemblyFilter : CompositeFilter<DistributionToken>
	{
		#region Fields

		private readonly List<IFilter<DistributionToken>> filters;

		#endregion

		#region Ctor

		public LatestSupportedAssemblyFilter(Version targetFramework)
		{
			// The list is made once per instance and the Filters property returns it each time;
			// the order of the Add calls fixes the order of the list.
			this.filters = new List<IFilter<DistributionToken>>();
			filters.Add(new DistinctDistributionFilter());
			filters.Add(new WFTargetFrameworkDistributionFilter(targetFramework));
			filters.Add(new LatestOnlyAssemblyFilter());
		}

		#endregion

		#region Overrides

		protected override List<IFilter<DistributionToken>> Filters
		{
			get { return this.filters; }
		}

		#endregion
	}
}
