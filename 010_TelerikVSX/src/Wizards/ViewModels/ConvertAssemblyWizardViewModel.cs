/*
 * Adds a distribution chooser to the assembly list of its base class and keeps the user's checks
 * across a distribution switch. When the chooser reports a non-null CurrentDistribution, the
 * checked items are captured first. MainAssemblyLoadInfo is then set from the new distribution so
 * the base list is rebuilt, and items in the new list with a matching assembly name are checked
 * again. WrapMode, IsVisible and TextWrapChangeCommand are declared again here with their own
 * backing fields, hiding the base members of the same names.
 */
using System;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.ViewModels;

namespace Telerik.VSX.Wizards.ViewModels
{
    abstract class ConvertAssemblyWizardViewModel : ConfigureAssemblyWizardViewModel
    {
        /// <summary>
        /// Created on first read of DistributionChooserViewModel; its PropertyChanged drives the
        /// list rebuild.
        /// </summary>
        private DistributionChooserViewModel distributionChooserViewModel;
        private TextWrapping wrapMode;
        private bool isVisible;

        public ConvertAssemblyWizardViewModel(IAssemblyNameConverter assemblyNameConverter) : base(assemblyNameConverter)
        {
            this.WrapMode = TextWrapping.NoWrap;
            this.IsVisible = true;
        }

        public ICommand TextWrapChangeCommand
        {
            get
            {
                return new DelegateCommand(o => this.TextModeChange(o));
            }
        }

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

        public DistributionChooserViewModel DistributionChooserViewModel
        {
            get
            {
                // Subscribing inside the null check attaches the handler once, when the chooser is
                // created.
                if (this.distributionChooserViewModel == null)
                {
                    this.distributionChooserViewModel = this.CreateDistributionChooserViewModel();
                    this.distributionChooserViewModel.PropertyChanged += this.OnCurrentDistributionPropertyChanged;
                }

                return this.distributionChooserViewModel;
            }
        }

        /// <summary>
        /// Returns true unless a subclass overrides it.
        /// </summary>
        public virtual bool DistributionConfiguratorVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Same toggle as the base version, but it acts on this class's WrapMode and IsVisible.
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

        protected abstract DistributionChooserViewModel CreateDistributionChooserViewModel();

        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                if (this.DistributionChooserViewModel.CurrentDistribution != null)
                {
                    // Captured before MainAssemblyLoadInfo changes, because a new value discards
                    // the current list and its check states.
                    IList<CheckableItem<IDistributionItem>> checkedDistributionItems = this.GetCheckedDistributionItems();
                    this.MainAssemblyLoadInfo = this.DistributionChooserViewModel.CurrentDistribution.GetLoadInformation();
                    // Checks carried over from the old list are added on top of the
                    // project-reference checks made during the rebuild, and nothing is unchecked
                    // here. For example, if Foo.Grid was checked under the old distribution, the
                    // item named Foo.Grid, in any letter case, in the new list is checked.
                    this.SyncWithCheckedDistributionItems(checkedDistributionItems);
                    // DistributionItemsCount is not recomputed here; this only tells bindings to
                    // reread it.
                    this.RaisePropertyChanged("DistributionItemsCount");
                }
            }
        }

        private void SyncWithCheckedDistributionItems(IList<CheckableItem<IDistributionItem>> checkedDistributionItems)
        {
            foreach (CheckableItem<IDistributionItem> checkedDistributionItem in checkedDistributionItems)
            {
                // Reading DistributionItems rebuilds the list if the load info change invalidated
                // it, and only the first matching item is checked.
                CheckableItem<IDistributionItem> item = this.DistributionItems.FirstOrDefault(di => this.ShortAssemblyNameMatch(di, checkedDistributionItem));
                if (item != null)
                {
                    item.IsChecked = true;
                }
            }
        }

        private IList<CheckableItem<IDistributionItem>> GetCheckedDistributionItems()
        {
            IList<CheckableItem<IDistributionItem>> checkedDistributionItems = new List<CheckableItem<IDistributionItem>>();
            // Reading DistributionItems may build the list. It is null when no load info has been
            // set, which gives an empty result.
            if (this.DistributionItems != null)
            {
                checkedDistributionItems = this.DistributionItems.Where(di => di.IsChecked).ToList();
            }

            return checkedDistributionItems;
        }

        private bool ShortAssemblyNameMatch(CheckableItem<IDistributionItem> left, CheckableItem<IDistributionItem> right)
        {
            // Compares AssemblyName.Name of both items ignoring case, not the short titles.
            string leftName = left.Item.AssemblyWrap.AssemblyName.Name;
            string rightName = right.Item.AssemblyWrap.AssemblyName.Name;
            return string.Equals(leftName, rightName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
