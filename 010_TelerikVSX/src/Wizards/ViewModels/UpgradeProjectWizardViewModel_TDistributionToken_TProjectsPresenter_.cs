/*
 * Drives the project-upgrade wizard page. It lists the projects ProjectSearcher reports for the
 * current solution, groups them per presenter for the distribution picked in a lazily created
 * chooser view model, and exposes the flags and commands the view binds to. Picking a non-null
 * distribution clears the grouped items, so the next read of ProjectItems rebuilds them through
 * the subclass factory and recomputes HasProjects, HasSelectedProjects, HasDeselectedProjects and
 * ShouldShowError. Subclasses supply the searcher, the item factory and the chooser. The API
 * analyzer button is hidden by default; a subclass that shows it gets it enabled only while some
 * project references a version older than the chosen distribution.
 */
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Helpers.ApiAnalyzer;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using EnvDTE;

namespace Telerik.VSX.Wizards.ViewModels
{
    internal abstract class UpgradeProjectWizardViewModel<TDistributionToken, TProjectsPresenter> : Telerik.WizardFramework.ScenarioDriven.ViewModelBase, Telerik.WizardFramework.ScenarioDriven.IWizardControlModel
        where TDistributionToken : PathDistributionToken
        where TProjectsPresenter : ProjectsPresenter
    {
        /// <summary>
        /// A single starter per view model, reused by every run of StartApiAnalyzerCommand.
        /// </summary>
        private readonly ApiAnalyzerStarter apiAnalyzerStarter = new ApiAnalyzerStarter();

        private DistributionChooserUpgradeViewModel distributionChooserViewModel;
        private bool hasProjects;
        private bool hasSelectedProjects;
        private bool hasDeselectedProjects;
        private bool hasDistribution;
        private bool shouldShowError;
        /// <summary>
        /// Gates RaiseHasProjectItems: it is cleared while ProjectItems is rebuilt, so a callback
        /// fired during building does not read the still-null field and re-enter the getter.
        /// </summary>
        private bool initialized;
        private bool apiAnalyzerButtonEnabled;

        private ProjectSearcher projectSearcher;
        private IList<CheckableItem<IProjectWrapUIComponents>> allProjectItems;
        /// <summary>
        /// Null means the groups are rebuilt on the next read of ProjectItems.
        /// </summary>
        private IDictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>> projectItems;

        public virtual WizardContextUIComponentsBase WizardContext { get; set; }

        protected abstract CheckableProjectItemsFactory<TDistributionToken, TProjectsPresenter> CreateCheckableProjectItemsFactory();
        protected abstract ProjectSearcher CreateProjectSearcher(Solution solution);
        protected abstract DistributionChooserUpgradeViewModel CreateDistributionChooserUpgradeViewModel();

        public virtual DistributionChooserUpgradeViewModel DistributionChooserViewModel
        {
            get
            {
                // Creation and the PropertyChanged subscription happen together and only once, so
                // distribution changes are observed from the first read on.
                if (this.distributionChooserViewModel == null)
                {
                    this.distributionChooserViewModel = CreateDistributionChooserUpgradeViewModel();
                    this.distributionChooserViewModel.PropertyChanged += OnCurrentDistributionPropertyChanged;
                }
                return this.distributionChooserViewModel;
            }
        }

        /// <summary>
        /// Subclasses override this to show the button; while it stays false, distribution changes
        /// skip the version comparison entirely.
        /// </summary>
        public virtual bool ApiAnalyzerButtonVisible
        {
            get { return false; }
        }

        public bool ApiAnalyzerButtonEnabled
        {
            get { return this.apiAnalyzerButtonEnabled; }
            set
            {
                if (this.apiAnalyzerButtonEnabled != value)
                {
                    this.apiAnalyzerButtonEnabled = value;
                    RaisePropertyChanged("ApiAnalyzerButtonEnabled");
                }

            }
        }

        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution")
            {
                // A change back to null leaves HasDistribution and the current groups as they
                // were.
                if (DistributionChooserViewModel.CurrentDistribution != null)
                {
                    this.HasDistribution = true;
                    // Setting null raises the ProjectItems change; the next read rebuilds the
                    // groups for the new distribution and refreshes the flags.
                    this.ProjectItems = null;
                    if (ApiAnalyzerButtonVisible)
                    {
                        // Any() stops at the first project that is older than the chosen
                        // distribution.
                        ApiAnalyzerButtonEnabled = GetProjectsWithVersionLessThanSelectedDistributionVersion().Any();
                    }
                }
            }
        }

