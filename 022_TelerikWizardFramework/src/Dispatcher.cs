/*
 * Tracks a wizard's progress through a tree of page definitions. It keeps the data each page
 * returned and decides whether the user may go next, back or finish. A lazily created Navigator
 * picks the next visible page from merged data, and a PageActionCollector gathers the actions of
 * the pages already passed. MoveNext stores the current page's data and actions, advances, and
 * initializes the new page with the merged data. MoveBack steps back and drops the data and
 * actions of the page returned to. Subclasses supply the page container through
 * CreatePageContainer, which the constructor calls before any subclass constructor body runs.
 */
using System.Collections.Generic;
using Telerik.WizardFramework.Navigation;

namespace Telerik.WizardFramework
{
    public abstract class Dispatcher : IDispatcher
    {
        private IWizardItemContainer pages;
        private IPropertyDataDictionary predefinedData;
        private INavigator navigator;
        private PageActionCollector pageActionCollector;

        public Dispatcher()
            : this(new List<IWizardItemDef>())
        {
        }

        protected abstract IWizardItemContainer CreatePageContainer();

        /// <summary>
        /// Holds one entry per page that MoveNext has left, keyed by page definition;
        /// Dictionary.Add throws if the same page is added twice without a MoveBack in between.
        /// </summary>
        private IDictionary<IWizardPageDef, IPropertyDataDictionary> gatheredData
            = new Dictionary<IWizardPageDef, IPropertyDataDictionary>();

        /// <summary>
        /// Snapshot of predefined, earlier and current-page data taken at the last MoveNext; only
        /// MoveNext replaces it, and it is the middle layer of every temporary merge.
        /// </summary>
        private IPropertyDataDictionary mergedGatheredData = new PropertyDataDictionary();

        public Dispatcher(IList<IWizardItemDef> pages)
        {
            // The abstract factory runs inside the base constructor, so an override must not rely
            // on fields that a derived constructor body sets.
            this.pages = CreatePageContainer();

            PreparePageSet(pages);
        }

        public virtual IPropertyDataDictionary PredefinedData
        {
            get { return predefinedData; }
            set
            {
                predefinedData = value;
            }
        }

        public bool IsOnFirstPage
        {
            get { return Navigator.IsOnFirstPage; }
        }

        public IWizardPageDef CurrentPage
        {
            get { return Navigator.CurrentPage; }
        }

        public virtual IList<IActionDef> PageActions
        {
            get { return PageActionCollector.CollectedActions; }
        }

        public IDictionary<IWizardPageDef, IPropertyDataDictionary> GatheredData
        {
            get { return gatheredData; }
        }

        public IWizardItemContainer Pages
        {
            get { return pages; }
        }

        protected virtual INavigator Navigator
        {
            get
            {
                // The lambda reads PredefinedData on each call rather than capturing its value, so
                // a later assignment or an overriding property is seen when the first page is
                // resolved.
                if (navigator == null)
                    navigator = new Navigator(pages, () => this.PredefinedData);

                return navigator;
            }
        }

        protected virtual PageActionCollector PageActionCollector
        {
            get
            {
                if (pageActionCollector == null)
                    pageActionCollector = new PageActionCollector();

                return pageActionCollector;
            }
        }

        /// <summary>
        /// Later sources overwrite earlier ones on equal keys: predefined data first, then each
        /// page's data in dictionary enumeration order, so with predefined {A=1} and a page giving
        /// {A=2} the result holds A=2.
        /// </summary>
        public static IPropertyDataDictionary MergeAllGatheredData(
            IPropertyDataDictionary predefinedData,
            IDictionary<IWizardPageDef, IPropertyDataDictionary> gatheredData)
        {
            IPropertyDataDictionary merged = new PropertyDataDictionary();

            MergePropertyData(merged, predefinedData);

            foreach (var item in gatheredData)
            {
                MergePropertyData(merged, item.Value);
            }

            return merged;
        }

