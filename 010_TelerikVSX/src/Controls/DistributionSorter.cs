/*
 * Returns a new list of distribution tokens ordered by version from newest to oldest, then by
 * configuration and then by kind.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
namespace Telerik.VSX.Controls
{
	public class DistributionSorter<T> where T : IDistributionToken
	{
		public virtual IList<T> GetSortedDistributions(IList<T> distributions)
		{
			IEnumerable<T> enumerable  = 
				from d in distributions
				orderby d.Version descending, d.Configuration, d.Kind
				select d;

			// ToList runs the deferred query into a new list, so the caller's list keeps its
			// order.
			List<T> result = enumerable.ToList<T>();
			return result;
		}
	}
}
