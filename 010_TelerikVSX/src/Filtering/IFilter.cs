using System.Collections.Generic;

namespace Telerik.VSX.Filtering
{
    /// <summary>
    /// Removes the items that do not pass from the given list, in place.
    /// </summary>
    /// <typeparam name="T">The type of the filtered items.</typeparam>
    public interface IFilter<T>
    {
        /// <summary>
        /// Removes the items that do not pass from the list.
        /// </summary>
        /// <param name="items">The list to filter; it is changed in place.</param>
        void Filter(List<T> items);
    }
}
