using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Extension helpers for IList. Both copy item references only, so the items themselves end up
    /// shared between the lists.
    /// </summary>
    public static class IListExtensionMethods
    {
        /// <summary>
        /// Returns a clone(shallow copy) of the current list.
        /// </summary>
        /// <typeparam name="T">The type of the list items.</typeparam>
        /// <param name="originals">The original collection.</param>
        /// <returns>A clone of the current list.</returns>
        public static IList<T> Clone<T>(this IList<T> originals)
        {
            // The copy is always a List<T>, whatever the concrete type of the source list.
            IList<T> copies = new List<T>();
            foreach (T t in originals)
            {
                copies.Add(t);
            }
            return copies;
        }

        /// <summary>
        /// Adds all of the items from the <paramref name="mergedList" /> into the <paramref name="mainList"/>.
        /// </summary>
        /// <typeparam name="T">The type of the list items.</typeparam>
        /// <param name="mainList">The list on which the merge will be executed.</param>
        /// <param name="mergedList">The list that will be merged in.</param>
        public static void Merge<T>(this IList<T> mainList, IList<T> mergedList)
        {
            // Items are appended in source order, and duplicates already in mainList are kept.
            foreach (T item in mergedList)
            {
                mainList.Add(item);
            }
        }
    }
}
