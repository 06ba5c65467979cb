/*
 * Snapshots which Solution Explorer nodes are expanded and later restores that snapshot.
 * RecordSolutionExplorerState replaces the cache with the current items and their expanded flags.
 * RevertToRecordedState reapplies each saved flag, then collapses every expanded node missing from
 * the snapshot. If nothing was recorded first, revert simply collapses every expanded node.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    public class SolutionExplorerPersister
    {
        private class ItemSavedState
        {
            public ItemSavedState(UIHierarchyItem item)
            {
                this.Item = item;
                // The flag is read at construction, so it reflects the state at recording time.
                this.SavedExpandedState = item.UIHierarchyItems.Expanded;
            }

            public UIHierarchyItem Item { get; private set; }

            public bool SavedExpandedState { get; private set; }
        }

        private readonly SolutionExplorerOperator solutionExplorerOperator;
        private List<ItemSavedState> cache = new List<ItemSavedState>();

        public SolutionExplorerPersister(DTE2 dte)
        {
            this.solutionExplorerOperator = new SolutionExplorerOperator(dte);
        }

        public void RecordSolutionExplorerState()
        {
            this.cache.Clear();
            var items = this.solutionExplorerOperator.GetUIHierarchyItems();
            foreach (var item in items)
            {
                this.cache.Add(new ItemSavedState(item));
            }
        }

        public void RevertToRecordedState()
        {
            var items = this.solutionExplorerOperator.GetUIHierarchyItems();
            for (int i = this.cache.Count - 1; i >= 0; i--)
            {
                try
                {
                    // Nodes whose Collection is null are skipped. An ArgumentException from a node
                    // is ignored so that it does not stop the rest of the restore.
                    if (this.cache[i].Item.Collection != null)
                    {
                        if (this.cache[i].Item.UIHierarchyItems.Expanded != this.cache[i].SavedExpandedState)
                        {
                            this.cache[i].Item.UIHierarchyItems.Expanded = this.cache[i].SavedExpandedState;
                        }
                    }
                }
                catch (ArgumentException)
                {
                }
                // The node is removed even when restoring failed, so only nodes absent from the
                // snapshot reach the collapse loop.
                items.Remove(this.cache[i].Item);
            }

            //Collapse everything that was not recorded before the operation for easier navigation
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].UIHierarchyItems.Expanded)
                {
                    items[i].UIHierarchyItems.Expanded = false;
                }
            }
        }
    }
}
