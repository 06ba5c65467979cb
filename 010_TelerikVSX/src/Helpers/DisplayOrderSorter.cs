/*
 * Returns a new list sorted ascending by DisplayOrder. OrderBy is stable, so ties keep their input
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Models;

namespace Telerik.VSX.Helpers
{
    internal class DisplayOrderSorter<T> where T : IDisplayOrder
    {
        public List<T> GetSorted(List<T> items)
        {
            var sortedItems = items.OrderBy(i => i.DisplayOrder).ToList();
            return sortedItems;
        }
    }
}