        public ICommand SelectAllCommand
        {
            // Each read builds a new command object; SelectAll and ClearAll share
            // ChangeAllProjectItemsState.
            get { return new DelegateCommand(o => ChangeAllProjectItemsState(true)); }
        }

        public ICommand ClearAllCommand
        {
            get { return new DelegateCommand(o => ChangeAllProjectItemsState(false)); }
        }

        public ICommand StartApiAnalyzerCommand
        {
            get { return new DelegateCommand(o => StartUpgradeApiAnalyzer()); }
        }

        public bool HasProjects
        {
            get { return this.hasProjects; }
            set
            {
                if (this.hasProjects != value)
                {
                    this.hasProjects = value;
                    RaisePropertyChanged("HasProjects");
                }
            }
        }

        public bool HasDistribution
        {
            get { return this.hasDistribution; }
            set
            {
                if (this.hasDistribution != value)
                {
                    this.hasDistribution = value;
                    RaisePropertyChanged("HasDistribution");
                }
            }
        }

        public bool ShouldShowError
        {
            get { return this.shouldShowError; }
            set
            {
                if (this.shouldShowError != value)
                {
                    this.shouldShowError = value;
                    RaisePropertyChanged("ShouldShowError");
                }
            }
        }

        public bool HasSelectedProjects
        {
            get { return this.hasSelectedProjects; }
            private set
            {
                if (this.hasSelectedProjects != value)
                {
                    this.hasSelectedProjects = value;
                    RaisePropertyChanged("HasSelectedProjects");
                }
            }
        }

        public bool HasDeselectedProjects
        {
            get { return this.hasDeselectedProjects; }
            private set
            {
                if (this.hasDeselectedProjects != value)
                {
                    this.hasDeselectedProjects = value;
                    RaisePropertyChanged("HasDeselectedProjects");
                }
            }
        }

        /// <summary>
        /// Built once over all searched projects, independent of the distribution, and never reset;
        /// the version checks use this list rather than the grouped items.
        /// </summary>
        public virtual IList<CheckableItem<IProjectWrapUIComponents>> AllProjectItems
        {
            get
            {
                if (this.allProjectItems == null)
                {
                    var projects = ProjectSearcher.GetTelerikEnabledProjects();
                    // RaiseHasProjectItems is passed as the per-item callback, so checking an item
                    // here also refreshes the flags once initialized is true.
                    this.allProjectItems = CheckableItemFactory.Create(projects, CreateTitleRetriever(), RaiseHasProjectItems, true);
                }

                return this.allProjectItems;
            }
        }

        public IDictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>> ProjectItems
        {
            get
            {
                if (this.projectItems == null)
                {
                    // With no distribution yet, an empty dictionary is cached; the change handler
                    // later nulls it so real groups replace it.
                    if (DistributionChooserViewModel.CurrentDistribution == null)
                    {
                        this.projectItems = new Dictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>>();
                    }
                    else
                    {
                        this.initialized = false;
                        var factory = CreateCheckableProjectItemsFactory();
                        this.projectItems = factory.Create(DistributionChooserViewModel.CurrentDistribution.DistributionTokens);
                    }

                    // Set after both branches so that later item toggles update the flags.
                    this.initialized = true;

                    // The argument is ignored; this call computes the flags from the freshly built
                    // groups.
                    RaiseHasProjectItems(null);
                }

                return this.projectItems;
            }
            set
            {
                if (this.projectItems != value)
                {
                    this.projectItems = value;
                    RaisePropertyChanged("ProjectItems");
                }
            }
        }

