/*
 * Adds an online update check to the distribution chooser. The first read of NewerVersionAvailable
 * starts one background task. When there is an internet connection, that task asks the products
 * service for the latest release and compares its version with the first local distribution that
 * passes the update-checker filter. If the server version is newer, the task raises the flag and
 * queues a download command at the top of Items through the dispatcher. Running that command
 * fetches the release through a latest-version acquirer, then invalidates the cached distributions
 * and clears the flag; with no connection it shows a warning instead.
 */
using System;
using System.Threading.Tasks;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.LatestVersionProcessing;
using Telerik.VSX.LatestVersionProcessing.UI;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices;
using Telerik.VSX.WizardFramework;

namespace Telerik.VSX.ViewModels
{
    internal abstract class UpdatableDistributionChooserViewModelBase<T>
        : DistributionChooserViewModelBase<T>
        where T : class, IDistributionToken
    {
        private const string NoInternetAccessMessage = "Download could not start because you have no internet access. Please check your internet connection.";
        private const string NoInternetAccessTitle = "No Internet Access";
        private readonly ProductsService productVersionServiceWrapper;
        private readonly IInternetConnectionChecker internetChecker;
        private readonly MessageBoxHelper messageBoxHelper;
        private readonly IVSDispatcher dispatcher;
        private readonly WizardContextUIComponentsBase wizardContext;
        private CompositeFilter<DistributionToken> updateCheckerDistributionFilter;

        private bool newerVersionAvailable;
        private DelegateCommand downloadDistributionCommand;
        private WebServices.DownloadsService.DataModels.Release latestPublicRelease;

        /// <summary>
        /// The default constructor builds its own helpers and uses the shared products service.
        /// </summary>
        public UpdatableDistributionChooserViewModelBase(WizardContextUIComponentsBase context)
            : this(context, new MessageBoxHelper(), ProductsService.Instance, new InternetConnectionChecker(), new VSDispatcher.VSDispatcher())
        {
        }
        /// <summary>
        /// Guards creation of the update task, so concurrent readers of NewerVersionAvailable start
        /// at most one task.
        /// </summary>
        private object syncLock = new object();
        public UpdatableDistributionChooserViewModelBase(
            WizardContextUIComponentsBase context,
            MessageBoxHelper messageBoxHelper,
            ProductsService productVersionServiceWrapper,
            IInternetConnectionChecker internetChecker,
            IVSDispatcher dispatcher)
            : base(context)
        {
            this.productVersionServiceWrapper = productVersionServiceWrapper;
            this.internetChecker = internetChecker;
            this.wizardContext = context;
            this.messageBoxHelper = messageBoxHelper;
            this.dispatcher = dispatcher;
        }

        public Task RetrieveLatestVersionTask { get; private set; }

        public bool NewerVersionAvailable
        {
            get
            {
                // Reading the flag is what starts the check; the flag stays false until the
                // background task sets it.
                TryRetrieveLatestVersion();

                return this.newerVersionAvailable;
            }
            private set
            {
                // Notifies only on a real change; the background task sets this from its worker
                // thread.
                if (this.newerVersionAvailable != value)
                {
                    this.newerVersionAvailable = value;
                    base.RaisePropertyChanged("NewerVersionAvailable");
                }
            }
        }

        public DelegateCommand DownloadDistributionCommand
        {
            get
            {
                if (this.downloadDistributionCommand == null)
                {
                    this.downloadDistributionCommand = new DelegateCommand((o) => this.DownloadDistribution());
                }

                return this.downloadDistributionCommand;
            }
        }

        private CompositeFilter<DistributionToken> UpdateCheckerDistributionFilter
        {
            get
            {
                if (this.updateCheckerDistributionFilter == null)
                {
                    this.updateCheckerDistributionFilter = CreateUpdateCheckerDistributionFilter();
                }

                return this.updateCheckerDistributionFilter;
            }
        }

        protected virtual ILatestVersionAcquirer CreateLatestVersionAcquirer()
        {
            // Passes the release stored by the background task, which is still null if that task
            // has not stored one.
            return LatestVersionAcquirer.Create(WizardContext.ProductInfo, latestPublicRelease);
        }

        protected virtual CompositeFilter<DistributionToken> CreateUpdateCheckerDistributionFilter()
        {
            return new UpdateCheckerAssemblyFilter();
        }

        private void TryRetrieveLatestVersion()
        {
            // The outer test skips the lock once a task exists; the inner test stops two threads
            // that both saw null from each starting a task.
            if (this.RetrieveLatestVersionTask == null)
            {
                lock (syncLock)
                {
                    if (this.RetrieveLatestVersionTask == null)
                    {
                        this.RetrieveLatestVersionTask = this.RetrieveLatestVersion();
                    }
                }

            }
        }

        private bool TryGetLatestVersionOnline()
        {
            ILatestVersionAcquirer acquirer = this.CreateLatestVersionAcquirer();
            return acquirer.TryGetLatestRelease();
        }

        private Version GetLatestVersionOnClient()
        {
            var filteredItems = this.UpdateCheckerDistributionFilter.GetFilteredItems(this.AllDistributions);
            // A new Version() is 0.0, so with no filtered local distribution any server version
            // counts as newer.
            var result = new Version();
            if (filteredItems.Count > 0)
            {
                // The first filtered item is taken as the local latest, so the result depends on
                // the filter's ordering.
                result = filteredItems[0].Version;
            }
            return result;
        }

        private void DownloadDistribution()
        {
            if (this.internetChecker.CheckIsConnectedToInternet())
            {
                // Only a successful fetch reloads the list and hides the download offer; after a
                // failure the command stays available.
                if (this.TryGetLatestVersionOnline())
                {
                    this.InvalidateDistributions();
                    this.NewerVersionAvailable = false;
                }
            }
            else
            {
                this.messageBoxHelper.ShowWarning(NoInternetAccessMessage, NoInternetAccessTitle);
            }
        }

        private Task RetrieveLatestVersion()
        {
            return Task.Factory.StartNew(() =>
            {
                // When offline, the task ends quietly and the flag stays false.
                if (!this.internetChecker.CheckIsConnectedToInternet())
                {
                    return;
                }

                latestPublicRelease = this.productVersionServiceWrapper.GetLatestVersion(
                    this.wizardContext.ProductInfo.ProductCode, 
                    this.wizardContext.Configuration.UserSettings.ShouldUseInternalBuilds, 
                    this.wizardContext.Configuration.UserSettings.ShouldUseBetaReleases);

                // The semantic version string is parsed by System.Version, which expects two to
                // four numeric parts, such as "1.2.3".
                Version latestVersionOnServer = new Version(this.latestPublicRelease.Version.SemanticVersion);

                Version latestVersionOnClient = this.GetLatestVersionOnClient();
                if (latestVersionOnClient < latestVersionOnServer)
                {
                    this.NewerVersionAvailable = true;
                    AddDownloadCommand(latestPublicRelease.Version.Title);
                }
            });
        }

        private void AddDownloadCommand(string latestVersionOnServer)
        {
            var command = new CommandViewModel()
            {
                Name=String.Format("DOWNLOAD {0}", latestVersionOnServer),
                Command = this.DownloadDistributionCommand
            };

            // Items is bound to the UI, so the insert goes through the dispatcher instead of the
            // task's thread; index 0 puts the command first in the list.
            dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Items.Insert(0, command);
                }));
        }
    }
}
