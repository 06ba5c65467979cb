/*
 * Pairs the older assembly configuration view model with a distribution chooser and adds its own
 * text-wrap toggle. Picking a non-null current distribution captures the checked items and then
 * sets MainAssemblyLoadInfo. In the base class, that assignment clears the list. The list is
 * rebuilt from the new distribution and the project's references when
 * SyncWithCheckedDistributionItems reads DistributionItems. Captured items are then re-checked by
 * case-insensitive assembly name. WrapMode, IsVisible and TextWrapChangeCommand are declared again
 * with their own fields and hide the base members of the same names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.ViewModels;

namespace Telerik.VSX.Wizards.ViewModels
{
    /// <summary>
    /// The alternative of ConvertAssemblyWizardViewModel that is features the TextMode.
    /// When renaming the file, change the xml namespace of the AssemblyWizardMainPage view
    /// </summary>
    internal abstract class ConvertAssemblyWizardViewModel_old : ConfigureAssemblyWizardViewModel_old
    {
        private DistributionChooserViewModel distributionChooserViewModel;

        /// <summary>
        /// Separate from the base class fields of the same names; only this class's members read
        /// and write these.
        /// </summary>
        private TextWrapping wrapMode;
        private bool isVisible;

        protected abstract DistributionChooserViewModel CreateDistributionChooserViewModel();

        public ConvertAssemblyWizardViewModel_old(IAssemblyNameConverter assemblyNameConverter)
            : base(assemblyNameConverter)
        {
            // Starts unwrapped and visible, matching the base constructor's initial state.
            this.WrapMode = TextWrapping.NoWrap;
            this.IsVisible = true;
        }

        public ICommand TextWrapChangeCommand
        {
            get
            {
                // Each read returns a new command that toggles this class's WrapMode and
                // IsVisible, not the base class's.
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
                    // IsVisible is raised as well, because it changes with the wrap mode.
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

        public DistributionChooserViewModel DistributionChooserViewModel
        {
            get
            {
                // Lazily created by the subclass factory; the handler is attached only once.
                if (distributionChooserViewModel == null)
                {
                    distributionChooserViewModel = CreateDistributionChooserViewModel();

                    distributionChooserViewModel.PropertyChanged += OnCurrentDistributionPropertyChanged;
                }

                return distributionChooserViewModel;
            }
        }

        /// <summary>
        /// Always true here; subclasses may override it.
        /// </summary>
        public virtual bool DistributionConfiguratorVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Focuses a Hyperlink parameter if there is one; Wrap switches back to NoWrap and visible,
        /// and any other mode switches to Wrap and hidden.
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
        /// Private and not virtual, so subclasses cannot change how a distribution switch is
        /// handled.
        /// </summary>
        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                if (DistributionChooserViewModel.CurrentDistribution != null)
                {
                    // Must run before MainAssemblyLoadInfo is set, because a new value clears the
                    // base list and later reads build the list for the new distribution.
                    var checkedItems = this.GetCheckedDistributionItems();

                    MainAssemblyLoadInfo = DistributionChooserViewModel.CurrentDistribution.GetLoadInformation();

                    // This read of DistributionItems rebuilds the list, and the rebuild checks
                    // project references first; the captured selection is then added on top.
                    this.SyncWithCheckedDistributionItems(checkedItems);

                    this.RaisePropertyChanged("DistributionItemsCount");
                }
            }
        }

        /// <summary>
        /// Only checks matching items and never unchecks any; captured names missing from the new
        /// distribution are ignored.
        /// </summary>
        private void SyncWithCheckedDistributionItems(IList<CheckableItem<IDistributionItem>> checkedDistributionItems)
        {
            foreach (var checkedDistributionItem in checkedDistributionItems)
            {
                var matchingDistributionItem =
                    this.DistributionItems.FirstOrDefault(di => this.ShortAssemblyNameMatch(di, checkedDistributionItem));

                if (matchingDistributionItem != null)
                {
                    matchingDistributionItem.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Empty when the list has not been built, for example before MainAssemblyLoadInfo is first
        /// set.
        /// </summary>
        private IList<CheckableItem<IDistributionItem>> GetCheckedDistributionItems()
        {
            var checkedDistributionItems = new List<CheckableItem<IDistributionItem>>();

            if (this.DistributionItems != null)
            {
                checkedDistributionItems = this.DistributionItems.Where(di => di.IsChecked).ToList();
            }

            return checkedDistributionItems;
        }

        /// <summary>
        /// True when both simple assembly names are equal under invariant culture, ignoring case.
        /// </summary>
        private bool ShortAssemblyNameMatch(CheckableItem<IDistributionItem> left, CheckableItem<IDistributionItem> right)
        {
            var leftAssemblyName = left.Item.AssemblyWrap.AssemblyName.Name;
            var rightAssemblyName = right.Item.AssemblyWrap.AssemblyName.Name;

            return String.Equals(leftAssemblyName, rightAssemblyName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
