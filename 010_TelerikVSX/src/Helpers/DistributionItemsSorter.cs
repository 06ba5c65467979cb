/*
 * Orders checkable distribution items for display, treating the first input item as the main
 * assembly. Other items whose description exceeds the max length come first, sorted by title. The
 * main assembly goes to the very top if its own description is long, otherwise right after them.
 * All remaining items follow by title. The three Add steps must run in this order, since each
 * reads the list the earlier ones built.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing;

namespace Telerik.VSX.Helpers
{
    public class DistributionItemsSorter
    {
        private readonly IList<CheckableItem<IDistributionItem>> distributionItems;
        private readonly List<CheckableItem<IDistributionItem>> sortedDistributionItems;
        private readonly int descriptionMaxLength;

        public DistributionItemsSorter(IList<CheckableItem<IDistributionItem>> distributionItems, int descriptionMaxLength)
        {
            this.distributionItems = distributionItems;
            this.sortedDistributionItems = new List<CheckableItem<IDistributionItem>>();
            this.descriptionMaxLength = descriptionMaxLength;
        }

        public IList<CheckableItem<IDistributionItem>> GetSortedItems()
        {
            // An empty input is returned as is; First() in AddMainAssemblyItem would otherwise
            // throw.
            if (!this.distributionItems.Any())
            {
                return distributionItems;
            }

            // Example with max length 10 and input [Main(short), B(long), A(long), D(short),
            // C(short)]: the result is A, B, Main, C, D.
            AddLongDescriptionItems();
            AddMainAssemblyItem();
            AddOtherDistributionItems();

            return this.sortedDistributionItems;
        }

        private void AddLongDescriptionItems()
        {
            // Skip(1) leaves the main assembly for AddMainAssemblyItem, even when its description
            // is long.
            var longDescriptionItems =
                this.distributionItems
                    .Skip(1)
                    .Where(i => IsLongDescription(i.Item.Description));

            var orderdLongDescriptionItems = longDescriptionItems.OrderBy(i => i.Title);

            this.sortedDistributionItems.AddRange(orderdLongDescriptionItems);
        }

        private void AddMainAssemblyItem()
        {
            var mainAssemblyDistributionItem = this.distributionItems.First();

            if (IsLongDescription(mainAssemblyDistributionItem.Item.Description))
            {
                this.sortedDistributionItems.Insert(0, mainAssemblyDistributionItem);
            }
            else
            {
                this.sortedDistributionItems.Add(mainAssemblyDistributionItem);
            }
        }

        private void AddOtherDistributionItems()
        {
            // Contains leaves out everything already placed, which is the main assembly and the
            // long-description items.
            var remainingItems = this.distributionItems.Where(i => !this.sortedDistributionItems.Contains(i));

            var orderedRemainingItems = remainingItems.OrderBy(i => i.Title);

            this.sortedDistributionItems.AddRange(orderedRemainingItems);
        }

        private bool IsLongDescription(string description)
        {
            // Null or empty descriptions never count as long, and a length equal to the maximum is
            // not long.
            return !string.IsNullOrEmpty(description) && description.Length > this.descriptionMaxLength;
        }
    }
}
