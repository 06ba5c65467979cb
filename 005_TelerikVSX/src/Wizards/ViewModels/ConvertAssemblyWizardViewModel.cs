/*
 * Drives the assembly configuration view model from a distribution chooser that a subclass
 * supplies. When the chooser's current distribution changes to a non-null value, the items checked
 * so far are captured and MainAssemblyLoadInfo switches to the new distribution's load
 * information. Items in the new list whose assembly names match the captured ones ignoring case
 * are then re-checked, and DistributionItemsCount is announced again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.ViewModels;

namespace Telerik.VSX.Wizards.ViewModels
{
    internal abstract class ConvertAssemblyWizardViewModel : ConfigureAssemblyWizardViewModel
    {
        private DistributionChooserViewModel distributionChooserViewModel;

        protected abstract DistributionChooserViewModel CreateDistributionChooserViewModel();

        public ConvertAssemblyWizardViewModel(IAssemblyNameConverter assemblyNameConverter)
            : base(assemblyNameConverter)
	    {
            // Starts unwrapped, with "more" as the wrap-mode trigger text.
            this.WrapMode = System.Windows.TextWrapping.NoWrap;
            this.WrapModeTriggerText = "more";
	    }

        public DistributionChooserViewModel DistributionChooserViewModel
        {
            get
            {
                // Created on first read, so the change handler is attached exactly once per
                // instance.
                if (distributionChooserViewModel == null)
                {
                    distributionChooserViewModel = CreateDistributionChooserViewModel();

                    distributionChooserViewModel.PropertyChanged += OnCurrentDistributionPropertyChanged;
                }

                return distributionChooserViewModel;
            }
        }

        /// <summary>
        /// Always true here; subclasses may override it to hide the distribution configurator.
        /// </summary>
        public virtual bool DistributionConfiguratorVisible
        {
            get
            {
                return true;
            }
        }

        protected virtual void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                if (DistributionChooserViewModel.CurrentDistribution != null)
                {
                    // Checked items are captured before MainAssemblyLoadInfo changes, so the
                    // previous selection can be carried into the list for the new distribution.
                    var checkedItems = GetCheckedDistributionItems();

                    MainAssemblyLoadInfo = DistributionChooserViewModel.CurrentDistribution.GetLoadInformation();

                    SyncWithCheckedDistributionItems(checkedItems);

                    this.RaisePropertyChanged("DistributionItemsCount");
                }
            }
        }

        /// <summary>
        /// Only sets items to checked and never unchecks; captured items with no match in the new
        /// list are dropped. For example, a captured "Foo.Grid" re-checks a new item named
        /// "foo.grid".
        /// </summary>
        private void SyncWithCheckedDistributionItems(IList<CheckableItem<IDistributionItem>> checkedDistributionItems)
        {
            foreach (var checkedDistributionItem in checkedDistributionItems)
            {
                var matchingDistributionItem =
                    DistributionItems.FirstOrDefault(di => ShortAssemblyNameMatch(di, checkedDistributionItem));

                if (matchingDistributionItem != null)
                {
                    matchingDistributionItem.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when DistributionItems is null.
        /// </summary>
        private IList<CheckableItem<IDistributionItem>> GetCheckedDistributionItems()
        {
            var checkedDistributionItems = new List<CheckableItem<IDistributionItem>>();

            if (DistributionItems != null)
            {
                checkedDistributionItems = DistributionItems.Where(di => di.IsChecked).ToList();
            }

            return checkedDistributionItems;
        }

        /// <summary>
        /// Compares AssemblyName.Name of both items with invariant culture, ignoring case.
        /// </summary>
        private bool ShortAssemblyNameMatch(CheckableItem<IDistributionItem> left, CheckableItem<IDistributionItem> right)
        {
            var leftAssemblyName = left.Item.AssemblyWrap.AssemblyName.Name;
            var rightAssemblyName = right.Item.AssemblyWrap.AssemblyName.Name;

            return string.Equals(leftAssemblyName, rightAssemblyName, System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
