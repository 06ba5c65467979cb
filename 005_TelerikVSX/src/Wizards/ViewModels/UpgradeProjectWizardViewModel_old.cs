/*
 * Abstract view model for a project-upgrade wizard page that lists upgradeable projects, tracks
 * their check state and can launch an API analyzer. Subclasses supply the project searcher, the
 * distribution chooser and the factory that groups projects per presenter. When the chooser
 * reports a new non-null CurrentDistribution, the cached project groups are dropped, and the next
 * read of ProjectItems rebuilds them from that distribution's tokens. A rebuild recomputes the
 * warning message and the HasProjects, HasSelectedProjects, HasDeselectedProjects and
 * ShouldShowError flags. WizardContext must be set before any member that reaches the DTE is read,
 * because the searcher, explorer wrap and project lists are all created from it lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Helpers.ApiAnalyzer;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardFramework;

namespace Telerik.VSX.Wizards.ViewModels
{
    /// <summary>
    /// Generic over the distribution token type handed to the item factory and the presenter type
    /// used as the grouping key in ProjectItems.
    /// </summary>
    internal abstract class UpgradeProjectWizardViewModel_old<TDistributionToken, TProjectsPresenter> : Telerik.WizardFramework.ScenarioDriven.ViewModelBase, Telerik.WizardFramework.ScenarioDriven.IWizardControlModel
                                            where TDistributionToken : PathDistributionToken
                                            where TProjectsPresenter : ProjectsPresenter
    {
        private DistributionChooserUpgradeViewModel distributionChooserViewModel;
        private bool hasProjects;
        private bool hasSelectedProjects;
        private bool hasDeselectedProjects;
        private bool hasDistribution;
        private bool shouldShowError;
        /// <summary>
        /// While false, RaiseHasProjectItems does nothing; it starts false and the ProjectItems
        /// getter clears it during a factory build and sets it afterwards.
        /// </summary>
        private bool initialized;

        private bool apiAnalyzerButtonEnabled;

        private string noDistributionWarningMessage = "No distribution available for your project.";
        private string noAvailableProjectsWarningMessage = "No available Telerik projects that can be upgraded.";
        /// <summary>
        /// The {0} placeholder is filled with the factory's MinimalSupportedTargetFramework by
        /// GetErrorMessage.
        /// </summary>
        private string notTargetFrameworkCompatibleMessageFormatString = "Projects target framework is not compatible. Please, upgrade target framework to version {0} or later.";

        private ProjectSearcher projectSearcher;
        private readonly ApiAnalyzerStarter apiAnalyzerStarter = new ApiAnalyzerStarter();

        /// <summary>
        /// Cache of every Telerik-enabled project found by the searcher, independent of the chosen
        /// distribution; used for the API analyzer checks.
        /// </summary>
        private IList<CheckableItem<IProjectWrapUIComponents>> allProjectItems;
        /// <summary>
        /// Projects grouped by presenter for the current distribution; null means the next read of
        /// ProjectItems rebuilds the groups.
        /// </summary>
        private IDictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>> projectItems;
        private SolutionExplorerWrap solutionExplorerWrap;

        /// <summary>
        /// Must be assigned before DTE-dependent members such as ProjectSearcher,
        /// SolutionExplorerWrap or SelectedProjects are read.
        /// </summary>
        public virtual VSX.WizardFramework.WizardContextUIComponentsBase WizardContext { get; set; }

        public virtual DistributionChooserUpgradeViewModel DistributionChooserViewModel
        {
            get
            {
                if (this.distributionChooserViewModel == null)
                {

                    // The handler is attached only here, when the chooser is first created, so it
                    // is subscribed exactly once per cached instance.
                    this.distributionChooserViewModel = this.CreateDistributionChooserUpgradeViewModel();
                    this.distributionChooserViewModel.PropertyChanged += this.OnCurrentDistributionPropertyChanged;
                }
                return this.distributionChooserViewModel;
            }
        }

        /// <summary>
        /// Subclasses override this to show the analyzer button; while it is false, distribution
        /// changes never update ApiAnalyzerButtonEnabled.
        /// </summary>
        public virtual bool ApiAnalyzerButtonVisible => false;
        public bool ApiAnalyzerButtonEnabled
        {
            get { return this.apiAnalyzerButtonEnabled; }
            set
            {
                // Notification is raised only on an actual change, so bindings are not refreshed
                // for repeated assignments of the same value.
                if (this.apiAnalyzerButtonEnabled != value)
                {
                    this.apiAnalyzerButtonEnabled = value;
                    this.RaisePropertyChanged(nameof(this.ApiAnalyzerButtonEnabled));
                }
            }
        }

        public System.Collections.Generic.IEnumerable<EnvDTE.Project> SelectedProjects
        {
            get
            {
                // With the solution node selected, every project in DTE.Solution.Projects is
                // returned instead of the explorer selection.
                if (this.IsSolutionSelected)
                {
                    return this.WizardContext.DTE.Solution.Projects.Cast<EnvDTE.Project>();
                }
                return this.SolutionExplorerWrap.SelectedProjects;
            }
        }

        public bool IsSolutionSelected
        {
            get
            {
                return this.SolutionExplorerWrap.IsSolutionSelected;
            }
        }

        public SolutionExplorerWrap SolutionExplorerWrap
        {
            get
            {
                if (this.solutionExplorerWrap == null)
                {
                    this.solutionExplorerWrap = new SolutionExplorerWrap(this.WizardContext.DTE as EnvDTE80.DTE2);
                }
                return this.solutionExplorerWrap;
            }
        }

        public ICommand SelectAllCommand
        {
            get
            {
                // Each read creates a new command; executing it checks every listed project.
                return new DelegateCommand((o) => { this.ChangeAllProjectItemsState(true); });
            }
        }

        public ICommand ClearAllCommand
        {
            get
            {
                // Each read creates a new command; executing it unchecks every listed project.
                return new DelegateCommand((o) => { this.ChangeAllProjectItemsState(false); });
            }
        }

        public ICommand StartApiAnalyzerCommand
        {
            get
            {
                // Runs the API analyzer for projects older than the chosen distribution.
                return new DelegateCommand(_ => this.StartUpgradeApiAnalyzer());
            }
        }

        public bool HasProjects
        {
            get
            {
                return this.hasProjects;
            }
            set
            {
                if (this.hasProjects != value)
                {
                    this.hasProjects = value;
                    this.RaisePropertyChanged(nameof(this.HasProjects));
                }
            }
        }

        public bool HasDistribution
        {
            get
            {
                return hasDistribution;
            }
            set
            {
                if (this.hasDistribution != value)
                {
                    this.hasDistribution = value;
                    this.RaisePropertyChanged(nameof(this.HasDistribution));
                }
            }
        }

        public bool ShouldShowError
        {
            get
            {
                return this.shouldShowError;
            }
            set
            {
                if (this.shouldShowError != value)
                {
                    this.shouldShowError = value;
                    this.RaisePropertyChanged(nameof(this.ShouldShowError));
                }
            }
        }

        public string NoDistributionWarningMessage
        {
            get
            {
                return this.noDistributionWarningMessage;
            }
        }

        /// <summary>
        /// Stays null until ProjectItems is built with a distribution; the private setter does not
        /// notify, so the ProjectItems getter raises the change itself.
        /// </summary>
        public virtual string NoAvailableProjectsWarningMessage
        {
            get;
            private set;
        }

        public bool HasSelectedProjects
        {
            get
            {
                return this.hasSelectedProjects;
            }
            // Only RaiseHasProjectItems updates this; it is true when at least one listed project
            // is checked.
            private set
            {
                if (this.hasSelectedProjects != value)
                {
                    this.hasSelectedProjects = value;
                    this.RaisePropertyChanged(nameof(this.HasSelectedProjects));
                }
            }
        }

        public bool HasDeselectedProjects
        {
            get
            {
                return this.hasDeselectedProjects;
            }
            // Only RaiseHasProjectItems updates this; it and HasSelectedProjects are both true
            // when check states are mixed, and both false when the list is empty.
            private set
            {
                if (this.hasDeselectedProjects != value)
                {
                    this.hasDeselectedProjects = value;
                    this.RaisePropertyChanged(nameof(this.HasDeselectedProjects));
                }
            }
        }

        public virtual IList<CheckableItem<IProjectWrapUIComponents>> AllProjectItems
        {
            get
            {
                if (this.allProjectItems == null)
                {
                    var items = this.ProjectSearcher.GetTelerikEnabledProjects();
                    // RaiseHasProjectItems is handed to the factory as the items' callback; while
                    // initialized is false it has no effect.
                    this.allProjectItems = CheckableItemFactory.Create(items, this.CreateTitleRetriever(), this.RaiseHasProjectItems, true);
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
                    if (this.DistributionChooserViewModel.CurrentDistribution == null)
                    {
                        // Without a current distribution the list is an empty dictionary, so
                        // HasProjects becomes false, and the warning message is left unchanged.
                        this.projectItems = new Dictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>>();
                    }
                    else
                    {
                        // Suppresses flag recomputation while the factory builds the groups, since
                        // projectItems is still null at that point.
                        this.initialized = false;
                        var factory = this.CreateCheckableProjectItemsFactory();
                        this.projectItems = factory.Create(this.DistributionChooserViewModel.CurrentDistribution.DistributionTokens);
                        // The message is derived from the same factory after Create, so it
                        // reflects that build.
                        this.NoAvailableProjectsWarningMessage = this.GetErrorMessage(factory);
                        this.RaisePropertyChanged(nameof(this.NoAvailableProjectsWarningMessage));

                    }

                    this.initialized = true;
                    // Recomputes all Has* flags and ShouldShowError now that projectItems is
                    // assigned, so this call does not re-enter the rebuild.
                    this.RaiseHasProjectItems(null);
                }
                return this.projectItems;
            }
            // Assigning null, as OnCurrentDistributionPropertyChanged does, notifies bindings,
            // whose next read of the getter rebuilds the groups; the flags are not updated until
            // then.
            set
            {
                if (this.projectItems != value)
                {
                    this.projectItems = value;
                    this.RaisePropertyChanged("ProjectItems");
                }
            }
        }

        public virtual ProjectSearcher ProjectSearcher
        {
            get
            {
                if (this.projectSearcher == null)
                {
                    // Created once from the DTE solution; later solution changes are not picked up
                    // by the cached searcher.
                    this.projectSearcher = this.CreateProjectSearcher(this.WizardContext.DTE.Solution);
                }
                return this.projectSearcher;
            }
        }

        protected abstract CheckableProjectItemsFactory<TDistributionToken, TProjectsPresenter> CreateCheckableProjectItemsFactory();

        protected abstract ProjectSearcher CreateProjectSearcher(EnvDTE.Solution solution);

        protected abstract DistributionChooserUpgradeViewModel CreateDistributionChooserUpgradeViewModel();

        /// <summary>
        /// Default title text for project items; subclasses may override to label projects
        /// differently.
        /// </summary>
        protected virtual Func<IProjectWrapUIComponents, string> CreateTitleRetriever()
        {
            return ProjectListerItemHelper.GetTitle;
        }

        /// <summary>
        /// Reacts only to CurrentDistribution becoming non-null; a switch to null leaves
        /// HasDistribution, items and the button state unchanged.
        /// </summary>
        private void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDistribution" && this.DistributionChooserViewModel.CurrentDistribution != null)
            {
                this.HasDistribution = true;
                this.ProjectItems = null;

                if (this.ApiAnalyzerButtonVisible)
                {
                    // The button is enabled when at least one Telerik project references an
                    // assembly older than the selected distribution.
                    this.ApiAnalyzerButtonEnabled = this.GetProjectsWithVersionLessThanSelectedDistributionVersion().Any();
                }
            }
        }

        /// <summary>
        /// The argument is ignored; every flag is recomputed from all grouped items. For example,
        /// one checked and one unchecked item gives HasProjects, HasSelectedProjects and
        /// HasDeselectedProjects all true.
        /// </summary>
        private void RaiseHasProjectItems(CheckableItem<IProjectWrapUIComponents> obj)
        {
            if (this.initialized)
            {
                var projectItems = this.GetProjectItems();
                this.HasProjects = projectItems.Any();
                this.HasSelectedProjects = projectItems.Any(pi => pi.IsChecked == true);
                this.HasDeselectedProjects = projectItems.Any(pi => pi.IsChecked == false);
                // The error shows only once a distribution exists but no project qualifies for it.
                this.ShouldShowError = this.HasDistribution && !this.HasProjects;
            }
        }

        private IEnumerable<CheckableItem<IProjectWrapUIComponents>> GetProjectItems()
        {
            // Flattens all presenter groups into one sequence; reading ProjectItems here may
            // trigger a rebuild.
            return this.ProjectItems.Values.SelectMany(pi => pi);
        }

        private void ChangeAllProjectItemsState(bool isChecked)
        {
            foreach (var item in this.ProjectItems.Keys)
            {
                // Every presenter group is expanded first so the changed check marks are visible.
                item.IsExpanded = true;
            }
            foreach (CheckableItem<IProjectWrapUIComponents> item in this.GetProjectItems())
            {
                item.IsChecked = isChecked;
            }
        }

        private void StartUpgradeApiAnalyzer()
        {
            var projects = this.GetProjectsWithVersionLessThanSelectedDistributionVersion();
            // The chosen distribution's version string is passed so the analyzer compares against
            // that version.
            this.apiAnalyzerStarter.TryStartApiAnalyzer(this.WizardContext, projects, this.DistributionChooserViewModel.CurrentDistributionVersion);
        }

        private IEnumerable<IProjectWrapUIComponents> GetProjectsWithVersionLessThanSelectedDistributionVersion()
        {
            // Deferred query over all Telerik-enabled projects, not only the checked ones; each
            // enumeration re-runs the version checks.
            return
                from item in this.AllProjectItems
                let project = item.Item
                where this.IsProjectVersionLessThanSelectedDistributionVersion(project)
                select project;
        }

        /// <summary>
        /// Returns false for .NET Core 3.0 or 3.1 projects (matched on major and minor only) and
        /// for .NET 5.0 or later. Otherwise it compares the main assembly reference version with
        /// the distribution version, e.g. 2021.1.0 against 2021.2.0 gives true.
        /// </summary>
        private bool IsProjectVersionLessThanSelectedDistributionVersion(IProjectWrapUIComponents project)
        {
            // if project target is .netcore3 and upgrade to'.netcore3 - skip
            if ((project.TargetFramework.Major == TargetFrameworkConstants.NetCore30Version.Major && project.TargetFramework.Minor == TargetFrameworkConstants.NetCore30Version.Minor)
                || (project.TargetFramework.Major == TargetFrameworkConstants.NetCore31Version.Major && project.TargetFramework.Minor == TargetFrameworkConstants.NetCore31Version.Minor))
            {
                return false;
            }

            //if project target is higher or equal to '.net5' version '- skip 
            if (project.TargetFramework >= TargetFrameworkConstants.Net50Version)
            {
                return false;
            }

            // new Version throws if the reference version string is null or not a valid version;
            // the same holds for the distribution version below.
            var projectVersion = new Version(project.GetMainAssemblyReference().Version).GetVersionWithoutRevision();
            var selectedVersion = new Version(this.DistributionChooserViewModel.CurrentDistributionVersion);
            return projectVersion < selectedVersion;
        }

        private string GetErrorMessage(CheckableProjectItemsFactory<TDistributionToken, TProjectsPresenter> factory)
        {
            // The framework-specific message is used only when the factory reports a minimal
            // framework that differs from NetMaximumSupportedVersion; otherwise the generic
            // no-projects message applies.
            if (factory.MinimalSupportedTargetFramework != null && factory.MinimalSupportedTargetFramework != VSX.Internal.TargetFrameworkConstants.NetMaximumSupportedVersion)
            {
                return string.Format(this.notTargetFrameworkCompatibleMessageFormatString, factory.MinimalSupportedTargetFramework);
            }
            return this.noAvailableProjectsWarningMessage;
        }
    }
}
