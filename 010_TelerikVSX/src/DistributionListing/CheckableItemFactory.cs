using System;
using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Wraps items in checkable items, in the given order.
    /// </summary>
    public static class CheckableItemFactory
    {
        /// <summary>
        /// Creates a checkable item for each item, titled by the retriever.
        /// </summary>
        /// <param name="items">The items to wrap.</param>
        /// <param name="titleRetriever">Gives the title of an item.</param>
        /// <param name="callback">Called when an item's check state changes.</param>
        /// <param name="isChecked">The initial check state.</param>
        public static IList<CheckableItem<T>> Create<T>(IEnumerable<T> items, Func<T, string> titleRetriever, Action<CheckableItem<T>> callback, bool isChecked)
        {
            var result = new List<CheckableItem<T>>();
            foreach (var item in items)
            {
                result.Add(new CheckableItem<T>(item, titleRetriever(item), callback, isChecked));
            }

            return result;
        }
    }
}
