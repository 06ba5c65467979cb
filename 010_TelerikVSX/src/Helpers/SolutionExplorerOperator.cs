/*
 * Flattens Solution Explorer's UI hierarchy into one list by depth-first, pre-order traversal. It
 * starts either from the root collection captured at construction or from one passed in.
 */
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;

namespace Telerik.VSX.Helpers
{
    public class SolutionExplorerOperator
    {
        private readonly UIHierarchyItems rootHierarchyItem;

        public SolutionExplorerOperator(DTE2 dte)
        {
            // The root collection is read once here and reused by every parameterless call.
            rootHierarchyItem = dte.ToolWindows.SolutionExplorer.UIHierarchyItems;
        }

        public IList<UIHierarchyItem> GetUIHierarchyItems()
        {
            return GetUIHierarchyItems(rootHierarchyItem);

        }

        public IList<UIHierarchyItem> GetUIHierarchyItems(UIHierarchyItems rootHierarchyItem)
        {
            var list = new List<UIHierarchyItem>();

            GetUIHierarchyItemsRecursive(rootHierarchyItem, list);

            return list;
        }

        /// <summary>
        /// Each item is added before its children, so every parent precedes its descendants.
        /// Recursion depth equals the tree depth.
        /// </summary>
        private void GetUIHierarchyItemsRecursive(UIHierarchyItems uiHierarchyItems, List<UIHierarchyItem> list)
        {
            foreach (UIHierarchyItem uiHierarchyItem in uiHierarchyItems)
            {
                list.Add(uiHierarchyItem);
                GetUIHierarchyItemsRecursive(uiHierarchyItem.UIHierarchyItems, list);
            }
        }
    }
}
