/*
 * Walks a tree of wizard items to find the next visible page and keeps a stack of the pages shown,
 * so that Back can pop. An item is either a page definition or a nested container. A visible
 * container is searched from its first item, and when a container runs out, the search climbs to
 * its parent and resumes after it. Visibility conditions are checked against the data passed in,
 * so the path follows the data gathered so far. The first page is resolved from the initial data
 * on first access to CurrentPage.
 */
using System;
using System.Collections.Generic;

namespace Telerik.WizardFramework.Navigation
{
    /// <summary>
    /// A default implementation of navigation iteration logic. Supports pages with visibility conditions set.
    /// </summary>
    public class Navigator : INavigator
    {
        public delegate IPropertyDataDictionary GetInitialDataDelegate();

        /// <summary>
        /// The last entry is the current page; after moving past the last page the stack ends with
        /// null.
        /// </summary>
        private IList<IWizardPageDef> displayedPages = new List<IWizardPageDef>();
        private IWizardItemContainer pages;
        private GetInitialDataDelegate getInitialData;

        public Navigator(IWizardItemContainer pages)
            : this(pages, () => new PropertyDataDictionary())
        {
        }

        public Navigator(IWizardItemContainer pages, GetInitialDataDelegate initialDataGetter)
        {
            this.pages = pages;
            this.getInitialData = initialDataGetter;
        }

        public IWizardPageDef CurrentPage
        {
            get
            {
                // When no page is visible, null is added here, so Count becomes one and null is
                // returned as the current page; emptying the stack through MoveBack makes the next
                // access resolve the first page again.
                if (displayedPages.Count == 0)
                {
                    displayedPages.Add(this.GetNextVisiblePageDefRecursive(this.getInitialData(), this.pages, 0));
                }

                if (displayedPages.Count == 0)
                    throw new ArgumentException("No Pages!");

                return displayedPages[displayedPages.Count - 1];
            }
        }

        public bool IsOnFirstPage
        {
            // Also true before CurrentPage has ever been read, when the stack is still empty.
            get { return displayedPages.Count <= 1; }
        }

        public bool CheckIfLastPage(IPropertyDataDictionary collectedData)
        {
            if (CurrentPage == null)
                return true;

            // The search starts right after the current page inside its own container, because
            // pages may sit in nested groups.
            var container = CurrentPage.Container;

            var nextVisiblePage = GetNextVisiblePageDefRecursive(
                collectedData,
                container,
                container.IndexOf(CurrentPage) + 1);

            return nextVisiblePage == null;
        }

        public void MoveNext(IPropertyDataDictionary collectedData)
        {
            // Requires a non-null current page, since its Container is read; the appended entry is
            // null when nothing visible follows.
            var container = CurrentPage.Container;

            displayedPages.Add(GetNextVisiblePageDefRecursive(
                collectedData,
                container,
                container.IndexOf(CurrentPage) + 1));
        }

        public void MoveBack()
        {
            if (displayedPages.Count == 0)
                return;

            displayedPages.RemoveAt(displayedPages.Count - 1);
        }

        private IWizardPageDef GetNextVisiblePageDefRecursive(IPropertyDataDictionary collectedData, IWizardItemContainer container, int searchStartIndex)
        {
            IWizardPageDef nextPage = null;
            int pageIndex = searchStartIndex;

            while (container != null && nextPage == null)
            {
                // Past the end of a container, the search climbs to the parent and continues after
                // the exhausted container. Example: root [P1, G[P2, P3], P4] searching from P3
                // starts at index 2 in G; since 2 >= 2 it climbs to root, where G has index 1,
                // resumes at index 2 and finds P4.
                if (pageIndex >= container.Count)
                {
                    var currentContainer = container.Container;

                    if (currentContainer == null)
                        return null;

                    pageIndex = currentContainer.IndexOf(container) + 1;
                    container = currentContainer;
                    continue;
                }

                var currentItem = container[pageIndex];

                // A hidden group is skipped whole. The recursive call climbs out of the group on
                // its own, so a visible group with no visible page yields the next visible item
                // after it.
                if (currentItem is IWizardPageDef && CheckPageVisible(currentItem, collectedData))
                    nextPage = (IWizardPageDef)currentItem;
                else if (currentItem is IWizardItemContainer && CheckPageVisible(currentItem, collectedData))
                    nextPage = GetNextVisiblePageDefRecursive(collectedData, (IWizardItemContainer)currentItem, 0);

                ++pageIndex;
            }

            return nextPage;
        }

        private bool CheckPageVisible(IWizardItemDef page, IPropertyDataDictionary collectedData)
        {
            return page.VisibilityCondition == null
                || page.VisibilityCondition.Check(collectedData) == true;
        }
    }
}
