/*
 * A Visual Studio async package base that product-specific subclasses complete by supplying the
 * abstract members: the command enum, the command set GUID, the product identity and factories for
 * searchers, controllers and executors. InitializeAsync gets DTE on the main thread and registers
 * the output window service. It then subscribes assembly resolvers, source control, solution and
 * document-save events, registers one menu command per enum value and finally raises
 * PackageLoaded. When a solution finishes loading, OnSolutionOpened clears the cached project and
 * distribution lists, starts background usage tracking and schedules the six solution-opened
 * notification view models on a background thread. QueryClose deactivates the monitors and
 * unsubscribes the resolvers.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel.Design;
using EnvDTE;
using Telerik.VSX.CommandStateResolving;
using System.Threading.Tasks;
using Telerik.VSX.Helpers;
using Telerik.VSX.UserSettings.Integration;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Tasks;
using Telerik.Web.VSX.Shell;
using Telerik.VSX.CallHomeClientCommon;
using Telerik.VSX.Shell;
using Task = System.Threading.Tasks.Task;
using Telerik.VSX.Tracking;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.NotificationRetrievers;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.ProjectListing;
using Microsoft.VisualStudio.Threading;
using Telerik.VSX.NotificationRetrievers.Immutable;
using Telerik.VSX.NotificationRetrieving.Immutable;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using System.IO;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.Internal.VisualStudio;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Tracking.Dpl;

using Telerik.VSX.Notifications.Helpers;
using Telerik.VSX.Internal.VSPackage;
using Telerik.VSX.Notifications;
using Telerik.VSX.Notifications.Immutable;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.SolutionManagement.SolutionDetailsRetrieving;
using Telerik.VSX.Helpers.SourceControl;
using Telerik.VSX.TextTemplating;
using Telerik.VSX.ErrorReporting.Tracking;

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
    [ProvideMenuResource(1000, 1)]
    [OptionsProviderRegistration]
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [ProvideAutoLoad(UIContextGuids80.NoSolution, PackageAutoLoadFlags.BackgroundLoad)]
    [ProvideService(typeof(OutputWindowWriter), IsAsyncQueryable = true)]
    public abstract class PackageBase : AsyncPackage, IAsyncPackage, IOnSolutionOpenedNotificationProvider
    {
        /// <summary>
        /// Created and activated in SubscribeForSolutionEventsAsync; QueryClose deactivates it
        /// inside a try block, so a missing instance there is reported instead of thrown.
        /// </summary>
        private SolutionMonitor solutionMonitor;
        private ICommandExecutor commandExecutor;
        private CommandStateControllerBase commandStateController;
        private RadControlsAssemblyResolver radControlsAssemblyResolver;
        /// <summary>
        /// Assigned before its Activate call, so OnSolutionOpened and QueryClose get an instance
        /// even when activation failed.
        /// </summary>
        private SourceControlStateMonitor sourceControlMonitor;

        /// <summary>
        /// Cache behind EnabledProjects, reset to null on every solution open; the notification
        /// builders call GetEnabledProjects directly and do not use it.
        /// </summary>
        private IList<IProjectWrapUIComponents> enabledProjects;
        /// <summary>
        /// Cache behind Distributions, reset on every solution open so a newly opened solution
        /// triggers a fresh distribution search.
        /// </summary>
        private IList<DistributionToken> distributions;
        /// <summary>
        /// Built once on first use and never reset, so every solution reuses the same upgrade
        /// wizard delegate.
        /// </summary>
        private Action startUpgradeWizardAction;
        private SubscriptionNotificationsViewModelRetriever subscriptionNotificationsRetriever;
        /// <summary>
        /// Cache for DteVersion; a null or empty value counts as not yet read.
        /// </summary>
        private string dteVersion;
        /// <summary>
        /// Kept in a field because EnvDTE event objects are COM wrappers; if only a local referred
        /// to it, the wrapper could be collected and DocumentSaved would stop firing.
        /// </summary>
        private DocumentEvents documentEvents;
        private NotificationManager notificationManager;
        /// <summary>
        /// Created in InitializeAsync and used by the faulted continuation in OnSolutionOpened.
        /// </summary>
        private IHandledErrorTracker handledErrorTracker;

        protected abstract Type UserSettingsType { get; }
        /// <summary>
        /// Enum of command IDs; CreateCommandsAsync casts Enum.GetValues on it to uint[], so the
        /// enum's underlying type must be one the runtime accepts in a uint array cast.
        /// </summary>
        protected abstract Type CommandsType { get; }
        /// <summary>
        /// Paired with each value of CommandsType to form the CommandID registered with the menu
        /// command service.
        /// </summary>
        protected abstract Guid MainCmdSet { get; }
        protected abstract string ProductCode { get; }
        protected abstract string MainAssemblyName { get; }
        protected abstract string ProductName { get; }
        /// <summary>
        /// Passed to TfsSolutionStorage when solution files are committed after the solution is
        /// added to source control.
        /// </summary>
        protected abstract string SolutionDirectory { get; }
        /// <summary>
        /// When true, OnSolutionOpened hooks SolutionAddedToSourceControl for the opened solution.
        /// </summary>
        protected abstract bool IsSolutionDistributionSupported { get; }
        /// <summary>
        /// When false, OnSolutionOpened returns before both usage tracking and notifications.
        /// </summary>
        protected abstract bool ShouldTrackProductAndComponentUsed { get; }

        /// <summary>
        /// CreateStreamlinedProjectConfiguration, CreateCommandStateController and
        /// CreateCommandExecutor are each called once and their result is kept; GetProjectSearcher
        /// is called on every search; CreateDistributionSearcher is called once per solution open.
        /// </summary>
        protected abstract StreamlinedProjectConfiguration CreateStreamlinedProjectConfiguration();
        protected abstract CommandStateControllerBase CreateCommandStateController();
        protected abstract ICommandExecutor CreateCommandExecutor();
        protected abstract ProjectSearcher GetProjectSearcher();
        protected abstract Telerik.VSX.DistributionListing.LocalLatestVersionRetriever CreateLocalLatestVersionRetriever();
        protected abstract DistributionSearcher CreateDistributionSearcher();

        /// <summary>
        /// Raised at the end of InitializeAsync, including when the initialization steps threw and
        /// were reported.
        /// </summary>
        public event EventHandler PackageLoaded;

        /// <summary>
        /// Only traces; all setup waits for InitializeAsync, where the package is sited and shell
        /// services are available.
        /// </summary>
        public PackageBase()
        {
            Trace.WriteLine(string.Format("Entering constructor for: {0}", this.ToString()));
        }

        /// <summary>
        /// Set on the main thread in InitializeAsync; it stays null until then, which
        /// MenuCommand_BeforeQueryStatus checks for.
        /// </summary>
        protected DTE Dte { get; private set; }

        protected IVsSolution Solution { get; private set; }

        /// <summary>
        /// Created by the subclass on first access, normally the first BeforeQueryStatus of a menu
        /// command.
        /// </summary>
        protected CommandStateControllerBase CommandStateController
        {
            get
            {
                if (this.commandStateController == null)
                {
                    commandStateController = this.CreateCommandStateController();
                }

                return this.commandStateController;
            }
        }

        /// <summary>
        /// Created by the subclass on first access, normally the first executed command.
        /// </summary>
        protected ICommandExecutor CommandExecutor
        {
            get
            {
                if (commandExecutor == null)
                {
                    commandExecutor = this.CreateCommandExecutor();
                }

                return commandExecutor;
            }
        }
      
        /// <summary>
        /// Blocks the caller while JoinableTaskFactory.Run hops to the main thread to read
        /// Dte.Version; if DTE returns an empty string, every later read repeats that hop.
        /// </summary>
        protected string DteVersion
        {
            get
            {
                if (string.IsNullOrEmpty(this.dteVersion))
                {
                    ThreadHelper.JoinableTaskFactory.Run(async () =>
                    {
                        await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
                        this.dteVersion = this.Dte.Version;
                    });
                }

                return this.dteVersion;
            }
        }

        /// <summary>
        /// Not cached: each read blocks the calling thread until the main thread returns the
        /// current DTE solution, which lets background code such as the tracking task in
        /// OnSolutionOpened reach it.
        /// </summary>
        protected Solution DteSolution
        {
            get
            {
                return ThreadHelper.JoinableTaskFactory.Run<Solution>(async () =>
                {
                    await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
                    return this.Dte.Solution;
                });
            }
        }

        /// <summary>
        /// Each read blocks until the main thread returns the solution path from the GetFullPath
        /// helper; the trial-to-dev and newer local version builders read it from their background
        /// tasks.
        /// </summary>
        protected string DteSolutionFullPath
        {
            get
            {
                return ThreadHelper.JoinableTaskFactory.Run<string>(async () =>
                {
                    await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
                    return this.Dte.Solution.GetFullPath();
                });
            }
        }

        /// <summary>
        /// Creates the streamlined project configuration once and binds its StartUpgradeWizard
        /// method; the same delegate goes to the trial-to-dev and newer local version retrievers.
        /// </summary>
        private Action StartUpgradeWizardAction
        {
            get
            {
                if (startUpgradeWizardAction == null)
                {
                    var configuration = this.CreateStreamlinedProjectConfiguration();
                    this.startUpgradeWizardAction = new Action(configuration.StartUpgradeWizard);
                }

                return this.startUpgradeWizardAction;
            }
        }

        private IList<IProjectWrapUIComponents> EnabledProjects
        {
            get
            {
                if (this.enabledProjects == null)
                {
                    this.enabledProjects = this.GetEnabledProjects();
                }

                return this.enabledProjects;
            }
        }

        /// <summary>
        /// The first read after a solution open runs the subclass distribution searcher; the
        /// trial-related view model builders read it from background tasks.
        /// </summary>
        private IList<DistributionToken> Distributions
        {
            get
            {
                if (this.distributions == null)
                {
                    var searcher = this.CreateDistributionSearcher();
                    this.distributions = searcher.GetDistributions();
                }

                return this.distributions;
            }
        }

        /// <summary>
        /// Each call starts its async method immediately; each runs synchronously up to its first
        /// await, so its project check executes on the calling thread before the work moves to a
        /// task. The array order is the order given to NotificationManager.Show.
        /// </summary>
        public virtual IList<Task<INotificationViewModel>> GetOnSolutionOpenedNotifications()
        {
            return new[]
            {
                GetExpiringSubscriptionsNotificationViewModelAsync(),
                GetExpiredSubscriptionsNotificationViewModelAsync(),
                GetNewerVersionNotificationViewModelAsync(),
                GetTrialToDevNotificationViewModelAsync(),
                GetNewerLocalVersionNotificationViewModelAsync(),
                GetTrialNotificationViewModelAsync()
            };
        }

        /// <summary>
        /// Uses two separate try blocks so a failure deactivating the source control monitor still
        /// lets the solution monitor and resolvers be released. The first failure goes to the
        /// handled error tracker and the second to an error report. The result and canClose come
        /// from the base implementation.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {
            try
            {
                this.sourceControlMonitor.Deactivate();
            }
            catch (Exception e)
            {
                var tracker = new HandledErrorTracker();
                tracker.TrackHandledError(e, this.ProductCode, ErrorCategory.VSPackage);
            }

            try
            {
                this.solutionMonitor.Deactivate();
                // Shares a try block with the solution monitor, so if Deactivate throws, both
                // resolvers stay subscribed.
                TextTemplatingAssemblyResolver.Unsubscribe();
                this.UnsubscribeRadControlsAssemblyResolver();
            }
            catch (Exception ex)
            {
                this.Report(ex, "Error occured while unloading package.");
            }

            return base.QueryClose(out canClose);
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override async Task InitializeAsync(System.Threading.CancellationToken cancellationToken, System.IProgress<ServiceProgressData> progress)
        {
            Trace.WriteLine(string.Format("Entering Initialize() for: {0}", this.ToString()));
            // Initialized before anything else so later global service lookups, such as the task
            // scheduler in LaunchNotificationsIVsTask, can go through it.
            CachingVSServiceFactory.Instance.Initialize(this, cancellationToken);

            await base.InitializeAsync(cancellationToken, progress);

            // DTE and its Events object are accessed here, so the rest of the method starts on the
            // main thread.
            await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
            this.Dte = await this.GetServiceAsync<DTE>();

            var builder = new OutputWindowServiceBuilder(this.Dte, this);
            // Registers the builder's factory method as the creator of the OutputWindowWriter
            // service declared by the ProvideService attribute on the class.
            AddService(typeof(OutputWindowWriter), builder.CreateOutputWindowService);

            documentEvents = Dte.Events.DocumentEvents;

            // A failure anywhere in this block skips the remaining steps, such as command
            // creation. It is reported asynchronously on the UI thread, and PackageLoaded is still
            // raised afterwards.
            try
            {
                this.notificationManager = new NotificationManager(this);
                this.TrySuppressLicenseMessage();
                this.handledErrorTracker = new HandledErrorTracker();

                await this.SubscribeForEventsAsync();

                // When the package loads after a solution is already open, the solution monitor's
                // load-complete event has passed, so the opened handler is invoked directly.
                bool solutionLoaded = await IsSolutionLoadedAsync();
                if (solutionLoaded)
                {
                    InvokeSolutionAlreadyOpenedAction();
                }

                await this.CreateCommandsAsync();

                // Called last, after commands exist; the base implementation does nothing.
                this.EnsureAssemblyResolveHandled();
            }
            catch (Exception e)
            {
                ThreadHelper.Generic.BeginInvoke(() => Report(e, "Failed to initialize package."));
            }

            this.OnPackageLoaded();
        }

        /// <summary>
        /// The default passes a null sender and null args, so overrides of OnSolutionOpened must
        /// not rely on either.
        /// </summary>
        protected virtual void InvokeSolutionAlreadyOpenedAction()
        {
            this.OnSolutionOpened(null, null);
        }

        /// <summary>
        /// Resolvers and the source control monitor come first. OnSolutionOpened, wired in
        /// SubscribeForSolutionEventsAsync, dereferences sourceControlMonitor when distribution is
        /// supported, so the monitor must exist before solution events can fire.
        /// </summary>
        protected virtual async Task SubscribeForEventsAsync()
        {
            TextTemplatingAssemblyResolver.Subscribe();
            SubscribeRadControlsAssemblyResolver();
            SubscribeForSourceControlEvents();

            await this.SubscribeForSolutionEventsAsync();

            // The preceding awaits do not guarantee the thread, and DTE events must be touched on
            // the main thread.
            await JoinableTaskFactory.SwitchToMainThreadAsync();

            this.documentEvents = Dte.Events.DocumentEvents;
            this.documentEvents.DocumentSaved += DocumentEvents_DocumentSaved;
        }

        /// <summary>
        /// Fire-and-forget: callers do not wait. The message is written as a warning entry with the
        /// runtime type name as its source, and any failure, including a missing activity log
        /// service, is swallowed.
        /// </summary>
        protected async void Log(string message)
        {
            try
            {
                await this.JoinableTaskFactory.SwitchToMainThreadAsync();
                IVsActivityLog log = await this.GetServiceAsync(typeof(SVsActivityLog)) as IVsActivityLog;
                log.LogEntry((uint)__ACTIVITYLOG_ENTRYTYPE.ALE_WARNING, this.GetType().ToString(), message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raises PackageLoaded with empty EventArgs; it is virtual so subclasses can add to or
        /// replace the notification.
        /// </summary>
        protected virtual void OnPackageLoaded()
        {
            if (PackageLoaded != null)
            {
                var args = new EventArgs();
                PackageLoaded(this, args);
            }
        }

      
        protected virtual void OnSolutionOpened(object sender, EventArgs e)
        {
            // Clears both caches so the newly opened solution gets fresh project and distribution
            // lists.
            this.enabledProjects = null;
            this.distributions = null;

            if (this.IsSolutionDistributionSupported)
            {
                // Removing before adding keeps at most one subscription even when several
                // solutions are opened in turn.
                this.sourceControlMonitor.SolutionAddedToSourceControl -= OnSolutionAddedToSourceControl;
                this.sourceControlMonitor.SolutionAddedToSourceControl += OnSolutionAddedToSourceControl;
            }


            // Both usage tracking and notifications are skipped when tracking is disabled or when
            // the shared synchronizer says this open should not be handled.
            if (!this.ShouldTrackProductAndComponentUsed || !SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent)
            {
                return;
            }

            // Tracking runs off the UI thread; TrackAsync results are not awaited, and DteSolution
            // blocks this background task until the main thread provides the solution.
            Task.Run(() =>
            {
                foreach (var tracker in this.CreateProductUsedTrackers())
                {
                    tracker.TrackAsync();
                }

                // The DPL project scan is handed to a SingleInstanceExecutor, and each searcher it
                // yields gets a SafeTracker reporting under the VSE product code.
                var executor = new SingleInstanceExecutor(() =>
                {
                    var dplSearchers = DplProjectSearchersFactory.Create(this.DteSolution);
                    foreach (var dslSearcher in dplSearchers)
                    {
                        var tracker = new SafeTracker(new DplProductUsedTracker(dslSearcher), Telerik.CallHome.OpenAPI.Model.ProductCode.VSE.ToString());
                        tracker.TrackAsync();
                    }
                });

                executor.Execute();
            })
            .ContinueWith(t =>
            {
                this.Log("Error occured while analysing solution: " + t.Exception?.ToString());
                this.handledErrorTracker.TrackHandledError(t.Exception, ProductCode, ErrorCategory.Dpl);
            }, TaskContinuationOptions.OnlyOnFaulted);

            // Notifications are started without waiting for the tracking task.
            LaunchNotificationsIVsTask();
        }

        /// <summary>
        /// Runs a fresh project search on every call instead of using the cache; a null or empty
        /// result gives false.
        /// </summary>
        protected virtual bool CheckEnabledProjectsAvailable()
        {
            var projects = this.GetEnabledProjects();
            return projects != null && projects.Count > 0;
        }

        protected virtual IList<IProjectWrapUIComponents> GetEnabledProjects()
        {
            var searcher = this.GetProjectSearcher();
            return searcher.GetTelerikEnabledProjects();
        }

        /// <summary>
        /// Returns a one-element list whose tracker is wrapped in a SafeTracker with the product
        /// code; subclasses can override it to add trackers.
        /// </summary>
        protected virtual List<ITracker> CreateProductUsedTrackers()
        {
            var searcher = this.GetProjectSearcher();

            var productUsedTracker = new ProductUsedTracker(searcher, this.ProductCode);
            var safeTracker = new SafeTracker(productUsedTracker, this.ProductCode);
            return new List<ITracker>() { safeTracker };
        }

        /// <summary>
        /// Empty hook called as the last step of the initialization try block.
        /// </summary>
        protected virtual void EnsureAssemblyResolveHandled()
        {
        }

        /// <summary>
        /// Empty hook wired to the solution monitor's query-close event.
        /// </summary>
        protected virtual void OnQueryCloseSolution(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends an ErrorReport with the product code, product name and message and an empty final
        /// string.
        /// </summary>
        protected void Report(Exception ex, string message)
        {
            var report = new Telerik.VSX.ErrorReporting.ErrorReport(ex, this.ProductCode, this.ProductName, message, "");
            var reporter = new Telerik.VSX.ErrorReporting.ErrorReporter();
            reporter.Report(report, false);
        }

        /// <summary>
        /// These helpers switch to the main thread because the DTE Document objects they read must
        /// be used there.
        /// </summary>
        protected async Task<string> GetDocumentFullNameAsync(Document document)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
            return document.FullName;
        }

        protected async Task<EnvDTE.Project> GetDocumentProjectAsync(Document document)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
            return document.ProjectItem.ContainingProject;
        }

        /// <summary>
        /// Both the document file and its containing project file must exist on disk. A document
        /// with no project item or project passes null to File.Exists, which returns false, so the
        /// save is ignored.
        /// </summary>
        protected async Task<bool> CheckDocumentIsValidAsync(Document document)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
            return System.IO.File.Exists(document.FullName) && System.IO.File.Exists(document.ProjectItem?.ContainingProject?.FullName);
        }

        /// <summary>
        /// Async void event handler whose work runs in Task.Run. Each helper call hops back to the
        /// main thread, and the saved file is parsed for components whose usage is posted. Any
        /// failure is tracked under the ThirdPartyLicenses category and never reaches the caller.
        /// </summary>
        protected virtual async void DocumentEvents_DocumentSaved(Document document)
        {
            await Task.Run(async () =>
            {
                try
                {
                    if (await CheckDocumentIsValidAsync(document))
                    {
                        var project = await GetDocumentProjectAsync(document);
                        var file = new FileInfo(await GetDocumentFullNameAsync(document));

                        var componentsArgs = ComponentsParserFarctory.Instance.GetComponentArgsParser(project).Parse(file);
                        await Shared.CallHome.Instance.PostComponentUsedAsync(componentsArgs.ToArray());
                    }
                }
                catch(Exception ex)
                {
                    var tracker = new HandledErrorTracker();
                    tracker.TrackHandledError(ex, ProductCode, ErrorCategory.ThirdPartyLicenses);
                }
            });
        }

        /// <summary>
        /// Schedules LaunchNotifications on a background thread through the Visual Studio task
        /// scheduler; the returned IVsTask is not observed by OnSolutionOpened.
        /// </summary>
        private Microsoft.VisualStudio.Shell.Interop.IVsTask LaunchNotificationsIVsTask()
        {
            var scheduler = CachingVSServiceFactory.Instance.GetGlobalService<SVsTaskSchedulerService>() as IVsTaskSchedulerService;
            return VsTaskLibraryHelper.CreateAndStartTask(scheduler, VsTaskRunContext.BackgroundThread, VsTaskLibraryHelper.CreateTaskBody(()=>this.LaunchNotifications()));
        }

        private void LaunchNotifications()
        {
            // Checked again here because this runs later on a background thread, after
            // OnSolutionOpened has returned.
            if (SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent)
            {
                var notificationsViewModel = this.GetOnSolutionOpenedNotifications();
                this.notificationManager.Show(notificationsViewModel);
            }
        }

        /// <summary>
        /// Every enum value becomes an OleMenuCommand that starts hidden, and
        /// MenuCommand_BeforeQueryStatus decides its later state. If the menu command service is
        /// unavailable, no commands are registered.
        /// </summary>
        private async Task CreateCommandsAsync()
        {
            IMenuCommandService mcs  = await this.GetServiceAsync<IMenuCommandService>();
            
            if (mcs != null)
            {
                // Create the command for the menu item.
                var commandIds = (uint[])Enum.GetValues(this.CommandsType);
                foreach (uint commandId in commandIds)
                {
                    CommandID menuCommandID = new CommandID(MainCmdSet, (int)commandId);
                    OleMenuCommand menuCommand = new OleMenuCommand(CommandCallback, menuCommandID);
                    menuCommand.Visible = false;
                    menuCommand.BeforeQueryStatus += MenuCommand_BeforeQueryStatus;
                    mcs.AddCommand(menuCommand);
                }
            }
        }

        /// <summary>
        /// The handlers are attached before Activate so no solution event raised during activation
        /// is missed.
        /// </summary>
        private async Task SubscribeForSolutionEventsAsync()
        {
            this.Solution = await this.GetServiceAsync(typeof(SVsSolution)) as IVsSolution;

            this.solutionMonitor = new SolutionMonitor(this.Solution);
            this.solutionMonitor.AfterBackgroundSolutionLoadComplete += this.OnSolutionOpened;
            this.solutionMonitor.AfterCloseSolution += this.OnSolutionClosed;
            this.solutionMonitor.OnQuerySolutionClose += this.OnQueryCloseSolution;

            this.solutionMonitor.Activate();
        }

        /// <summary>
        /// A failed activation is only tracked under the SourceControl category, so initialization
        /// continues without source control notifications.
        /// </summary>
        private void SubscribeForSourceControlEvents()
        {
            this.sourceControlMonitor = new SourceControlStateMonitor();

            try
            {
                this.sourceControlMonitor.Activate();
            }
            catch(Exception ex)
            {
                var tracker = new HandledErrorTracker();
                tracker.TrackHandledError(ex, ProductCode, ErrorCategory.SourceControl);
            }
        }

        /// <summary>
        /// Blocks the raising thread until the main thread finishes. If the solution is not yet in
        /// source control it returns and keeps the subscription for a later event. Otherwise it
        /// unsubscribes before committing, so the commit runs once until OnSolutionOpened
        /// subscribes again. Failures are only logged.
        /// </summary>
        private void OnSolutionAddedToSourceControl(object sender, EventArgs e)
        {
            try
            {
                ThreadHelper.JoinableTaskFactory.Run(async () => {
                    await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();

                    if (!this.Dte.Solution.GetIsInSourceControl())
                    {
                        return;
                    }

                    this.sourceControlMonitor.SolutionAddedToSourceControl -= OnSolutionAddedToSourceControl;

                    var provider = new Telerik.VSX.Shell.SourceControlProvider();
                    var storage = new TfsSolutionStorage(this.Dte.Solution, this.SolutionDirectory, new Telerik.VSX.Internal.FileSystem.FileOperator(), provider);
                    storage.CommitAllFiles();
                });
            }
            catch (Exception ex)
            {
                this.Log("Failed to add solution distribution to source control." + ex.ToString());
            }
        }

        /// <summary>
        /// Any exception, a missing service or a non-bool property value gives false, so the
        /// already-opened path is then skipped.
        /// </summary>
        private async Task<bool> IsSolutionLoadedAsync()
        {
            bool solutionOpened = false;
            try
            {
                IVsSolution dte7Solution = await this.GetServiceAsync(typeof(SVsSolution)) as IVsSolution;
                object value = null;
                dte7Solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpen, out value);

                if (value is bool)
                {
                    solutionOpened = (bool)value;
                }
            }
            catch
            {
            }

            return solutionOpened;
        }

        /// <summary>
        /// Direct cast of the service: a service of the wrong type throws InvalidCastException, and
        /// a missing reference-type service comes back as null.
        /// </summary>
        private async Task<TService> GetServiceAsync<TService>()
        {
            return (TService)(await this.GetServiceAsync(typeof(TService)));
        }

        private async Task<INotificationViewModel> GetExpiringSubscriptionsNotificationViewModelAsync()
        {
            // The project check runs on the calling thread before the view model is built in a
            // task started by DefaultTaskSchedulerTaskFactory.
            var enabledProjectsAvailable = this.CheckEnabledProjectsAvailable();

            return await DefaultTaskSchedulerTaskFactory.StartNew(()=> {
                var retriever = new SubscriptionNotificationsViewModelRetriever(enabledProjectsAvailable);
                return retriever.GetExpiringSubscriptionsNotificationViewModel();
            });
        }

        private async Task<INotificationViewModel> GetExpiredSubscriptionsNotificationViewModelAsync()
        {
            // Same pattern as the expiring variant, asking the retriever for the expired
            // subscriptions view model.
            var enabledProjectsAvailable = this.CheckEnabledProjectsAvailable();

            return await DefaultTaskSchedulerTaskFactory.StartNew(()=> {
                var retriever = new SubscriptionNotificationsViewModelRetriever(enabledProjectsAvailable);
                return retriever.GetExpiredSubscriptionsNotificationViewModel();
            });          
        }

        private async Task<INotificationViewModel> GetNewerVersionNotificationViewModelAsync()
        {
            // The version data retriever and the project searcher are created inside the task, so
            // their setup also runs off the calling thread.
            var enabledProjectsAvailable = this.CheckEnabledProjectsAvailable();
            return await DefaultTaskSchedulerTaskFactory.StartNew(()=>
            {
                var dataRetriever = this.CreateLocalLatestVersionRetriever();
                var projectSearcher = this.GetProjectSearcher();
                var retriever = new NewerVersionNotificationViewModelRetriever(enabledProjectsAvailable, dataRetriever, projectSearcher);
                return retriever.GetViewModel();
            });
        }

        private async Task<INotificationViewModel> GetTrialToDevNotificationViewModelAsync()
        {
            // Enabled projects are read eagerly, while Distributions, DteSolutionFullPath and the
            // upgrade action are read inside the task. The first may run the distribution search,
            // and the second blocks until the main thread answers.
            var enabledProjects = this.GetEnabledProjects();

            return await DefaultTaskSchedulerTaskFactory.StartNew(()=>
            {
                var retriever = new TrialToDevNotificationViewModelRetriever(
                    this.Distributions,
                    enabledProjects,
                    this.DteSolutionFullPath,
                    this.ProductCode,
                    this.ProductName,
                    this.StartUpgradeWizardAction);

                return retriever.GetViewModel();
            });

            
        }

        private async Task<INotificationViewModel> GetTrialNotificationViewModelAsync()
        {
            // Same inputs as the trial-to-dev builder except the solution path and the upgrade
            // action.
            var enabledProjects = this.GetEnabledProjects();

            return await DefaultTaskSchedulerTaskFactory.StartNew(()=>
            {
                var retriever = new TrialNotificationViewModelRetriever(
                   this.Distributions,
                   enabledProjects,
                   this.ProductCode,
                   this.ProductName);
                return retriever.GetViewModel();
            });
        }

        private async Task<INotificationViewModel> GetNewerLocalVersionNotificationViewModelAsync()
        {
            // Takes the same inputs as the trial-to-dev builder and reads them the same way.
            var enabledProjects = this.GetEnabledProjects();

            return await DefaultTaskSchedulerTaskFactory.StartNew(()=>
            {
                var retriever = new NewerLocalVersionNotificationViewModelRetriever(
                    this.Distributions,
                    enabledProjects,
                    this.DteSolutionFullPath,
                    this.ProductCode,
                    this.ProductName,
                    this.StartUpgradeWizardAction);
                return retriever.GetViewModel();
            });
        }

        private void CommandCallback(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not an OleMenuCommand makes this direct cast throw, which the
                // catch turns into an error report.
                OleMenuCommand command = (OleMenuCommand)sender;
                if (command == null)
                {
                    return;
                }

                // The ID registered in CreateCommandsAsync is cast back to uint and dispatched
                // through the lazily created CommandExecutor.
                uint commandId = (uint)command.CommandID.ID;
                this.CommandExecutor.Execute(commandId);
            }
            catch (Exception ex)
            {
                Report(ex, "Failed to execute command.");
            }
        }

        private void OnSolutionClosed(object sender, EventArgs e)
        {
            // Only this field is cleared on close; the project and distribution caches are reset
            // on the next open instead.
            this.subscriptionNotificationsRetriever = null;
        }

        private void SubscribeRadControlsAssemblyResolver()
        {
            // The resolver is rooted at the directory holding this assembly's file.
            this.radControlsAssemblyResolver = new RadControlsAssemblyResolver(System.IO.Path.GetDirectoryName(typeof(PackageBase).Assembly.Location));
            this.radControlsAssemblyResolver.Subscribe();
        }

        private void UnsubscribeRadControlsAssemblyResolver()
        {
            // A null check is needed because QueryClose can run when SubscribeForEventsAsync never
            // reached this subscription.
            if (this.radControlsAssemblyResolver != null)
            {
                this.radControlsAssemblyResolver.Unsubscribe();
            }
        }

        /// <summary>
        /// On .NET Framework this attribute also lets the catch below receive corrupted-state
        /// exceptions raised while computing command state.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void MenuCommand_BeforeQueryStatus(object sender, EventArgs e)
        {
            try
            {
                OleMenuCommand command = sender as OleMenuCommand;
                if (command != null && this.Dte != null)
                {
                    CommandState commandState = this.CommandStateController.GetCommandState(command, this.Dte);
                    // An unknown state leaves the flags untouched; a command never resolved keeps
                    // the Visible = false set at creation.
                    if (commandState.Unknown)
                    {
                        return;
                    }

                    command.Enabled = commandState.Enabled;
                    command.Visible = commandState.Visible;
                }
            }
            catch (Exception ex)
            {
                this.Log("Failed to query command status: " + ex.ToString());
            }
        }

        /// <summary>
        /// A failure here is only logged, and initialization goes on.
        /// </summary>
        private void TrySuppressLicenseMessage()
        {
            try
            {
                TelerikLicense.SuppressLicenseMessage();
            }
            catch (Exception ex)
            {
                this.Log("Failed to suppress trial message: " + ex.ToString());
            }
        }

        /// <summary>
        /// Reports through a new HandledErrorTracker under the VSE product code with the given
        /// category.
        /// </summary>
        private void TrackHandledError(Exception e, string productCode, ErrorCategory errorCategory)
        {
            var errorTracker = new HandledErrorTracker();
            errorTracker.TrackHandledError(e, Telerik.CallHome.OpenAPI.Model.ProductCode.VSE.ToString(), errorCategory);
        }

        /// <summary>
        /// Same as the overload above, with additional metrics passed to the tracker.
        /// </summary>
        private void TrackHandledError(Exception e, string productCode, ErrorCategory errorCategory, HandledErrorArgs additionalMetrics)
        {
            var errorTracker = new HandledErrorTracker();
            errorTracker.TrackHandledError(e, Telerik.CallHome.OpenAPI.Model.ProductCode.VSE.ToString(), errorCategory, additionalMetrics);
        }

        #endregion

    }
}
