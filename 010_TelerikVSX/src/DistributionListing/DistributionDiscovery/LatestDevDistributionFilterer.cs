/*
 * Composite filter whose filter list holds only LatestDevDistributionFilter, so it leaves the
 * non-trial tokens of the newest non-trial version.
 */
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class LatestDevDistributionFilterer : CompositeFilter<DistributionToken>
	{
		private List<IFilter<DistributionToken>> filters;
		protected override List<IFilter<DistributionToken>> Filters
		{
			get
			{
				return this.filters;
			}
		}
		public LatestDevDistributionFilterer()
		{
			this.filters = new List<IFilter<DistributionToken>>();
			this.filters.Add(new LatestDevDistributionFilter());
		}
	}
}
