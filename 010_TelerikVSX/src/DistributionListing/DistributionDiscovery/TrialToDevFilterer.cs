/*
 * Composite filter whose only member, SpecificDistributionFilter, keeps just the tokens whose
 * version equals the one passed to the constructor.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class TrialToDevFilterer : CompositeFilter<DistributionToken>
	{
		private List<IFilter<DistributionToken>> filters;
		protected override List<IFilter<DistributionToken>> Filters
		{
			get
			{
				return this.filters;
			}
		}
		public TrialToDevFilterer(Version version)
		{
			this.filters = new List<IFilter<DistributionToken>>();
			this.filters.Add(new SpecificDistributionFilter(version));
		}
	}
}
