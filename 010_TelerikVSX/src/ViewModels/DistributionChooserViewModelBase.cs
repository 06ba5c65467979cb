/*
 * Backs a wizard page where the user picks a distribution. It lazily builds a model, loads all
 * distributions from it, lets the subclass narrow them, sorts them, and exposes them as a bindable
 * collection along with the current selection. Each list is cached on first read until
 * InvalidateDistributions clears them together and raises change notifications, so bound views
 * read them again. Reading CurrentDistribution with nothing selected picks one automatically: an
 * equal match for the previous selection if one still exists, otherwise the first item in sorted
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.VSX.Controls;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Models;
using Telerik.VSX.WizardEngine;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.ViewModels
{
    internal abstract class DistributionChooserViewModelBase<T>
        : ViewModelBase
        where T : class, IDistributionToken
    {
        private DistributionModel model;
        private DistributionSorter<T> distributionSorter;

        private ObservableCollection<object> items;
        private IList<T> distributions;
        private IList<DistributionToken> allDistributions;
        private T currentDistribution;
        private T previousSelectedDistribution;

        /// <summary>
        /// The target framework is read once here from the wizard context and never changes
        /// afterwards.
        /// </summary>
        public DistributionChooserViewModelBase(WizardContext context)
        {
            this.WizardContext = context;
            this.TargetFramework = context.GetTargetFramework();
        }

        public ObservableCollection<object> Items
        {
            get
            {
                if (this.items == null)
                {
                    // Copies Distributions on first read, so later list changes appear only after
                    // InvalidateDistributions resets this cache. The updatable subclass inserts a
                    // download command at the front of this collection.
                    this.items = new ObservableCollection<object>(this.Distributions);
                }
                return this.items;
            }
        }

        public T CurrentDistribution
        {
            get
            {
                // The getter assigns through the property setter, so a change notification is
                // raised during the read.
                if (this.currentDistribution == null && this.Distributions != null && this.Distributions.Any())
                {
                    // Restoring the old choice needs a match on version, configuration and kind.
                    // It is skipped when ShouldSelectLatestDistribution returns true, in which
                    // case the first sorted item wins.
                    if (this.previousSelectedDistribution != null && this.Distributions.Where(x => this.CheckEqualsPreviousSelectedDistribution(x)).Any() && !ShouldSelectLatestDistribution())
                    {
                        this.CurrentDistribution = this.Distributions.Where(x => this.CheckEqualsPreviousSelectedDistribution(x)).First();
                    }
                    else
                    {
                        this.CurrentDistribution = this.Distributions[0];
                    }
                }

                return this.currentDistribution;
            }
            set
            {
                this.currentDistribution = value;
                base.RaisePropertyChanged("CurrentDistribution");
            }
        }

        public string CurrentDistributionKind
        {
            get
            {
                if (this.CurrentDistribution == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.CurrentDistribution.Kind.ToString();
                }
            }
        }

        public string CurrentDistributionVersion
        {
            get
            {
                // A token's Version may be null, so both null cases give an empty string.
                if (this.CurrentDistribution == null || this.CurrentDistribution.Version == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.CurrentDistribution.Version.ToString();
                }
            }
        }

        protected WizardContext WizardContext { get; private set; }
        protected Version TargetFramework { get; private set; }
        protected IList<DistributionToken> AllDistributions
        {
            get
            {
                if (this.allDistributions == null)
                {
                    this.allDistributions = this.Model.GetDistributions();
                }
                return this.allDistributions;
            }
        }

        protected abstract IList<T> GetDistributions();

        private DistributionModel Model
        {
            get
            {
                if (this.model == null)
                {
                    this.model = CreateModel();
                }
                return this.model;
            }
        }

        private IList<T> Distributions
        {
            get
            {
                if (this.distributions == null)
                {
                    // The subclass result is sorted once and cached; GetDistributions is not
                    // called again until invalidation.
                    var distributions = this.GetDistributions();
                    var sortedDistributions = this.DistributionSorter.GetSortedDistributions(distributions);
                    this.distributions = sortedDistributions;
                }
                return this.distributions;
            }
        }

        private DistributionSorter<T> DistributionSorter
        {
            get
            {
                if (this.distributionSorter == null)
                {
                    this.distributionSorter = CreateDistributionSorter();
                }

                return this.distributionSorter;
            }
        }

        protected abstract DistributionModel CreateModel();

        protected virtual DistributionSorter<T> CreateDistributionSorter()
        {
            return new DistributionSorter<T>();
        }

        /// <summary>
        /// Override to return true when the first sorted distribution should win over restoring the
        /// previous choice.
        /// </summary>
        protected virtual bool ShouldSelectLatestDistribution()
        {
            return false;
        }

        protected virtual void InvalidateDistributions()
        {
            // The old choice is kept only when one existed, so two invalidations with no read in
            // between do not lose it.
            if (this.currentDistribution != null)
            {
                this.previousSelectedDistribution = this.currentDistribution;
            }
            this.currentDistribution = null;
            this.distributions = null;
            this.allDistributions = null;
            this.items = null;

            // Notifications fire after every cache is cleared, so handlers that read back get
            // freshly loaded data.
            this.RaisePropertyChanged("CurrentDistribution");
            this.RaisePropertyChanged("Distributions");
            this.RaisePropertyChanged("Items");
        }

        private bool CheckEqualsPreviousSelectedDistribution(T distribution)
        {
            // Comparing version, configuration and kind lets a token from a reloaded list match
            // the earlier selection even when it is a different object.
            bool areEqual = distribution.Version == this.previousSelectedDistribution.Version &&
                distribution.Configuration == this.previousSelectedDistribution.Configuration &&
                distribution.Kind == this.previousSelectedDistribution.Kind;

            return areEqual;
        }
    }
}
