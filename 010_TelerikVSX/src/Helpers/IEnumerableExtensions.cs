/*
 * Excludes one value from a sequence through LINQ set difference, which also drops duplicate
 * elements.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.VSX.Helpers
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> Except<T>(this IEnumerable<T> collection, T exception)
        {
            return collection.Except(new T[] { exception });
        }
    }
}
