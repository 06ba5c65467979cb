namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Implements filtered distribution.
    /// </summary>
    public class FilteredDistribution : IDistribution
    {
        private IDistribution distribution;
        private IAssemblyFilter assemblyFilter;
        /// <summary>
        /// Null means the filtered list has not been built yet; it is built once on first access
        /// and then reused.
        /// </summary>
        private DistributionItemList items = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilteredDistribution"/> class.
        /// </summary>
        /// <param name="distribution">The distribution that will be filtered.</param>
        /// <param name="assemblyFilter">The assembly filter.</param>
        public FilteredDistribution(IDistribution distribution, IAssemblyFilter assemblyFilter)
        {
            this.distribution = distribution;
            this.assemblyFilter = assemblyFilter;
        }

        DistributionItemList IDistribution.Items
        {
            get
            {
                if (this.items == null)
                {
                    // Filtering happens lazily, so filters added to a composite after construction
                    // still apply if they are added before the first read.
                    this.items = this.GetFilteredItems();
                }

                return this.items;
            }
        }

        public bool CheckAssemblyConforms(System.Reflection.AssemblyName assemblyName, bool compareVersions)
        {
            return this.distribution.CheckAssemblyConforms(assemblyName, compareVersions);
        }

        /// <summary>
        /// Creates full copy of the distribution items wraped in the class DistributionItemsCollection.
        /// </summary>
        /// <returns>Copy of the distribution items.</returns>
        protected virtual DistributionItemList CloneDistributionItems()
        {
            DistributionItemList items = new DistributionItemList();
            foreach (var item in this.distribution.Items)
            {
                // Items are rebuilt from the wrap, description and distribution only, so provider
                // and consumer links of the source are not carried over.
                items.Add(new DistributionItem(item.AssemblyWrap, item.Description, item.Distribution));
            }

            items.EnsureIntegrity();
            return items;
        }

        private DistributionItemList GetFilteredItems()
        {
            DistributionItemList items = this.CloneDistributionItems();

            // Iterating backwards keeps the indices of unvisited items valid while RemoveAt shifts
            // later elements.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                IDistributionItem item = items[i];
                if (this.assemblyFilter.IsAssemblyFiltered(item.AssemblyWrap))
                {
                    items.RemoveAt(i);
                }
            }

            // Integrity is ensured again after removal so the remaining items are consistent
            // without the rejected ones.
            items.EnsureIntegrity();
            return items;
        }
    }
}
