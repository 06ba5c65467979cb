using System.Collections.Generic;

namespace Telerik.VSX.Filtering
{
    /// <summary>
    /// Applies its filters one after another, in the order they are listed.
    /// </summary>
    /// <typeparam name="T">The type of the filtered items.</typeparam>
    public abstract class CompositeFilter<T> : IFilter<T>
    {
        /// <summary>
        /// Gets the filters, in the order they are applied.
        /// </summary>
        protected abstract List<IFilter<T>> Filters
        {
            get;
        }

        /// <summary>
        /// Filters the list in place with every filter.
        /// </summary>
        /// <param name="items">The list to filter.</param>
        public virtual void Filter(List<T> items)
        {
            foreach (var filter in this.Filters)
            {
                filter.Filter(items);
            }
        }

        /// <summary>
        /// Returns a filtered copy of the items; the given list is left as it is.
        /// </summary>
        /// <param name="items">The items to filter.</param>
        /// <returns>The items that pass every filter.</returns>
        public virtual IList<T> GetFilteredItems(IEnumerable<T> items)
        {
            var result = new List<T>(items);
            this.Filter(result);
            return result;
        }
    }
}
