using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Implements a composite of assembly distribution item filters.
    /// </summary>
    public class CompositeAssemblyFilter : IAssemblyFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeAssemblyFilter"/> class.
        /// </summary>
        public CompositeAssemblyFilter()
        {
            this.AssemblyFilters = new List<IAssemblyFilter>();
        }

        /// <summary>
        /// Gets the list of filters that compose the complex behavior of the <see cref="CompositeAssemblyFilter"/>.
        /// </summary>
        /// <value>The assembly filters.</value>
        public List<IAssemblyFilter> AssemblyFilters { get; private set; }

        /// <summary>
        /// Filters the specified <see cref="IDistributionItem"/>.
        /// </summary>
        /// <param name="assemblyWrap">The assembly wrap to filter.</param>
        /// <returns>True if the <see cref="IDistributionItem"/> is rejected; otherwise, false.</returns>
        public bool IsAssemblyFiltered(Telerik.VSX.Internal.Assembly.AssemblyWrap assemblyWrap)
        {
            // Filters run in list order and the first one that rejects ends the loop, so later
            // filters are not consulted.
            foreach (var filter in this.AssemblyFilters)
            {
                if (filter.IsAssemblyFiltered(assemblyWrap))
                {
                    return true;
                }
            }

            // With no filters added, nothing is rejected and every assembly passes.
            return false;
        }
    }
}
