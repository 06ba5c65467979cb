/*
 * Presents the assemblies of a distribution as a checkable, searchable list for a wizard page.
 * Setting MainAssemblyLoadInfo drops the cached list. The next read of DistributionItems then asks
 * the subclass for items, wraps each with a short title and OnCheckCallback, sorts them, creates
 * the default collection view with its filter, and checks those the project already references.
 * Checking an item runs the dependency resolver over the same list and recounts the checked items
 * that have a description. Items with an empty description are hidden by the filter and left out
 * of the count, and WizardContext must be set before the list is first built.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.Wizards.ViewModels
{    
    internal abstract class ConfigureAssemblyWizardViewModel : ViewModelBase, IWizardControlModel
    {
        /// <summary>
        /// Turns each item's assembly name into the short name shown as its title when the list is
        /// built.
        /// </summary>
        private readonly IAssemblyNameConverter assemblyNameConverter;
        /// <summary>
        /// Default WPF view over distributionItems. It carries the search filter and is what Select
        /// All and Clear All walk, so both act only on the items currently shown. It is null until
        /// the list is first built.
        /// </summary>
        private System.ComponentModel.ICollectionView collectionView;
        /// <summary>
        /// Cached list; null means it must be rebuilt on the next read of DistributionItems.
        /// </summary>
        private ObservableCollection<CheckableItem<IDistributionItem>> distributionItems;

        /// <summary>
        /// Recreated with every rebuild and given the new list, so check callbacks resolve
        /// dependencies against the current items.
        /// </summary>
        private DistributionDependencyResolver distributionDependencyResolver;
        private string mainAssemblyLoadInfo;
        /// <summary>
        /// Changes only when an item's check callback fires; rebuilding the list does not reset it.
        /// </summary>
        private int distributionItemsCount;
        private TextWrapping wrapMode;
        private bool isVisible;        

        public ConfigureAssemblyWizardViewModel(IAssemblyNameConverter assemblyNameConverter)
        {
            this.assemblyNameConverter = assemblyNameConverter;
            // Starts unwrapped with IsVisible true, the same pairing TextModeChange restores when
            // it switches back to NoWrap.
            WrapMode = TextWrapping.NoWrap;
            IsVisible = true;
        }

        public virtual WizardContextUIComponentsBase WizardContext { get; set; }
        
        public string MainAssemblyLoadInfo
        {
            get
            {
                return this.mainAssemblyLoadInfo;
            }
            set
            {
                if (this.mainAssemblyLoadInfo != value)
                {
                    this.mainAssemblyLoadInfo = value;
                    // A different load info means a different set of items, so the cache is
                    // dropped; an equal value keeps the current list and its check states.
                    this.InvalidateDistributionItems();
                }
            }
        }

        public int DistributionItemsCount
        {
            get
            {
                return this.distributionItemsCount;
            }
            private set
            {
                if (this.distributionItemsCount != value)
                {
                    this.distributionItemsCount = value;
                    this.RaisePropertyChanged("DistributionItemsCount");
                }
            }
        }

        public ObservableCollection<CheckableItem<IDistributionItem>> DistributionItems
        {
            get
            {
                // Builds only when nothing is cached and load info exists; with empty load info
                // and no cache the getter returns null.
                if (this.distributionItems == null && !string.IsNullOrEmpty(this.MainAssemblyLoadInfo))
                {
                    IList<CheckableItem<IDistributionItem>> checkableItems = this.CreateDistributionItems();
                    // Items whose descriptions are longer than 750 characters are listed first.
                    DistributionItemsSorter distributionItemsSorter = new DistributionItemsSorter(checkableItems, descriptionMaxLength: 750);
                    IList<CheckableItem<IDistributionItem>> sortedCheckableItems = distributionItemsSorter.GetSortedItems();
                    // Assigned before the view and sync steps, so any read of DistributionItems
                    // from here on returns this collection instead of building another.
                    this.distributionItems = new ObservableCollection<CheckableItem<IDistributionItem>>(sortedCheckableItems);
                    this.collectionView = CollectionViewSource.GetDefaultView(this.distributionItems);
                    // Installs the filter with no search text, which still hides items whose
                    // description is null or empty.
                    this.SearchText = string.Empty;
                    // Check states come from the project, overriding the false each item was
                    // created with, so WizardContext must be set by now.
                    this.SyncWithProjectReferences(this.distributionItems);
                }

                return this.distributionItems;
            }
        }

		/// <summary>
		/// Write-only. Each assignment replaces the view's filter and needs collectionView, so it
		/// works only after DistributionItems has been built once.
		/// </summary>
		public string SearchText
        {
            set
            {
                collectionView.Filter = item =>
                {
                    CheckableItem<IDistributionItem> checkableDistributionItem = item as CheckableItem<IDistributionItem>;
                    if (checkableDistributionItem == null)
                    {
                        return false;
                    }

                    // Hidden items are rejected before the text test, which also ensures the
                    // description searched later is not null or empty.
                    if (!this.ShouldShowDistributionItem(checkableDistributionItem.Item))
                    {
                        return false;
                    }

                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return true;
                    }

                    // The text is trimmed, so "  grid " matches the same items as "grid";
                    // whitespace-only text shows every visible item.
                    string searchText = value.Trim();
                    return DistributionItemContainsSearchText(checkableDistributionItem, searchText);
                };
            }
        }

        /// <summary>
        /// Each read returns a new command instance, and both commands affect only the items that
        /// pass the current filter.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                return new DelegateCommand(o => this.ChangeAllAssembliesState(isChecked: true));
            }
        }

        public ICommand ClearAllCommand
        {
            get
            {
                return new DelegateCommand(o => this.ChangeAllAssembliesState(isChecked: false));
            }
        }
        
        public ICommand TextWrapChangeCommand
        {
            get
            {
                return new DelegateCommand(o => this.TextModeChange(o));
            }
        }

        /// <summary>
        /// Also raises IsVisible so bindings on it refresh whenever the wrap mode changes;
        /// TextModeChange keeps IsVisible true exactly while WrapMode is NoWrap.
        /// </summary>
        public TextWrapping WrapMode
        {
            get { return this.wrapMode; }

            set
            {
                if (value != this.wrapMode)
                {
                    this.wrapMode = value;
                    this.RaisePropertyChanged("WrapMode");
                    this.RaisePropertyChanged("IsVisible");
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                if (value != this.isVisible)
                {
                    this.isVisible = value;
                    this.RaisePropertyChanged("IsVisible");
                }
            }
        }

        /// <summary>
        /// Toggles between NoWrap and Wrap, focusing the hyperlink first when one is passed.
        /// WrapMode is set before IsVisible, so IsVisible is announced once with its old value and
        /// again after it changes.
        /// </summary>
        private void TextModeChange(object param)
        {
            Hyperlink hyperlink = param as Hyperlink;
            if (hyperlink != null)
            {
                hyperlink.Focus();
            }

            if (this.WrapMode == TextWrapping.Wrap)
            {
                this.WrapMode = System.Windows.TextWrapping.NoWrap;
                this.IsVisible = true;
            }
            else
            {
                this.WrapMode = System.Windows.TextWrapping.Wrap;
                this.IsVisible = false;
            }
        }

        private void InvalidateDistributionItems()
        {
            // Only the cache is cleared; the next read of DistributionItems rebuilds from
            // GetDistributionItems.
            this.distributionItems = null;
            this.RaisePropertyChanged("DistributionItems");
            this.RaisePropertyChanged("DistributionItemsCount");
        }
        
        /// <summary>
        /// Supplies the raw items for the current load info; called once per rebuild.
        /// </summary>
        protected abstract IList<IDistributionItem> GetDistributionItems();

        private void SyncWithProjectReferences(IList<CheckableItem<IDistributionItem>> checkableItems)
        {
            foreach (CheckableItem<IDistributionItem> checkableItem in checkableItems)
            {
                // Matches on the full assembly name, not the short display title. An item is
                // checked exactly when the project has a reference with that name, so checks
                // without a reference are cleared.
                string assemblyName = checkableItem.Item.AssemblyWrap.AssemblyName.Name;
                bool isChecked = this.WizardContext.Project.GetAssemblyReference(assemblyName) != null;
                checkableItem.IsChecked = isChecked;
            }
        }

        private void OnCheckCallback(CheckableItem<IDistributionItem> checkableItem)
        {
            // Resolution runs first so that any items it checks or unchecks are included in the
            // recount.
            this.distributionDependencyResolver.Resolve(checkableItem);
            // Counts checked items that have a description, ignoring the search text: with five
            // checked items of which one has no description, the count is 4.
            this.DistributionItemsCount = this.DistributionItems.Count(di => di.IsChecked && this.ShouldShowDistributionItem(di.Item));
        }
        
        private void ChangeAllAssembliesState(bool isChecked)
        {
            if (this.collectionView != null)
            {
                // Iterating the view yields only items that pass the filter, so hidden and
                // non-matching items keep their state.
                foreach (var item in this.collectionView)
                {
                    CheckableItem<IDistributionItem> checkableItem = item as CheckableItem<IDistributionItem>;
                    if (checkableItem != null)
                    {
                        checkableItem.IsChecked = isChecked;
                    }
                }
            }
        }
        
        private bool DistributionItemContainsSearchText(CheckableItem<IDistributionItem> checkableDistributionItem, string searchText)
        {
            // Case-insensitive substring match on the title first, then on the description; for
            // example "chart" matches a title "Charting".
            bool containsTitle = checkableDistributionItem.Title.IndexOf(searchText, StringComparison.InvariantCultureIgnoreCase) >= 0;
            if (containsTitle)
            {
                return true;
            }
            string description = checkableDistributionItem.Item.Description;
            
            bool containsDescription = description.IndexOf(searchText, StringComparison.InvariantCultureIgnoreCase) >= 0;
            if (containsDescription)
            {
                return true;
            }

            return false;
        }

        private bool ShouldShowDistributionItem(IDistributionItem distributionItem)
        {
            return !string.IsNullOrEmpty(distributionItem.Description);
        }

        private IList<CheckableItem<IDistributionItem>> CreateDistributionItems()
        {
            List<CheckableItem<IDistributionItem>> checkableDistributionItems = new List<CheckableItem<IDistributionItem>>();
            // The resolver is handed the list before it is filled, and the items are added to that
            // same instance below.
            this.distributionDependencyResolver = new DistributionDependencyResolver(checkableDistributionItems);
            IList<IDistributionItem> distributionItems = this.GetDistributionItems();
            foreach (var distributionItem in distributionItems)
            {
                string shortName = this.assemblyNameConverter.GetShortAssemblyName(distributionItem.AssemblyWrap.AssemblyName.Name);

                // Every item starts unchecked with OnCheckCallback attached; actual states are set
                // later by SyncWithProjectReferences.
                checkableDistributionItems.Add(
                    new CheckableItem<IDistributionItem>(
                        distributionItem,
                        shortName,
                        this.OnCheckCallback,
                        isChecked: false));
            }

            return checkableDistributionItems;
        }
    }
}
