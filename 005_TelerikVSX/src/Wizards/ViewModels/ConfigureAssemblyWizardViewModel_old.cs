/*
 * Builds a sorted, checkable and searchable list of distribution assemblies for a wizard page. The
 * list is built lazily: setting MainAssemblyLoadInfo to a new value drops the list and raises
 * change notifications, and the next read of DistributionItems rebuilds it from the subclass's
 * GetDistributionItems. The rebuild puts the list in a default collection view, installs a filter
 * and checks the items the project already references. Each item's check callback resolves
 * dependencies and recounts the checked items that are shown. A separate command switches text
 * wrapping and the IsVisible flag together.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    /// <summary>
    /// The alternative of ConfigureAssemblyWizardViewModel that is features the TextMode.
    /// When renaming the file, change the xml namespace of the AssemblyWizardMainPage view
    /// </summary>
    internal abstract class ConfigureAssemblyWizardViewModel_old : ViewModelBase, IWizardControlModel
    {
        /// <summary>
        /// Turns each item's full assembly name into the short title shown in the list and matched
        /// by search.
        /// </summary>
        private readonly IAssemblyNameConverter assemblyNameConverter;
        /// <summary>
        /// Default view over distributionItems, replaced on each rebuild; SearchText dereferences
        /// it, so SearchText may only be set after DistributionItems has been built.
        /// </summary>
        private ICollectionView collectionView;
        /// <summary>
        /// Null means not built or invalidated; the DistributionItems getter rebuilds it on the
        /// next read.
        /// </summary>
        private ObservableCollection<CheckableItem<IDistributionItem>> distributionItems;
        /// <summary>
        /// Created in CreateDistributionItems over the list the items are added to, so each rebuild
        /// gets a new resolver.
        /// </summary>
        private DistributionDependencyResolver distributionDependencyResolver;
        private string mainAssemblyLoadInfo;
        /// <summary>
        /// Number of checked items that have a description; only OnCheckCallback recomputes it.
        /// </summary>
        private int distributionItemsCount;

        /// <summary>
        /// WrapMode and IsVisible are always switched together by TextModeChange, Wrap pairing with
        /// hidden and NoWrap with visible.
        /// </summary>
        private TextWrapping wrapMode;
        private bool isVisible;

        /// <summary>
        /// Supplies the raw items, and is called again on every rebuild of the list.
        /// </summary>
        protected abstract System.Collections.Generic.IList<IDistributionItem> GetDistributionItems();

        public ConfigureAssemblyWizardViewModel_old(IAssemblyNameConverter assemblyNameConverter)
        {
            this.assemblyNameConverter = assemblyNameConverter;

            // Starts unwrapped with IsVisible true, the state TextModeChange returns to on its
            // second call.
            this.WrapMode = TextWrapping.NoWrap;
            this.IsVisible = true;
        }

        /// <summary>
        /// Must be set before DistributionItems is first built, because SyncWithProjectReferences
        /// reads WizardContext.Project.
        /// </summary>
        public virtual Telerik.VSX.WizardFramework.WizardContextUIComponentsBase WizardContext { get; set; }

        public string MainAssemblyLoadInfo
        {
            get
            {
                return mainAssemblyLoadInfo;
            }
            set
            {
                // Assigning the same string keeps the current list and its check states; only a
                // different value forces a rebuild.
                if (mainAssemblyLoadInfo != value)
                {
                    mainAssemblyLoadInfo = value;
                    InvalidateDistributionItems();
                }
            }
        }

        public int DistributionItemsCount
        {
            get
            {
                return distributionItemsCount;
            }
            private set
            {
                if (distributionItemsCount != value)
                {
                    distributionItemsCount = value;
                    this.RaisePropertyChanged("DistributionItemsCount");
                }
            }
        }

        public ObservableCollection<CheckableItem<IDistributionItem>> DistributionItems
        {
            get
            {
                // Returns null while MainAssemblyLoadInfo is null or empty, so bindings see no
                // list until load information is set.
                if (distributionItems == null && !string.IsNullOrEmpty(MainAssemblyLoadInfo))
                {
                    var distributionItemsSorter = new DistributionItemsSorter(CreateDistributionItems(), 750);
                    var sortedCheckableDistributionItems = distributionItemsSorter.GetSortedItems();

                    distributionItems = new ObservableCollection<CheckableItem<IDistributionItem>>(sortedCheckableDistributionItems);

                    // The default view is the object the search filter and the select-all and
                    // clear-all commands act on.
                    collectionView = CollectionViewSource.GetDefaultView(distributionItems);

                    // Assigning an empty string installs the filter, which then hides only the
                    // items that have no description.
                    this.SearchText = string.Empty;

                    // Check states come from the project's current references, so a rebuild
                    // discards any checks the user made earlier.
                    SyncWithProjectReferences(distributionItems);
                }

                return distributionItems;
            }
        }

        /// <summary>
        /// Write-only: each assignment replaces the view's filter with one that captures the new
        /// text. For example, "  grid " is trimmed to "grid" and matches an item titled "GridView",
        /// ignoring case.
        /// </summary>
        public string SearchText
        {
            set
            {
                collectionView.Filter = item =>
                {
                    var distributionCheckableItem = item as CheckableItem<IDistributionItem>;
                    if (distributionCheckableItem == null)
                    {
                        return false;
                    }

                    if (!ShouldShowDistributionItem(distributionCheckableItem.Item))
                    {
                        return false;
                    }

                    // Blank or whitespace-only text shows every item that has a description.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return true;
                    }

                    string searchText = value.Trim();

                    return this.DistributionItemContainsSearchText(distributionCheckableItem, searchText);
                };
            }
        }

        public ICommand SelectAllCommand
        {
            get
            {
                // Each read of the property returns a new command instance.
                return new DelegateCommand(o =>
                {
                    ChangeAllAssembliesState(true);
                });
            }
        }

        public ICommand ClearAllCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    ChangeAllAssembliesState(false);
                });
            }
        }

        public ICommand TextWrapChangeCommand
        {
            get
            {
                // The command parameter is passed on unchanged, so a Hyperlink sent from the view
                // gets the focus before the mode flips.
                return new DelegateCommand(o =>
                {
                    this.TextModeChange(o);
                });
            }
        }

        public TextWrapping WrapMode
        {
            get
            {
                return this.wrapMode;
            }
            set
            {
                if (value != this.wrapMode)
                {
                    this.wrapMode = value;
                    this.RaisePropertyChanged("WrapMode");
                    // IsVisible is raised here as well, because it depends on the wrap mode.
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
        /// Any mode other than Wrap, including the initial NoWrap, switches to Wrap and hides; Wrap
        /// switches back to NoWrap and shows.
        /// </summary>
        private void TextModeChange(object param)
        {
            var link = param as System.Windows.Documents.Hyperlink;
            if (link != null)
            {
                link.Focus();
            }

            if (WrapMode != TextWrapping.Wrap)
            {
                this.WrapMode = TextWrapping.Wrap;
                this.IsVisible = false;
                return;
            }

            this.WrapMode = TextWrapping.NoWrap;
            this.IsVisible = true;
        }

        /// <summary>
        /// Clearing the field and raising DistributionItems makes bound views read the getter
        /// again, which rebuilds the list.
        /// </summary>
        private void InvalidateDistributionItems()
        {
            distributionItems = null;
            RaisePropertyChanged("DistributionItems");
            RaisePropertyChanged("DistributionItemsCount");
        }

        /// <summary>
        /// Each item is checked only if the project has a reference with the same simple assembly
        /// name, and unchecked otherwise, overwriting whatever state it had.
        /// </summary>
        private void SyncWithProjectReferences(System.Collections.Generic.IList<CheckableItem<IDistributionItem>> checkableItems)
        {
            foreach (var item in checkableItems)
            {
                var assemblyName = item.Item.AssemblyWrap.AssemblyName.Name;
                var isChecked = WizardContext.Project.GetAssemblyReference(assemblyName) != null;
                item.IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Called with the item whose check state changed: dependencies are resolved first, then
        /// only checked items that have a description are counted.
        /// </summary>
        private void OnCheckCallback(CheckableItem<IDistributionItem> checkableItem)
        {
            this.distributionDependencyResolver.Resolve(checkableItem);
            this.DistributionItemsCount = this.DistributionItems.Count(di => di.IsChecked && this.ShouldShowDistributionItem(di.Item));
        }

        /// <summary>
        /// Iterates the view rather than the list, so only items passing the current filter change;
        /// nothing happens before the list has been built.
        /// </summary>
        private void ChangeAllAssembliesState(bool isChecked)
        {
            if (collectionView != null)
            {
                foreach (var item in collectionView)
                {
                    var checkableItem = item as CheckableItem<IDistributionItem>;
                    if (checkableItem != null)
                    {
                        checkableItem.IsChecked = isChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Matches if the text occurs in the title or the description, using invariant culture and
        /// ignoring case.
        /// </summary>
        private bool DistributionItemContainsSearchText(CheckableItem<IDistributionItem> checkableDistributionItem, string searchText)
        {
            if (checkableDistributionItem.Title.IndexOf(searchText, System.StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }
            if (checkableDistributionItem.Item.Description.IndexOf(searchText, System.StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Items without a description are hidden by the filter and left out of
        /// DistributionItemsCount.
        /// </summary>
        private bool ShouldShowDistributionItem(IDistributionItem distributionItem)
        {
            return !string.IsNullOrEmpty(distributionItem.Description);
        }

        /// <summary>
        /// The resolver is created over the empty list before it is filled, so it works on the same
        /// list instance. Every item starts unchecked, with its short assembly name as the title.
        /// </summary>
        private System.Collections.Generic.IList<CheckableItem<IDistributionItem>> CreateDistributionItems()
        {
            var checkableItems = new System.Collections.Generic.List<CheckableItem<IDistributionItem>>();
            this.distributionDependencyResolver = new DistributionDependencyResolver(checkableItems);

            foreach (var item in GetDistributionItems())
            {
                string itemTitle = this.assemblyNameConverter.GetShortAssemblyName(item.AssemblyWrap.AssemblyName.Name);
                checkableItems.Add(new CheckableItem<IDistributionItem>(item, itemTitle, OnCheckCallback, false));
            }

            return checkableItems;
        }
    }
}
