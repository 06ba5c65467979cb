/*
 * Keeps a checked state for one distribution item and spreads each change through a dictionary
 * shared by all items. Setting IsChecked walks outward from this item: checking marks everything
 * it needs through Providers, transitively, and unchecking clears everything that consumes it
 * through Consumers. A visited list ends the walk on cycles and repeats.
 */
using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing
{
    internal class CheckableDistributionItem
    {

        /// <summary>
        /// Shared lookup from each item to its checkable wrapper; it must hold an entry for every
        /// provider and consumer the walk reaches.
        /// </summary>
        private readonly IDictionary<IDistributionItem, CheckableDistributionItem> container;
        private bool isChecked = false;

        public CheckableDistributionItem(IDistributionItem distributionItem, IDictionary<IDistributionItem, CheckableDistributionItem> container)
            : this(distributionItem, container, false)
        { }

        public CheckableDistributionItem(IDistributionItem distributionItem, IDictionary<IDistributionItem, CheckableDistributionItem> container, bool isRequiredDistributionReference)
        {
            this.DistributionItem = distributionItem;
            this.container = container;
            this.IsRequiredDistributionReference = isRequiredDistributionReference;
        }

        public IDistributionItem DistributionItem { get; private set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
                UpdateReferers();
            }
        }

        public bool IsRequiredDistributionReference { get; private set; }

        private static void UpdateReferersRecursive(CheckableDistributionItem item, IList<CheckableDistributionItem> updatedItems, IDictionary<IDistributionItem, CheckableDistributionItem> container, bool isChecked, bool isRequiredDistributionReference)
        {
            if (updatedItems.Contains(item))
                return;

            updatedItems.Add(item);
            // Writes the field rather than the property, so visited items start no walks of their
            // own.
            item.isChecked = isChecked;

            // Only when the starting item is a required reference does every visited item take
            // isChecked as its required flag.
            if (isRequiredDistributionReference)
            {
                item.IsRequiredDistributionReference = isChecked;
            }

            // Example: checking A, whose provider is B, whose provider is C, checks B and C;
            // unchecking C then clears B and A.
            IList<IDistributionItem> referencesDependencies = isChecked
                ? item.DistributionItem.Providers : item.DistributionItem.Consumers;

            foreach (var dependencies in referencesDependencies)
            {
                var allItemsDependency = container[dependencies];
                UpdateReferersRecursive(allItemsDependency, updatedItems, container, isChecked, isRequiredDistributionReference);
            }
        }


        private void UpdateReferers()
        {
            UpdateReferersRecursive(this, new List<CheckableDistributionItem>(), container, IsChecked, IsRequiredDistributionReference);
        }
    }
}