        public virtual ProjectSearcher ProjectSearcher
        {
            get
            {
                if (this.projectSearcher == null)
                {
                    // WizardContext must be set before the first read, because the solution comes
                    // from its DTE.
                    this.projectSearcher = CreateProjectSearcher(WizardContext.DTE.Solution);
                }

                return this.projectSearcher;
            }
        }

        protected virtual Func<IProjectWrapUIComponents, string> CreateTitleRetriever()
        {
            return ProjectListerItemHelper.GetTitle;
        }

        /// <summary>
        /// Also serves as the per-item change callback. Example: items checked, unchecked and
        /// checked give HasProjects, HasSelectedProjects and HasDeselectedProjects all true; with a
        /// distribution chosen but no items, ShouldShowError becomes true.
        /// </summary>
        private void RaiseHasProjectItems(CheckableItem<IProjectWrapUIComponents> obj)
        {
            if (this.initialized)
            {
                var allProjects = GetProjectItems();

                this.HasProjects = allProjects.Any();
                this.HasSelectedProjects = allProjects.Any(pi => pi.IsChecked);
                this.HasDeselectedProjects = allProjects.Any(pi => !pi.IsChecked);
                this.ShouldShowError = this.HasDistribution && !this.HasProjects;
            }
        }

        private IEnumerable<CheckableItem<IProjectWrapUIComponents>> GetProjectItems()
        {
            // Flattens every presenter group into one lazy sequence, so each enumeration reads
            // ProjectItems again, building it if it is null.
            return this.ProjectItems.Values.SelectMany(pi => pi);
        }

        private void ChangeAllProjectItemsState(bool isChecked)
        {
            // Every group is expanded as well, whether items are being checked or cleared.
            foreach (var projectsGroup in this.ProjectItems.Keys)
            {
                projectsGroup.IsExpanded = true;
            }

            var items = GetProjectItems();

            foreach (var item in items)
            {
                item.IsChecked = isChecked;
            }
        }

        private void StartUpgradeApiAnalyzer()
        {
            // Only projects older than the selected distribution are handed to the analyzer,
            // together with that distribution's version string.
            var projectsToAnalyze = GetProjectsWithVersionLessThanSelectedDistributionVersion();
            apiAnalyzerStarter.TryStartApiAnalyzer(WizardContext, projectsToAnalyze, DistributionChooserViewModel.CurrentDistributionVersion);
        }

        private IEnumerable<IProjectWrapUIComponents> GetProjectsWithVersionLessThanSelectedDistributionVersion()
        {
            var projects =
                AllProjectItems.Select(pi => pi.Item).Where(p => IsProjectVersionLessThanSelectedDistributionVersion(p));
            return projects;
        }

        private bool IsProjectVersionLessThanSelectedDistributionVersion(IProjectWrapUIComponents project)
        {
            // The referenced main assembly version is parsed and reduced by
            // GetVersionWithoutRevision; new Version throws if either string cannot be parsed.
            var version = new Version(project.GetMainAssemblyReference().Version).GetVersionWithoutRevision();
            var currentVersion = new Version(DistributionChooserViewModel.CurrentDistributionVersion);
            // Component-wise comparison: 2014.1.403 against 2014.2.0 is less because Minor 1 < 2,
            // while equal versions are not less.
            return version < currentVersion;
        }
    }

    /// <summary>
    /// Declares no members of its own; it only derives from ViewModelBase and implements
    /// IWizardControlModel.
    /// </summary>
    internal class UpgradeProjectWizardWarningViewModel : Telerik.WizardFramework.ScenarioDriven.ViewModelBase, Telerik.WizardFramework.ScenarioDriven.IWizardControlModel
    {
        
    }
}
