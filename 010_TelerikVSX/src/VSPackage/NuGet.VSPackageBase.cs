/*
 * Base class for an asynchronous Visual Studio package that wires up commands, solution and
 * source-control monitoring, assembly resolvers, usage tracking and solution-opened notifications,
 * leaving product specifics to abstract members. InitializeAsync fetches DTE and subscribes to
 * events. If a solution is already open it runs OnSolutionOpened at once, then switches to the UI
 * thread to register one OleMenuCommand per value of CommandsType. Opening a solution clears the
 * cached project and distribution lists, which lazy properties rebuild on demand. Closing clears
 * the notification retriever and stops the usage session, and QueryClose tears down the monitors
 * and resolvers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.VSX.CommandStateResolving;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Internal.Tasks;
using Telerik.VSX.Internal.VisualStudio;
using Telerik.VSX.NotificationRetrievers;
using Telerik.VSX.Notifications.Immutable;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.Shell.SourceControl;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.Tracking;
using Telerik.VSX.Tracking.Dpl;
using Telerik.VSX.UserSettings;
using Telerik.VSX.UserSettings.Integration;
using Task = System.Threading.Tasks.Task;
using SolutionExtensions = Telerik.VSX.Helpers.SolutionExtensions;
using SolutionExtensions2 = Telerik.VSX.Shell.Helpers.SolutionExtensions2;
using System.Runtime.ExceptionServices;

namespace Telerik.VSX.VSPackage
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </summary>
    //// This attribute tells the PkgDef creation utility (CreatePkgDef.exe) that this class is
    //// a package.
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    //// This attribute is needed to let the shell know that this package exposes some menus.
    [ProvideMenuResource(1000, 1)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}", PackageAutoLoadFlags.BackgroundLoad)]

    [OptionsProviderRegistration]
    public abstract class PackageBase : AsyncPackage, IOptionsProvider, IOnSolutionOpenedNotificationProvider
    {
        #region Fields
        /// <summary>
        /// Static, so session start and product tracking are serialized across every instance of
        /// this class and its subclasses.
        /// </summary>
        private static readonly object SolutionUpgradeNotificationSyncObject = new object();

        private EnvDTE.DTE dte;
        private SolutionMonitor solutionMonitor;
        private ICommandExecutor commandExecutor;
        private OleMenuCommandService menuCommandService;
        private CommandStateControllerBase commandStateController;
        private SourceControlStateMonitor sourceControlMonitor;
        /// <summary>
        /// Null means not yet computed. OnSolutionOpened resets it to null, and the EnabledProjects
        /// property reloads it.
        /// </summary>
        private IList<IProjectWrapUIComponents> enabledProjects;
        private IList<DistributionToken> distributions;
        private Action startUpgradeWizardAction;
        private SubscriptionNotificationsViewModelRetriever subscriptionNotificationsRetriever;
        #endregion

        #region Constructors
        /// <summary>
        /// The usage session comes from Session.Instance. OnSolutionOpened starts it and
        /// OnSolutionClosed stops it.
        /// </summary>
        public PackageBase()
        {
            this.ProductUsedSession = Session.Instance;
            System.Diagnostics.Trace.WriteLine(String.Format("Entering constructor for: {0}", this.ToString()));
        }
        #endregion

        #region Properties

        protected EnvDTE.DTE Dte { get; private set; }

        protected ISession ProductUsedSession { get; private set; }

        /// <summary>
        /// Created by the subclass on first use, normally from MenuCommand_BeforeQueryStatus, and
        /// then kept for the package's lifetime.
        /// </summary>
        protected CommandStateControllerBase CommandStateController
        {
            get
            {
                if (this.commandStateController == null)
                {
                    this.commandStateController = this.CreateCommandStateController();
                }
                return this.commandStateController;
            }
        }

        /// <summary>
        /// Created by the subclass on first use from CommandCallback, and never reset afterwards.
        /// </summary>
        protected ICommandExecutor CommandExecutor
        {
            get
            {
                if (this.commandExecutor == null)
                {
                    this.commandExecutor = this.CreateCommandExecutor();
                }
                return this.commandExecutor;
            }
        }
        #endregion

        #region Protected Methods

        protected override async Task InitializeAsync(System.Threading.CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Entering Initialize() for: {0}", this.ToString()));
                await base.InitializeAsync(cancellationToken, progress);

                // Dte must be set before the solution check, because OnSolutionOpened's background
                // work and both command handlers read it.
                this.Dte = await this.GetServiceAsync<DTE>();

                // Subscribing first creates sourceControlMonitor, which OnSolutionOpened
                // dereferences when distribution support is on.
                await this.SubscribeForEvents();

                // A solution opened before the package loaded gets the same handling as one opened
                // later. Null sender and args are passed because the base handler ignores them.
                if (await this.IsSolutionLoaded())
                {
                    this.OnSolutionOpened(null, null);
                }

                // Command registration and the assembly-resolve hook both run on the UI thread
                // after this switch.
                await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

                await this.CreateCommands();

                this.EnsureAssemblyResolveHandled();
            }
            catch (Exception ex)
            {
                // Initialization stops at the failing step. The error is reported later on the UI
                // thread rather than rethrown to the shell.
                ThreadHelper.Generic.BeginInvoke(() => Report(ex, "Failed to initialize package."));
            }
        }

        /// <summary>
        /// Overrides that skip this base call leave sourceControlMonitor and solutionMonitor null,
        /// and OnSolutionOpened and QueryClose dereference both. QueryClose undoes these same four
        /// subscriptions.
        /// </summary>
        protected virtual async Task SubscribeForEvents()
        {
            TextTemplatingAssemblyResolver.Subscribe();
            this.SubscribeRadControlsAssemblyResolver();
            this.SubscribeForSourceControlEvents();
            await SubscribeForSolutionEvents();
        }

        /// <summary>
        /// Writes a warning to the Visual Studio activity log, tagged with the runtime type name.
        /// Every failure inside is swallowed, so a missing service never reaches the caller. As
        /// async void, it cannot be awaited.
        /// </summary>
        protected async void Log(string message)
        {
            try
            {
                var logger = await GetServiceAsync(typeof(SVsActivityLog)) as IVsActivityLog;
                logger.LogEntry((uint)__ACTIVITYLOG_ENTRYTYPE.ALE_WARNING, this.GetType().ToString(), message);
            }
            catch
            {
                // the service may not be active
            }
        }

        #endregion

        protected abstract Type UserSettingsType { get; }

        /// <summary>
        /// Must be an enum type. CreateCommands registers one command for each of its values and
        /// uses the value as the command ID.
        /// </summary>
        protected abstract Type CommandsType { get; }

        /// <summary>
        /// The command set GUID shared by every command registered from CommandsType.
        /// </summary>
        protected abstract Guid MainCmdSet { get; }

        protected abstract string ProductCode { get; }

        protected abstract string MainAssemblyName { get; }

        protected abstract string ProductName { get; }

        /// <summary>
        /// Passed to the solution storage when a distribution solution is committed to source
        /// control.
        /// </summary>
        protected abstract string SolutionDirectory { get; }

        /// <summary>
        /// When true, OnSolutionOpened subscribes OnSolutionAddedToSourceControl.
        /// </summary>
        protected abstract bool IsSolutionDistributionSupported { get; }

        /// <summary>
        /// When false, OnSolutionOpened skips all background usage tracking.
        /// </summary>
        protected abstract bool ShouldTrackProductAndComponentUsed { get; }

        protected abstract StreamlinedProjectConfiguration CreateStreamlinedProjectConfiguration();

        protected abstract CommandStateControllerBase CreateCommandStateController();

        protected abstract ICommandExecutor CreateCommandExecutor();

        protected abstract ProjectSearcher GetProjectSearcher();

        protected abstract LocalLatestVersionRetriever CreateLocalLatestVersionRetriever();

        protected abstract DistributionSearcher CreateDistributionSearcher();

        private async Task CreateCommands()
        {
            // If the menu command service is unavailable, no commands are registered and nothing
            // is reported.
            IMenuCommandService commandService = await this.GetServiceAsync<IMenuCommandService>();
            if (commandService != null)
            {
                uint[] commandIds = (uint[])Enum.GetValues(this.CommandsType);
                foreach (uint commandId in commandIds)
                {
                    // Every command shares CommandCallback and the BeforeQueryStatus handler, and
                    // those handlers tell commands apart only by CommandID.ID.
                    CommandID menuCommandID = new CommandID(this.MainCmdSet, (int)commandId);
                    OleMenuCommand command = new OleMenuCommand(this.CommandCallback, menuCommandID);
                    command.BeforeQueryStatus += this.MenuCommand_BeforeQueryStatus;
                    commandService.AddCommand(command);
                }
            }
        }

        private async Task SubscribeForSolutionEvents()
        {
            var solutionService = await GetServiceAsync(typeof(SVsSolution)) as IVsSolution;

            this.solutionMonitor = new SolutionMonitor(solutionService);
            // Background-load-complete and close events drive the cache resets, and the handlers
            // are attached before Activate is called.
            this.solutionMonitor.AfterBackgroundSolutionLoadComplete += this.OnSolutionOpened;
            this.solutionMonitor.AfterCloseSolution += this.OnSolutionClosed;
            this.solutionMonitor.Activate();
        }

        /// <summary>
        /// Captures changing of the source control provider. When the event is handled and the current solution type is distribution the solution structure is added to source control.
        /// </summary>
        private void SubscribeForSourceControlEvents()
        {
            this.sourceControlMonitor = new SourceControlStateMonitor();
            this.sourceControlMonitor.Activate();
        }

        private readonly object enabledProjectSyncObject = new object();

        /// <summary>
        /// Double-checked lazy load. The notification tasks run concurrently and read this
        /// property, so the lock keeps GetEnabledPriojects from running twice for one reset.
        /// OnSolutionOpened resets the field without taking the lock.
        /// </summary>
        private IList<IProjectWrapUIComponents> EnabledProjects
        {
            get
            {
                if (this.enabledProjects == null)
                {
                    lock (this.enabledProjectSyncObject)
                    {
                        if (this.enabledProjects == null)
                        {
                            this.enabledProjects = this.GetEnabledPriojects();
                        }
                    }
                }
                return this.enabledProjects;
            }
        }

        private readonly object distributionsSyncObject = new object();

        /// <summary>
        /// Same double-checked pattern as EnabledProjects. The subclass's DistributionSearcher is
        /// built and queried only when the field is null, and the field is reset on each solution
        /// open.
        /// </summary>
        private IList<DistributionToken> Distributions
        {
            get
            {
                if (this.distributions == null)
                {
                    lock (this.distributionsSyncObject)
                    {
                        if (this.distributions == null)
                        {
                            DistributionSearcher searcher = this.CreateDistributionSearcher();
                            this.distributions = searcher.GetDistributions();
                        }
                    }
                }
                return this.distributions;
            }
        }

        /// <summary>
        /// Built once, without a lock, from a configuration created by the subclass. It is never
        /// reset, so every later solution reuses the first configuration's StartUpgradeWizard.
        /// </summary>
        private Action StartUpgradeWizardAction
        {
            get
            {
                if (this.startUpgradeWizardAction == null)
                {
                    var streamlinedCinfigurationManager = this.CreateStreamlinedProjectConfiguration();
                    this.startUpgradeWizardAction = new Action(streamlinedCinfigurationManager.StartUpgradeWizard);
                }
                return this.startUpgradeWizardAction;
            }
        }

        private readonly object subscriptionNotificationsRetrieverSyncObject = new object();

        /// <summary>
        /// Built from the EnabledProjects list current at creation, so first access may also
        /// trigger that load. OnSolutionClosed nulls it, so the next solution gets a new retriever.
        /// </summary>
        private SubscriptionNotificationsViewModelRetriever SubscriptionNotificationsRetriever
        {
            get
            {
                if (this.subscriptionNotificationsRetriever == null)
                {
                    lock (this.subscriptionNotificationsRetrieverSyncObject)
                    {
                        if (this.subscriptionNotificationsRetriever == null)
                        {
                            this.subscriptionNotificationsRetriever = new SubscriptionNotificationsViewModelRetriever(this.EnabledProjects);
                        }
                    }
                }
                return this.subscriptionNotificationsRetriever;
            }
        }

        public string ProvideOptions()
        {
            // Produces the options XML for IOptionsProvider from the subclass's UserSettingsType.
            var xml = UserSettingsInfoGenerator.GetUserSettingsInfoXml(this.UserSettingsType);
            return xml;
        }

        /// <summary>
        /// All six tasks start as soon as this is called. The array keeps this fixed order whatever
        /// order they finish in. Several tasks read EnabledProjects and Distributions concurrently,
        /// which is why those caches lock.
        /// </summary>
        public virtual IList<Task<INotificationViewModel>> GetOnSolutionOpenedNotifications()
        {
            return new Task<INotificationViewModel>[]
            {
                this.GetExpiringSubscriptionsNotificationViewModel(),
                this.GetExpiredSubscriptionsNotificationViewModel(),
                this.GetNewerVersionNotificationViewModel(),
                this.GetTrialToDevNotificationViewModel(), 
                this.GetNewerLocalVersionNotificationViewModel(), 
                this.GetTrialNotificationViewModel(), 
            };
        }

        #region Protected virtual methods

        /// <summary>
        /// Cleanup failures are reported but never block closing; canClose comes solely from the
        /// base implementation.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {
            try 
            {
                this.sourceControlMonitor.Deactivate();
                this.solutionMonitor.Deactivate();
                TextTemplatingAssemblyResolver.Unsubscribe();
                this.UnsubscribeRadControlsAssemblyResolver();
            }
            catch (Exception ex)
            {
                Report(ex, "Error occured while unloading package.");
            }
            return base.QueryClose(out canClose);
        }

        protected virtual bool GetEnabledProjectsAvailable()
        {
            // False both when the searcher found no projects and when it returned null.
            return this.EnabledProjects != null && this.EnabledProjects.Count > 0;
        }

        protected virtual IList<IProjectWrapUIComponents> GetEnabledPriojects()
        {
            // The subclass's ProjectSearcher does the search. In this class it is reached only
            // through the EnabledProjects cache.
            var searcher = this.GetProjectSearcher();
            return searcher.GetTelerikEnabledProjects();
        }

        /// <summary>
        /// Each returned tracker runs once per solution open, under the static lock and after the
        /// session starts.
        /// </summary>
        protected virtual List<ITracker> CreateProductUsedTrackers()
        {
            var trackers = new List<ITracker>();

            trackers.Add(new ProductUsedTracker(this.GetProjectSearcher(), this.ProductCode, this.ProductUsedSession));

            return trackers;
        }

        /// <summary>
        /// Empty hook, invoked last in InitializeAsync on the UI thread.
        /// </summary>
        protected virtual void EnsureAssemblyResolveHandled()
        { 
        }

        #endregion

        #region Event handlers
        protected virtual void OnSolutionOpened(object sender, EventArgs e)
        {
            // Nulling these forces the lazy properties to reload for the new solution.
            this.enabledProjects = null;
            this.distributions = null;

            if (this.IsSolutionDistributionSupported)
            {
                // Keeps a single handler however many times a solution opens. The handler removes
                // itself only once the solution is actually in source control.
                this.sourceControlMonitor.SolutionAddedToSourceControl -= this.OnSolutionAddedToSourceControl;
                this.sourceControlMonitor.SolutionAddedToSourceControl += this.OnSolutionAddedToSourceControl;
            }

            // Tracking is skipped when the subclass opts out, or when the shared
            // SolutionEventsSynchronizer flag says not to handle this open.
            if (!this.ShouldTrackProductAndComponentUsed || !SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent)
            {
                return;
            }

            // Tracking runs on a BackgroundWorker, so the solution-open handler returns at once.
            var bgw = new System.ComponentModel.BackgroundWorker();
            bgw.DoWork += (s, a) =>
                {
                    lock (PackageBase.SolutionUpgradeNotificationSyncObject)
                    {
                        // Starting the session and running product trackers under one static lock
                        // keeps two opens or two packages from tracking at the same time.
                        this.ProductUsedSession.Start();

                        var trackers = this.CreateProductUsedTrackers();
                        foreach (var tracker in trackers)
                        {
                            tracker.Track();
                        }
                    }

                    // Component tracking runs after the lock is released. It builds Dpl project
                    // searchers from the current Dte.Solution and goes through
                    // SingleInstanceExecutor.
                    Action trackComponentsUsed = () =>
                        {
                            var projectSearchers = DplProjectSearchersFactory.Create(this.Dte.Solution);
                            var componentsUsedTracker = new DplComponentsUsedTracker(projectSearchers, this.ProductUsedSession);
                            componentsUsedTracker.Track();
                        };
                    var executor = new SingleInstanceExecutor(trackComponentsUsed);
                    executor.Execute();
                };
            bgw.RunWorkerCompleted += (s, a) =>
            {

                // An exception thrown in DoWork arrives here as a.Error, and it is only written to
                // the activity log.
                if (a.Error != null)
                {
                    this.Log("Error occured while analysing solution: " + a.Error);
                }
            };
            bgw.RunWorkerAsync();
        }

        protected void Report(Exception ex, string message)
        {
            // Builds an ErrorReport tagged with this package's product code and name and hands it
            // to a new ErrorReporter. Initialization, command execution and unload failures use
            // this path.
            var report = new ErrorReport(ex, this.ProductCode, this.ProductName, message, String.Empty);
            var reporter = new ErrorReporter();
            reporter.Report(report, false);
        }
        #endregion

        #region Pagkage based notifications retrieval

        private Task<INotificationViewModel> GetExpiringSubscriptionsNotificationViewModel()
        {
            // Expiring and expired subscription checks share the cached
            // SubscriptionNotificationsRetriever, so both use one retriever per solution.
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
            {
                var retriever = this.SubscriptionNotificationsRetriever;
                return retriever.GetExpiringSubscriptionsNotificationViewModel();
            });
        }

        private Task<INotificationViewModel> GetExpiredSubscriptionsNotificationViewModel()
        {
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
            {
                var retriever = this.SubscriptionNotificationsRetriever;
                return retriever.GetExpiredSubscriptionsNotificationViewModel();
            });
        }

        private Task<INotificationViewModel> GetNewerVersionNotificationViewModel()
        {
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
            {
                // A new latest-version retriever is created on each call. The projects flag only
                // tells it whether any enabled project exists.
                var latestRetriever = this.CreateLocalLatestVersionRetriever();
                var projectsAvailable = this.GetEnabledProjectsAvailable();

                var newerVersionNotificationViewModelRetriever = new NewerVersionNotificationViewModelRetriever(projectsAvailable, latestRetriever);
                return newerVersionNotificationViewModelRetriever.GetViewModel();
            });
        }

        private Task<INotificationViewModel> GetTrialToDevNotificationViewModel()
        {
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
                {
                    // Receives the solution's full path and the shared upgrade wizard action as a
                    // callback, along with the cached distributions and projects.
                    var trialNotificationRetriever = new TrialToDevNotificationViewModelRetriever(
                        this.Distributions, 
                        this.EnabledProjects,
                        this.Dte.Solution.GetFullPath(),
                        this.ProductCode,
                        this.ProductName,
                        this.StartUpgradeWizardAction
                        );

                    return trialNotificationRetriever.GetViewModel();
                });
        }
        private Task<INotificationViewModel> GetTrialNotificationViewModel()
        {
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
                {
                    // Takes the same inputs as the trial-to-dev retriever, minus the solution path
                    // and upgrade action.
                    var trialNotificationRetriever = new TrialNotificationViewModelRetriever(
                        this.Distributions,
                        this.EnabledProjects,
                        this.ProductCode, 
                        this.ProductName);

                    return trialNotificationRetriever.GetViewModel();
                });
        }

        private Task<INotificationViewModel> GetNewerLocalVersionNotificationViewModel()
        {
            return DefaultTaskSchedulerTaskFactory.StartNew(() =>
                {
                    // Gets the same inputs as the trial-to-dev retriever, including the upgrade
                    // wizard action.
                    var newerLocalVersionRetriever = new NewerLocalVersionNotificationViewModelRetriever(
                        this.Distributions, 
                        this.EnabledProjects,
                        this.Dte.Solution.GetFullPath(),
                        this.ProductCode, 
                        this.ProductName,
                        this.StartUpgradeWizardAction);

                    return newerLocalVersionRetriever.GetViewModel();
                });
        }
        #endregion

        #region VS Events

        private void CommandCallback(object sender, EventArgs e)
        {
            try
            {
                var command = (OleMenuCommand)sender;
                if (command == null)
                {
                    return;
                }
                // The ID is the same value taken from CommandsType at registration, so the
                // executor can switch on that enum. Any exception is reported instead of reaching
                // the shell.
                uint commandId = (uint)command.CommandID.ID;
                this.CommandExecutor.Execute(commandId);
            }
            catch (Exception ex)
            {
                this.Report(ex, "Failed to execute command.");
            }
        }

        private void OnSolutionClosed(object sender, EventArgs e)
        {
            // Only the notification retriever is cleared here. enabledProjects and distributions
            // stay until the next open resets them.
            this.subscriptionNotificationsRetriever = null;
            ProductUsedSession.Stop();
        }


        private void OnSolutionAddedToSourceControl(object sender, EventArgs e)
        {
            try
            {
                // Until the solution really is under source control, the handler returns and stays
                // subscribed for the next change.
                if (!this.Dte.Solution.GetIsInSourceControl())
                {
                    return;
                }

                // Unsubscribing before the commit means later changes never trigger another
                // commit, even if the commit below fails.
                this.sourceControlMonitor.SolutionAddedToSourceControl -= this.OnSolutionAddedToSourceControl;
                ISourceControlProvider sourceControlProvider =
                    VSActivator.CreateInstance<ISourceControlProvider>(new Version(this.Dte.Version).Major);
                var solutionStorage = new TfsSolutionStorage(
                    this.Dte.Solution, 
                    this.SolutionDirectory, 
                    new FileOperator(),
                    sourceControlProvider);
                solutionStorage.CommitAllFiles();

            }
            catch (Exception ex)
            {
                // Failures here are only logged to the activity log, never shown as error reports.
                this.Log("Failed to add solution distribution to source control." + ex.ToString());
            }
        }

        #endregion

        #region Assembly resolving

        /// <summary>
        /// Null until SubscribeForEvents runs, so the unsubscribe method checks for null.
        /// </summary>
        private RadControlsAssemblyResolver radControlsAssemblyResolver;

        private void SubscribeRadControlsAssemblyResolver()
        {
            // Assemblies are resolved from the folder that holds the assembly declaring
            // PackageBase.
            this.radControlsAssemblyResolver = new RadControlsAssemblyResolver(Path.GetDirectoryName(typeof(PackageBase).Assembly.Location));
            this.radControlsAssemblyResolver.Subscribe();
        }

        private void UnsubscribeRadControlsAssemblyResolver()
        {
            if (this.radControlsAssemblyResolver != null)
            {
                this.radControlsAssemblyResolver.Unsubscribe();
            }
        }
        #endregion

        /// <summary>
        /// Lets the catch below also receive corrupted-state exceptions such as access violations.
        /// The .NET Framework runtime otherwise does not deliver these to managed catch blocks.
        /// Here they are only logged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void MenuCommand_BeforeQueryStatus(object sender, EventArgs e)
        {
            try
            {
                var command = sender as Microsoft.VisualStudio.Shell.OleMenuCommand;
                // Dte stays null until InitializeAsync sets it, and until then command state is
                // left untouched.
                if (command != null && this.Dte != null)
                {
                    var state = this.CommandStateController.GetAsyncState(command, this.Dte);
                    // An unknown state returns early and leaves Enabled and Visible as they were.
                    if (state.Unknown)
                    {
                        return;
                    }
                    command.Enabled = state.Enabled;
                    command.Visible = state.Visible;
                }
            }
            catch (Exception ex)
            {
                this.Log("Failed to query command status: " + ex.ToString());
            }
        }

        private async Task<bool> IsSolutionLoaded()
        {
            // Stays false on any failure, or when the property is not a bool. InitializeAsync then
            // skips the immediate OnSolutionOpened call.
            var solutionOpened = false;

            try
            {
                IVsSolution solutionService = await GetServiceAsync(typeof(SVsSolution)) as IVsSolution;
                object value = null;
                solutionService.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpen, out value);

                if (value is bool)
                {
                    solutionOpened = (bool)value;
                }
            }
            catch
            {
                // the service may not be active
            }

            return solutionOpened;
        }

        private async Task<TService> GetServiceAsync<TService>()
        {
            // For the interface types requested here, a missing service casts to null, which
            // CreateCommands checks for.
            var service = await GetServiceAsync(typeof(TService));
            return (TService)service;
        }
    }
}
