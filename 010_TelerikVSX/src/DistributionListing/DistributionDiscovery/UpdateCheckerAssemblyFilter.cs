/*
 * Composite filter whose only member, LatestOnlyAssemblyFilter, keeps just the tokens that share
 * the highest version present.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class UpdateCheckerAssemblyFilter : CompositeFilter<DistributionToken>
	{
		private List<IFilter<DistributionToken>> filters;
		protected override List<IFilter<DistributionToken>> Filters
		{
			get
			{
				return this.filters;
			}
		}
		public UpdateCheckerAssemblyFilter()
		{
			this.filters = new List<IFilter<DistributionToken>>();
			this.filters.Add(new LatestOnlyAssemblyFilter());
		}
	}
}
