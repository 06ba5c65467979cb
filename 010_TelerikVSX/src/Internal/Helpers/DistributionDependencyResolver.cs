using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Keeps the checked assemblies of a distribution consistent: checking an assembly checks
    /// the assemblies it needs, and unchecking one unchecks the assemblies that need it.
    /// </summary>
    public class DistributionDependencyResolver
    {
        private readonly IList<CheckableItem<IDistributionItem>> items;

        public DistributionDependencyResolver(IList<CheckableItem<IDistributionItem>> items)
        {
            this.items = items;
        }

        /// <summary>
        /// Spreads the check state of the item to its providers or consumers, transitively.
        /// </summary>
        public void Resolve(CheckableItem<IDistributionItem> changedItem)
        {
            var isChecked = changedItem.IsChecked;
            var visited = new HashSet<IDistributionItem> { changedItem.Item };
            var pending = new Queue<IDistributionItem>();
            pending.Enqueue(changedItem.Item);

            while (pending.Count > 0)
            {
                var current = pending.Dequeue();
                var related = isChecked ? current.Providers : current.Consumers;
                foreach (var relatedItem in related)
                {
                    if (!visited.Add(relatedItem))
                    {
                        continue;
                    }

                    var checkableItem = this.items.FirstOrDefault(i => i.Item == relatedItem);
                    if (checkableItem != null)
                    {
                        checkableItem.IsChecked = isChecked;
                    }

                    pending.Enqueue(relatedItem);
                }
            }
        }
    }
}
