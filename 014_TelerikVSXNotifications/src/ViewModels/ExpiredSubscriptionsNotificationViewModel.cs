using System;
using System.Collections.Generic;
using Telerik.VSX.Notifications.Models;
using Telerik.VSX.Notifications.Models.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Lists the expired subscriptions; shown only when there is at least one. Accepting opens the
    /// renewal page.
    /// </summary>
    public class ExpiredSubscriptionsNotificationViewModel : SubscriptionsNotificationViewModelBase
    {
        public ExpiredSubscriptionsNotificationViewModel(IList<SubscriptionExpirationModel> subscriptions, Action openRenewalPageAction)
            : base(subscriptions, openRenewalPageAction)
        {
        }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.SubscriptionExpired;
            }
        }
    }
}
