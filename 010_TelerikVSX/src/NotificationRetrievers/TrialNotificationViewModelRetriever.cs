/*
 * Decides whether to show the trial notification for a product. It appears only when the trial
 * check for the product code has expired and some enabled project references a trial main assembly
 * for which every distribution kept by a minimum-version filter is also a trial. Interacting with
 * it saves the trial check. The notification's action opens the product's page, taken from the URL
 * repository, through a tracking link starter; by default the repository is the purchase page
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Helpers.AutoUpdateSettingsManagement;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.Tracking.URL;

namespace Telerik.VSX.NotificationRetrievers
{
    public class TrialNotificationViewModelRetriever
    {
        private readonly IList<DistributionToken> availableDistributions;
        private readonly IList<IProjectWrapUIComponents> enabledProjects;
        private readonly string productCode;
        private readonly string productName;
        private readonly UrlRepositoryBase urlRepository;
        private readonly ILinkStarter linkStarter;
        private readonly TrialNotificationManager trialNotificationManager;

        public TrialNotificationViewModelRetriever(
            IList<DistributionToken> availableDistributions,
            IList<IProjectWrapUIComponents> enabledProjects,
            string productCode,
            string productName)
            : this(
                availableDistributions,
                enabledProjects,
                productCode,
                productName,
                new TrackableLinkStarter("UrlOpened", productCode),
                new PurchasePageUrlRepository(),
                new TrialNotificationManager())
        {
        }

        public TrialNotificationViewModelRetriever(
            IList<DistributionToken> availableDistributions,
            IList<IProjectWrapUIComponents> enabledProjects,
            string productCode,
            string productName,
            ILinkStarter linkStarter,
            UrlRepositoryBase urlRepository,
            TrialNotificationManager trialNotificationManager)
        {
            this.availableDistributions = availableDistributions;
            this.enabledProjects = enabledProjects;
            this.productCode = productCode;
            this.productName = productName;
            this.linkStarter = linkStarter;
            this.urlRepository = urlRepository;
            this.trialNotificationManager = trialNotificationManager;
        }

        public INotificationViewModel GetViewModel()
        {
            // Any evaluates projects lazily and stops at the first match, and it runs only when
            // the trial check has expired.
            if (trialNotificationManager.IsTrialCheckExpired(productCode) && enabledProjects.Any(p => CheckLatestTrialIsUsed(p)))
            {
                var trackUrlOpenedAction = GetTrackUrlOpenedAction();
                var trialNotificationViewModel = new TrialNotificationViewModel(productCode, productName, trackUrlOpenedAction);
                trialNotificationViewModel.InteractionOccurred += () =>
                {
                    trialNotificationManager.SaveTrialCheck(productCode);
                };

                return trialNotificationViewModel;
            }

            return new DummyNotificationViewModel();
        }

        private bool CheckLatestTrialIsUsed(IProjectWrapUIComponents project)
        {
            // Projects without a main reference, and non-trial assemblies below, never trigger the
            // notification.
            var mainReference = project.GetMainAssemblyReference();
            if (mainReference == null)
            {
                return false;
            }

            var assembly = mainReference.GetAssemblyReference();
            if (assembly.Trial)
            {
                // The project's assembly version is the filter's minimum, so only distributions
                // the filter keeps relative to that version are judged.
                var filterer = new MinimumVersionDistributionFilterer(assembly.AssemblyName.Version);
                var filteredVersions = filterer.GetFilteredItems(availableDistributions);

                // All is true on an empty result, so a trial project with no distribution left
                // after filtering still counts. A single non-trial distribution among the results
                // makes it false.
                return filteredVersions.All(d => d.Configuration == DistributionConfiguration.Trial);
            }

            return false;
        }
        
        private Action GetTrackUrlOpenedAction()
        {
            // The URL is looked up once, here, when the notification is built, and the action that
            // opens it captures it.
            var url = this.urlRepository.GetUrl(this.productCode);
            return () => this.linkStarter.Start(url);
        }
    }
}
