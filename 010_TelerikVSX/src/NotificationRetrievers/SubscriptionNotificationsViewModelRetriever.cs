/*
 * Produces the expiring-subscription and expired-subscription notifications, each only when at
 * least one enabled project exists. Each view model receives the manager's current remainders and
 * an action that opens the renewals page through a tracking link starter. Interacting with a view
 * model makes the manager save the corresponding remainders.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Notifications.Serialization.SubscriptionManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.SubscriptionManagement;
using Telerik.VSX.Tracking.URL;

namespace Telerik.VSX.NotificationRetrievers
{
    internal class SubscriptionNotificationsViewModelRetriever
    {
        private readonly SubscriptionNotificationManager subscriptionNotificationManager;
        private readonly ILinkStarter linkStarter;
        private readonly bool enabledProjectsExist;

        /// <summary>
        /// The default constructor wires the manager to the shared license check settings.
        /// </summary>
        public SubscriptionNotificationsViewModelRetriever(IList<IProjectWrapUIComponents> enabledProjects)
            : this(
                enabledProjects,
                new SubscriptionNotificationManager(LicenseCheckSettings.Instance),
                new TrackableLinkStarter("UrlOpened", "VSExtensions"))
        {
        }

        public SubscriptionNotificationsViewModelRetriever(
            IList<IProjectWrapUIComponents> enabledProjects,
            SubscriptionNotificationManager subscriptionNotificationManager,
            ILinkStarter linkStarter)
        {
            // A null list and an empty list are treated the same way. The answer is fixed at
            // construction, and the list itself is not kept.
            this.enabledProjectsExist = enabledProjects != null && enabledProjects.Count > 0;
            this.subscriptionNotificationManager = subscriptionNotificationManager;
            this.linkStarter = linkStarter;
        }

        public INotificationViewModel GetExpiringSubscriptionsNotificationViewModel()
        {
            if (this.enabledProjectsExist)
            {
                // Building the action does not open anything; the page opens only when the view
                // model invokes it.
                var trackUrlOpenedAction = this.GetTrackUrlOpenedAction();
                var renewNotificationViewModel = new ExpiringSubscriptionsNotificationViewModel(
                    this.subscriptionNotificationManager.ExpiringSubscriptionRemainders,
                    trackUrlOpenedAction);
                // Subscribing the save method means each interaction persists the expiring
                // remainders.
                renewNotificationViewModel.InteractionOccurred += this.subscriptionNotificationManager.SaveExpiringSubscriptionRemainders;

                return renewNotificationViewModel;
            }

            return new DummyNotificationViewModel();
        }

        public INotificationViewModel GetExpiredSubscriptionsNotificationViewModel()
        {
            if (this.enabledProjectsExist)
            {
                var trackUrlOpenedAction = this.GetTrackUrlOpenedAction();
                var renewedNotificationViewModel = new ExpiredSubscriptionsNotificationViewModel(
                    this.subscriptionNotificationManager.ExpiredSubscriptionRemainders, 
                    trackUrlOpenedAction);
                // The expired case saves its own set of remainders, separate from the expiring
                // case.
                renewedNotificationViewModel.InteractionOccurred += this.subscriptionNotificationManager.SaveExpiredSubscriptionRemainders;

                return renewedNotificationViewModel;
            }

            return new DummyNotificationViewModel();
        }

        /// <summary>
        /// Both notifications share one fixed renewal page.
        /// </summary>
        private Action GetTrackUrlOpenedAction()
        {
            return () =>
            this.linkStarter.Start("https://www.vendor.example/account/renewals-upgrades.aspx");
        }
    }
}
