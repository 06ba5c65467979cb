/*
 * Keeps a list of distribution items together with a parallel list of wrappers, which track for
 * each item the assembly names it still lacks, and drops items whose requirements cannot be met.
 * Adding, inserting or replacing an item wraps it and links it both ways with each existing item
 * it consumes or that consumes it, clearing matching unmet names. Removing first marks the item's
 * name unmet in it and in its transitive consumers, then unlinks it. Each change sets a dirty
 * flag, and EnsureIntegrity then removes the items whose prerequisites fail. The two lists must
 * stay index-aligned, because a wrapper is found by its item's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.VSX.DistributionListing
{
    public class DistributionItemList : IList<IDistributionItem>
    {
        /// <summary>
        /// Wrappers kept at the same index as their item in distributionItems;
        /// FindIntegrityCapableItem depends on this alignment.
        /// </summary>
        private IList<IntegrityCapableItem> items = new List<IntegrityCapableItem>();
        private IList<IDistributionItem> distributionItems = new List<IDistributionItem>();
        /// <summary>
        /// Set by every add, insert, replace and remove, and cleared by Clear and EnsureIntegrity,
        /// so EnsureIntegrity does nothing while no change has happened.
        /// </summary>
        private bool isIntegrityDirty = false;

        public DistributionItemList()
            : base()
        {
        }

        /// <summary>
        /// Caches whether one item's prerequisites are met. The result counts as met only if each
        /// of the item's remaining unmet assembly names matches an item in the container, and every
        /// provider reached through Providers also passes.
        /// </summary>
        protected class IntegrityCapableItem
        {
            public IntegrityCapableItem(IDistributionItem distributionItem, DistributionItemList container)
            {         
                this.DistributionItem = distributionItem;
                // Starts with a copy of the item's distribution-wide prerequisite names, or an
                // empty list when there are none, so later removals never change the item's own
                // collection.
                this.ResetUnmetPrerequisites();
                this.Container = container;
            }

            public IDistributionItem DistributionItem { get; private set; }

            /// <summary>
            /// False means the cached prerequisitesMet value is stale; the recursive mark methods
            /// reset it on this item and on its consumers.
            /// </summary>
            private bool prerequisitesEvaluated = false;
            private bool prerequisitesMet = false;
            public bool PrerequisitesMet
            {
                get
                {
                    // Evaluation is lazy: it runs on the first read after a reset and then serves
                    // the cached value.
                    this.EnsurePrerequisitesEvaluated();
                    return prerequisitesMet;
                }
                private set
                {
                    prerequisitesMet = value;
                }
            }

            private IList<AssemblyName> UnMetPrerequisites { get; set; }

            private DistributionItemList Container { get; set; }

            /// <summary>
            /// A fresh visited-name list per call keeps separate calls from suppressing each
            /// other's traversal.
            /// </summary>
            public void MarkPrerequisiteUnmet(AssemblyName assemblyName)
            {
                List<string> checkedPrerequisiteNames = new List<string>();
                MarkPrerequisiteUnmetRecursive(this, assemblyName, checkedPrerequisiteNames);
            }

            public void TryMarkPrerequisiteMet(AssemblyName assemblyName)
            {  
                List<string> checkedPrerequisiteNames = new List<string>();
                TryMarkPrerequisiteMetRecursive(this, assemblyName, checkedPrerequisiteNames);
            }

            private static void MarkPrerequisiteUnmetRecursive(IntegrityCapableItem checkedItem, AssemblyName assemblyName, IList<string> checkedPrerequisiteNames)
            {
                // Cycles are detected by assembly name, so two items with the same name are
                // visited only once per traversal.
                string assemblyToCheck = checkedItem.DistributionItem.AssemblyWrap.AssemblyName.Name;
                if (checkedPrerequisiteNames.Contains(assemblyToCheck))
                {
                    //cycle check - this assembly has been checked already
                    return;
                }

                checkedPrerequisiteNames.Add(assemblyToCheck);
                checkedItem.prerequisitesEvaluated = false;
                // Appends without checking for an existing entry, so the same name can be listed
                // more than once.
                checkedItem.UnMetPrerequisites.Add(assemblyName);

                // Walks Consumers, so the name becomes unmet in every item that depends on this
                // one directly or indirectly.
                foreach (IDistributionItem c in checkedItem.DistributionItem.Consumers)
                {
                    IntegrityCapableItem consumer = checkedItem.Container.FindIntegrityCapableItem(c);
                    MarkPrerequisiteUnmetRecursive(consumer, assemblyName, checkedPrerequisiteNames);
                }
            }

            private static void TryMarkPrerequisiteMetRecursive(IntegrityCapableItem checkedItem, AssemblyName assemblyName, IList<string> checkedPrerequisiteNames)
            {
                string assemblyToCheck = checkedItem.DistributionItem.AssemblyWrap.AssemblyName.Name;
                if (checkedPrerequisiteNames.Contains(assemblyToCheck))
                {
                    //cycle check - this assembly has been checked already
                    return;
                }

                string checkedItemName = checkedItem.DistributionItem.AssemblyWrap.AssemblyName.Name;
                checkedPrerequisiteNames.Add(checkedItemName);
                checkedItem.prerequisitesEvaluated = false;
                // Scans from the end and stops after the first match, so only one entry with that
                // name is removed. For a list [X, Y, X] and name X, it becomes [X, Y].
                for (int i = checkedItem.UnMetPrerequisites.Count - 1; i >= 0; i--)
                {
                    AssemblyName unmetPrerequisite = checkedItem.UnMetPrerequisites[i];
                    if (unmetPrerequisite.Name == assemblyName.Name)
                    {
                        checkedItem.UnMetPrerequisites.RemoveAt(i);
                        break;
                    }
                }

                // Even when no entry was removed, the consumers are still visited so their cached
                // results are reset.
                foreach (IDistributionItem c in checkedItem.DistributionItem.Consumers)
                {
                    IntegrityCapableItem consumer = checkedItem.Container.FindIntegrityCapableItem(c);
                    TryMarkPrerequisiteMetRecursive(consumer, assemblyName, checkedPrerequisiteNames);
                }
            }

            private void EnsurePrerequisitesEvaluated()
            {
                if (this.prerequisitesEvaluated)
                {
                    return;
                }

                IList<IntegrityCapableItem> checkedItems = new List<IntegrityCapableItem>();
                // The visited list is shared through the whole recursion, so each wrapper is
                // checked at most once per evaluation.
                this.PrerequisitesMet = this.CheckPrerequisitesMetRecursive(this, checkedItems);

                this.prerequisitesEvaluated = true;
            }

            private void ResetUnmetPrerequisites()
            {
                if (this.DistributionItem.DistributionWidePrerequisites == null)
                {
                    this.UnMetPrerequisites = new List<AssemblyName>();
                }
                else
                {
                    this.UnMetPrerequisites = new List<AssemblyName>(this.DistributionItem.DistributionWidePrerequisites);
                }
            }

            private bool CheckPrerequisitesMetRecursive(IntegrityCapableItem checkedItem, IList<IntegrityCapableItem> checkedItems)
            {
                //cycle check = if already checked, it's true!
                if (checkedItems.Contains(checkedItem))
                {
                    return true;
                }
                checkedItems.Add(checkedItem);

                // Own names are checked first, so an item missing a name fails without its
                // providers being examined.
                bool directMet = checkedItem.EvaluateDirectPrerequisites();
                if (directMet == false)
                {
                    return false;
                }

                foreach (IDistributionItem d in checkedItem.DistributionItem.Providers)
                {
                    // Wrappers are looked up through the container, so every provider must still
                    // be in the list.
                    IntegrityCapableItem provider = this.Container.FindIntegrityCapableItem(d);

                    bool prerequisiteMet = CheckPrerequisitesMetRecursive(provider, checkedItems);
                    if (!prerequisiteMet)
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Checks each unmet name against all items currently in the container and drops the
            /// ones found. For example, with unmet [X, Y] and only an item named X present, the
            /// list becomes [Y] and the result is false.
            /// </summary>
            private bool EvaluateDirectPrerequisites()
            {
                if (this.UnMetPrerequisites == null)
                {
                    //no assemblies listed as distribution-wide prerequisites
                    return true;
                }

                //Remove met prerequisites for the next time around, if possible
                for (int i = this.UnMetPrerequisites.Count - 1; i >= 0; i--)
                {
                    AssemblyName prerequisite = this.UnMetPrerequisites[i];
                    bool met = this.CheckPrerequisiteMet(prerequisite, this.Container);
                    if (met)
                    {
                        this.UnMetPrerequisites.RemoveAt(i);
                    }
                }

                if (this.UnMetPrerequisites.Count == 0)
                {
                    return true;
                }
                
                return false;
            }

            /// <summary>
            /// Passed the container itself, so this enumerates the items currently in the list and
            /// returns true on the first name match.
            /// </summary>
            private bool CheckPrerequisiteMet(AssemblyName unmetPrerequisite, IList<IDistributionItem> items)
            {
                foreach (IDistributionItem item in items)
                {
                   bool met = CheckPrerequisiteMatch(unmetPrerequisite, item);
                    if (met == true)
                    {
                        return true;
                    } 
                }

                return false;
            }

            private bool CheckPrerequisiteMatch(AssemblyName unmetPrerequisite, IDistributionItem item)
            {
                // Only Name is compared, so version, culture and public key token are ignored.
                return item.AssemblyWrap.AssemblyName.Name == unmetPrerequisite.Name;
            }
        }

        public int Count
        {
            get
            {
                return this.distributionItems.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return this.distributionItems.IsReadOnly;
            }
        }

        protected IList<IntegrityCapableItem> Items
        {
            get
            {
                return this.items;
            }
        }

        public IDistributionItem this[int index]
        {
            get
            {
                return this.distributionItems[index];
            }
            set
            {
                IDistributionItem value2 = value;
                // Replacement requires the index to be within the current count, since both lists
                // are written by index below.
                if (index > this.Items.Count || index < 0)
                {
                    this.distributionItems[index] = value2;
                }

                if (index < this.Items.Count)
                {
                    IntegrityCapableItem nextToRemove = this.Items[index];
                    // Unlinks the replaced item while it is still at its index, because the lookup
                    // during unmarking depends on the item being present in distributionItems.
                    this.ClearDependencies(nextToRemove);
                }

                // The old item's wrapper is dropped and the new one starts with fresh unmet names
                // and an empty cache.
                IntegrityCapableItem newItem = this.CreateIntegrityCapableItem(value2);
                this.distributionItems[index] = value2;
                this.Items[index] = newItem;

                this.InitDependencies(newItem);

                this.isIntegrityDirty = true;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<IDistributionItem> GetEnumerator()
        {
            return this.distributionItems.GetEnumerator();
        }

        public void Add(IDistributionItem newDistributionItem)
        {
            // Duplicates, judged by the list's Contains, are ignored silently, and the dirty flag
            // is not set.
            if (distributionItems.Contains(newDistributionItem))
            {
                return;
            }

            IntegrityCapableItem newItem = this.CreateIntegrityCapableItem(newDistributionItem);
            this.distributionItems.Add(newDistributionItem);
            this.Items.Add(newItem);

            // The new item goes into both lists before InitDependencies, because linking and the
            // recursive resets look up wrappers by index.
            isIntegrityDirty = true;
            InitDependencies(newItem);
        }

        public void Clear()
        {
            // Only the link lists are emptied here; wrappers are discarded, so the unmet-name
            // tracking is not updated.
            foreach (IDistributionItem i in this.distributionItems)
            {
                i.Providers.Clear();
                i.Consumers.Clear();
            }
            this.items.Clear();
            this.distributionItems.Clear();
            this.isIntegrityDirty = false;
        }

        public bool Contains(IDistributionItem item)
        {
            return this.distributionItems.Contains(item);
        }

        public void CopyTo(IDistributionItem[] array, int arrayIndex)
        {
            this.distributionItems.CopyTo(array, arrayIndex);
        }

        public bool Remove(IDistributionItem removalDistributionItem)
        {
            // An item not in the list is reported with false, before any lookup by index.
            if (!this.distributionItems.Contains(removalDistributionItem))
            {
                return false;
            }
            // Dependencies are cleared before either list is changed, so the recursive unmarking
            // can still locate each consumer's wrapper.
            IntegrityCapableItem removalItem = FindIntegrityCapableItem(removalDistributionItem);
            ClearDependencies(removalItem);

            bool accumulatedResult = this.distributionItems.Remove(removalDistributionItem);
            
            foreach (IntegrityCapableItem i in this.Items)
            {
                if (object.ReferenceEquals(i.DistributionItem, removalDistributionItem))
                {
                    accumulatedResult = accumulatedResult && this.Items.Remove(i);
                    // Stopping right after removing from the list being enumerated keeps the
                    // foreach from advancing over a modified collection.
                    break;
                }
            }
            if (!accumulatedResult)
            {
                // Reached when removal succeeded in one list but not the other, which would leave
                // the lists misaligned.
                throw new Exception("DistributionItemList removal failed.");
            }

            this.isIntegrityDirty = true;
            return accumulatedResult;
        }

        public int IndexOf(IDistributionItem item)
        {
            return this.distributionItems.IndexOf(item);
        }

        public void Insert(int index, IDistributionItem newDistributionItem)
        {
            // Same duplicate rule as Add: an item already in the list leaves the list unchanged.
            if (this.distributionItems.Contains(newDistributionItem))
            {
                return;
            }

            IntegrityCapableItem newItem = this.CreateIntegrityCapableItem(newDistributionItem);
            this.distributionItems.Insert(index, newDistributionItem);
            this.Items.Insert(index, newItem);

            isIntegrityDirty = true;
            InitDependencies(newItem);
        }

        public void RemoveAt(int index)
        {
            // An out-of-range index throws here, before any list or link is changed.
            IntegrityCapableItem removalItem = Items[index];
            ClearDependencies(removalItem);

            // The wrapper and the item are removed at the same index to keep the lists aligned.
            this.Items.RemoveAt(index);
            this.distributionItems.RemoveAt(index);

            this.isIntegrityDirty = true;
        }

        public void EnsureIntegrity()
        {
            if (!this.isIntegrityDirty)
            {
                return;
            }

            // Goes backwards so that each RemoveAt shifts only indices already visited. Because
            // removal marks the removed item's name unmet in its consumers, a consumer at a lower
            // index can be removed later in the same pass.
            for (int i = this.Items.Count - 1; i >= 0; i--)
            {
                IntegrityCapableItem integrityCapableItem = this.Items[i];
                if (!integrityCapableItem.PrerequisitesMet)
                {
                    RemoveAt(i);
                }
            }

            this.isIntegrityDirty = false;
        }

        /// <summary>
        /// Virtual so a subclass can change how links are formed. Each link is stored on both
        /// sides: the consumer's Providers and the provider's Consumers.
        /// </summary>
        protected virtual void InitDependencies(IntegrityCapableItem newItem)
        {
            IDistributionItem newDistributionItem = newItem.DistributionItem;
            foreach (IntegrityCapableItem i in this.Items)
            {
                // Skips the new wrapper itself, so an item never links to itself even if it
                // reports consuming itself.
                if (!object.ReferenceEquals(i, newItem))
                {
                    IDistributionItem existingItem = i.DistributionItem;
                    if (existingItem.IsConsumerOf(newDistributionItem))
                    {
                        existingItem.Providers.Add(newDistributionItem);            
                        newDistributionItem.Consumers.Add(existingItem);
                        // Resets the cached result of the consumer and its consumers, now that a provider was linked.
                        i.TryMarkPrerequisiteMet(newDistributionItem.AssemblyWrap.AssemblyName);
                    }

                    if (newDistributionItem.IsConsumerOf(existingItem))
                    {
                        existingItem.Consumers.Add(newDistributionItem);
                        newDistributionItem.Providers.Add(existingItem);
                    }
                }

                // Runs for each wrapper, the new one included, and reading PrerequisitesMet forces
                // an evaluation. A wrapper that fails then has one entry for the new item's name
                // dropped and its cache reset, along with that of its consumers.
                if (!i.PrerequisitesMet)
                {
                    i.TryMarkPrerequisiteMet(newItem.DistributionItem.AssemblyWrap.AssemblyName);
                }
            }
        }

        /// <summary>
        /// Removes item dependencies
        /// </summary>
        private void ClearDependencies(IntegrityCapableItem removalItem)
        {
            IDistributionItem removalDistributionItem = removalItem.DistributionItem;
            // Must happen before the link lists are cleared, because the unmarking walks Consumers
            // to reach every dependent item.
            removalItem.MarkPrerequisiteUnmet(removalItem.DistributionItem.AssemblyWrap.AssemblyName);
            removalDistributionItem.Providers.Clear();
            removalDistributionItem.Consumers.Clear();
            // Also removes the item from the link lists of every other item, so no remaining item
            // still points at it.
            foreach (IDistributionItem i in this.distributionItems)
            {
                if (object.ReferenceEquals(i, removalItem))
                {
                    continue;
                }

                if (i.Consumers.Contains(removalDistributionItem))
                {
                    i.Consumers.Remove(removalDistributionItem);
                }

                if (i.Providers.Contains(removalDistributionItem))
                {
                    i.Providers.Remove(removalDistributionItem);
                }
            }
        }

        private IntegrityCapableItem FindIntegrityCapableItem(IDistributionItem item)
        {
            // Uses the list's IndexOf, so an item not in the list gives -1, and the indexer on the
            // wrapper list then throws ArgumentOutOfRangeException.
            int integrityIndex = this.distributionItems.IndexOf(item);
            return this.Items[integrityIndex];
        }

        private IntegrityCapableItem CreateIntegrityCapableItem(IDistributionItem distributionItem)
        {
            // Each wrapper holds a reference to this list, which it uses to resolve providers and
            // consumers and to test names against the current items.
            IntegrityCapableItem result = new IntegrityCapableItem(distributionItem, this);
            return result;
        }
    }
}
