/*
 * Builds the online update notification. When enabled projects exist and the online-update
 * settings say a check is due, it fetches the latest release from the products service, fills in
 * its release notes link and compares it with the newest local version. A newer online release
 * yields a notification whose accept action starts acquiring that release, and any interaction
 * saves the online-check state. Every other outcome, including any exception, yields a dummy
 * model.
 */
using System;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Helpers.AutoUpdateSettingsManagement;
using Telerik.VSX.LatestVersionProcessing;
using Telerik.VSX.LatestVersionProcessing.UI;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.WebServices;
using Telerik.VSX.WebServices.DownloadsService.DataModels;

namespace Telerik.VSX.NotificationRetrievers
{
    public class NewerVersionNotificationViewModelRetriever
    {
        private readonly bool enabledProjectsAvailable;
        private readonly LocalLatestVersionRetriever localLatestVersionRetriever;
        private readonly OnlineUpdateSettings onlineUpdateSettings;
        private readonly ProductsService productsService;

        private NewerVersionNotificationViewModel newerVersionViewModel;

        /// <summary>
        /// The default settings are derived from the local retriever's user settings and product
        /// code together with the shared update check settings.
        /// </summary>
        public NewerVersionNotificationViewModelRetriever(bool enabledProjectsAvailable, LocalLatestVersionRetriever localLatestVersionRetriever)
            : this(
                enabledProjectsAvailable,
                localLatestVersionRetriever,
                ProductsService.Instance,
                new OnlineUpdateSettings(localLatestVersionRetriever.UserSettings, UpdateCheckSettings.Instance, localLatestVersionRetriever.ProductInfo.ProductCode))
        {
        }

        public NewerVersionNotificationViewModelRetriever(bool enabledProjectsAvailable, LocalLatestVersionRetriever localLatestVersionRetriever, ProductsService productsService, OnlineUpdateSettings onlineUpdateSettings)
        {
            this.enabledProjectsAvailable = enabledProjectsAvailable;
            this.localLatestVersionRetriever = localLatestVersionRetriever;
            this.productsService = productsService;
            this.onlineUpdateSettings = onlineUpdateSettings;
        }

        public INotificationViewModel GetViewModel()
        {
            // Without enabled projects, no online request is made at all.
            if (!enabledProjectsAvailable)
            {
                return new DummyNotificationViewModel();
            }

            // Network, lookup and parse failures all fall through to the dummy model below.
            try
            {
                var info = localLatestVersionRetriever.ProductInfo;
                var userSettings = localLatestVersionRetriever.UserSettings;
                if (onlineUpdateSettings.CheckShouldCheckForOnlineUpdates())
                {
                    var latestVersion = GetRelease(
                      info.ProductCode,
                      userSettings.ShouldUseInternalBuilds,
                      userSettings.ShouldUseBetaReleases);

                    var localLatestVersion = localLatestVersionRetriever.GetLatestLocalVersion();
                    // The semantic version string must parse as a System.Version. A suffix such as
                    // "-beta" makes the constructor throw, and the catch then returns the dummy
                    // model. For example, local 2020.1.218 against "2020.2.1" shows the
                    // notification.
                    if (localLatestVersion < new Version(latestVersion.Version.SemanticVersion))
                    {
                        var latestReleaseAsyncAction = GetLatestReleaseAsyncAction(latestVersion);

                        newerVersionViewModel = new NewerVersionNotificationViewModel(
                            info.ProductCode,
                            info.ProductName,
                            info.UpdateAvailableMessageTitle,
                            info.UpdateAvailableMessage,
                            latestVersion.Version.SemanticVersion,
                            latestVersion.ReleaseNotesUrl,
                            latestReleaseAsyncAction);

                        newerVersionViewModel.InteractionOccurred += onlineUpdateSettings.SaveShouldCheckForOnlineUpdates;

                        return newerVersionViewModel;
                    }
                }
            }
            catch
            {
            }

            return new DummyNotificationViewModel();
        }

        /// <summary>
        /// Creates the acquirer now but returns its GetLatestReleaseAsync as a delegate, so
        /// acquisition starts only when the action is invoked. The method is virtual so a subclass
        /// can substitute the action.
        /// </summary>
        protected virtual Action GetLatestReleaseAsyncAction(Release release)
        {
            var acquirer = LatestVersionAcquirer.Create(localLatestVersionRetriever.ProductInfo, release);
            return acquirer.GetLatestReleaseAsync;
        }

        private Release GetRelease(string productCode, bool shouldUseInternalBuilds, bool shouldUseBetaReleases)
        {
            // A null release makes the release notes setter throw, and GetViewModel's catch turns
            // that into the dummy model.
            var release = productsService.GetLatestVersion(productCode, shouldUseInternalBuilds, shouldUseBetaReleases);
            var releaseNotesSetter = new ReleaseNotesSetter();
            releaseNotesSetter.TrySetReleaseNotesUrl(release);

            return release;
        }
    }
}
