/*
 * Removes, in place, tokens whose load information string was already seen, keeping the occurrence
 * nearest the end of the list.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class DistinctDistributionFilter : IFilter<DistributionToken>
	{
		public void Filter(List<DistributionToken> distributions)
		{
			List<string> list = new List<string>();
			// Walking backwards lets RemoveAt run without shifting indexes still to visit. For
			// example, with load strings A, B, A the last A is seen first and the first A is
			// removed.
			for (int i = distributions.Count; i > 0; i--)
			{
				string loadInformation = distributions[i - 1].GetLoadInformation();
				if (list.Contains(loadInformation))
				{
					distributions.RemoveAt(i - 1);
				}
				else
				{
					list.Add(loadInformation);
				}
			}
		}
	}
}