        /// <summary>
        /// Copies every entry into target, replacing entries with the same key; a null source
        /// leaves target unchanged.
        /// </summary>
        public static void MergePropertyData(IPropertyDataDictionary target, IPropertyDataDictionary source)
        {
            if (source == null)
                return;
            foreach (var item in source)
            {
                target[item.Key] = source[item.Key];
            }
        }

        /// <summary>
        /// The current page's unsaved values are merged in because visibility conditions of later
        /// pages may depend on them.
        /// </summary>
        public bool CheckIfLastPage(IPropertyDataDictionary currentPageData)
        {
            var temporaryGatheredData = GetTemporaryGatheredData(currentPageData);

            return Navigator.CheckIfLastPage(temporaryGatheredData);
        }

        public IPropertyDataDictionary GetAllGatheredData()
        {
            return MergeAllGatheredData(PredefinedData, GatheredData);
        }

        /// <summary>
        /// False when there is no current page, when its data is invalid, or when no visible page
        /// follows it.
        /// </summary>
        public virtual bool CanMoveNext(IPropertyDataDictionary currentPageData)
        {
            var temporaryGatheredData = GetTemporaryGatheredData(currentPageData);

            if (CurrentPage == null)
                return false;

            if (!CurrentPage.IsDataValid)
                return false;

            if (Navigator.CheckIfLastPage(temporaryGatheredData))
                return false;

            return true;
        }

        /// <summary>
        /// With no current page this returns true; otherwise the page must be valid and no visible
        /// page may follow it.
        /// </summary>
        public bool CanFinish(IPropertyDataDictionary currentPageData)
        {
            if (CurrentPage == null)
                return true;

            var temporaryGatheredData = GetTemporaryGatheredData(currentPageData);

            return CurrentPage.IsDataValid && Navigator.CheckIfLastPage(temporaryGatheredData);
        }

        public virtual bool CanMoveBack()
        {
            return !Navigator.IsOnFirstPage;
        }

        public virtual void MoveNext(IPropertyDataDictionary currentPageData)
        {
            // Either condition lets the move proceed, so finishing on the last page also comes
            // here: Navigator appends null, CurrentPage becomes null and the Init below is
            // skipped.
            if (!CanMoveNext(currentPageData) && !CanFinish(currentPageData))
                return;

            // The snapshot is taken before advancing so that the next page's visibility check and
            // its Init both see this page's data.
            mergedGatheredData = GetTemporaryGatheredData(currentPageData);

            GatheredData.Add(Navigator.CurrentPage, currentPageData);

            PageActionCollector.Collect(Navigator.CurrentPage, CurrentPage.Actions);

            Navigator.MoveNext(mergedGatheredData);            

            if (CurrentPage != null)
                CurrentPage.Init(mergedGatheredData);
        }

        public virtual void MoveBack()
        {
            if (!CanMoveBack())
                return;

            // After stepping back, Navigator.CurrentPage is the page being returned to, whose data
            // and actions were stored when the user left it; removing them lets a later MoveNext
            // add them again.
            Navigator.MoveBack();

            // There's no need for try-catch surrounding the call to Remove()
            // because the generic dictionary will silently pass
            // if the key does not exist.
            GatheredData.Remove(Navigator.CurrentPage);
            // The entry exists because MoveNext collected it when leaving this page;
            // PageActionCollector.Remove throws for an unknown page.
            PageActionCollector.Remove(Navigator.CurrentPage);
        }

        protected void PreparePageSet(IList<IWizardItemDef> pages)
        {
            foreach (var pageDef in pages)
                this.pages.Add(pageDef);
        }

        private IPropertyDataDictionary GetTemporaryGatheredData(IPropertyDataDictionary currentPageData)
        {
            PropertyDataDictionary temporaryGatheredData = new PropertyDataDictionary();

            // It's important to add the predefined data first, the data that has already been gathered next
            // and the data of the current page last. That way, the data gathered on the current page will
            // always have priority if there are any name conflicts.
            MergePropertyData(temporaryGatheredData, PredefinedData);
            MergePropertyData(temporaryGatheredData, mergedGatheredData);
            MergePropertyData(temporaryGatheredData, currentPageData);

            return temporaryGatheredData;
        }
    }
}
