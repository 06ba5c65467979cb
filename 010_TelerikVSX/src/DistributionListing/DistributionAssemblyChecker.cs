using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Implements distribution assembly checker.
    /// </summary>
    internal class DistributionAssemblyChecker
    {
        /// <summary>
        /// This dictionary is also handed to each checkable item as its container, so every wrapper
        /// can find the others.
        /// </summary>
        private IDictionary<IDistributionItem, CheckableDistributionItem> items = new Dictionary<IDistributionItem, CheckableDistributionItem>();

        public DistributionAssemblyChecker(DistributionItemList items)
        {
            foreach (var item in items)
            {
                CheckableDistributionItem checkableDistributionItem = new CheckableDistributionItem(item, this.items);
                // Add throws on a duplicate item, so the list must hold each item once.
                this.items.Add(item, checkableDistributionItem);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionAssemblyChecker"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="requiredDistributionReferences">The distribution's required runtime references.</param>
        public DistributionAssemblyChecker(DistributionItemList items, IList<string> requiredDistributionReferences)
        {
            // All wrappers must exist before preselection, because checking one walks into the
            // others through the shared dictionary.
            this.InitializeCheckableDistributionItems(items, requiredDistributionReferences);
            this.PreselectRequiredDistributionItems();
        }

        public ICollection<CheckableDistributionItem> Items
        {
            get
            {
                // The enumeration order follows the dictionary and is not guaranteed to match the
                // item list order.
                return this.items.Values;
            }
        }

        public CheckableDistributionItem this[IDistributionItem key]
        {
            get
            {
                return this.items[key];
            }
        }

        /// <summary>
        /// Visits all references' dependencies that are related to a specific item, and checks their consumers if there are any.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly.</param>
        public void CheckItem(string assemblyName)
        {
            SetItemChecked(assemblyName, true);
        }

        /// <summary>
        /// Visits all references' dependencies that are related to a specific item, and unchecks their consumers if there are any.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly.</param>
        public void UncheckItem(string assemblyName)
        {
            SetItemChecked(assemblyName, false);
        }

        public void SetItemChecked(string assemblyName, bool isChecked)
        {
            CheckableDistributionItem checkableItem = FindItemByAssemblyName(assemblyName);
            // An unknown name is ignored without error.
            if (checkableItem == null)
                return;

            checkableItem.IsChecked = isChecked;
        }

        private void InitializeCheckableDistributionItems(DistributionItemList items, IList<string> requiredDistributionReferences)
        {
            foreach (var item in items)
            {
                // Required references are matched by simple assembly name, with case sensitivity.
                bool isRequiredReference = requiredDistributionReferences.Contains(item.AssemblyWrap.AssemblyName.Name);
                var checkableItem = new CheckableDistributionItem(item, this.items, isRequiredReference);
                this.items.Add(item, checkableItem);
            }
        }

        private void PreselectRequiredDistributionItems()
        {
            foreach (var item in this.items.Values)
            {
                if (item.IsRequiredDistributionReference)
                {
                    // Checking a required item also checks and marks its providers as required.
                    item.IsChecked = true;
                }
            }
        }

        private CheckableDistributionItem FindItemByAssemblyName(string name)
        {
            foreach (var item in this.items.Values)
            {
                // The first wrapper with a matching simple name is returned; the order depends on
                // dictionary enumeration.
                string queriedAssemblyName = item.DistributionItem.AssemblyWrap.AssemblyName.Name;
                if (queriedAssemblyName == name)
                    return item;
            }

            return null;
        }
    }
}
