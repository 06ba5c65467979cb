/*
 * Composite filter whose filter list holds only DistinctDistributionFilter, so it drops tokens
 * whose load information repeats that of a later token.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;
using Telerik.VSX.Internal.Assembly;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class DistinctAssemblyWrapFilter : CompositeFilter<DistributionToken>
	{
		private List<IFilter<DistributionToken>> filters;
		protected override List<IFilter<DistributionToken>> Filters
		{
			get
			{
				return this.filters;
			}
		}
		public DistinctAssemblyWrapFilter()
		{
			this.filters = new List<IFilter<DistributionToken>>();
			this.filters.Add(new DistinctDistributionFilter());
		}
	}
}
