using System;
using System.Collections.Generic;
using Telerik.VSX.Notifications.Models;
using Telerik.VSX.Notifications.Models.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Lists the expiring subscriptions; shown only when there is at least one. Accepting opens the
    /// renewal page.
    /// </summary>
    public class ExpiringSubscriptionsNotificationViewModel : SubscriptionsNotificationViewModelBase
    {
        public ExpiringSubscriptionsNotificationViewModel(IList<SubscriptionExpirationModel> subscriptions, Action openRenewalPageAction)
            : base(subscriptions, openRenewalPageAction)
        {
        }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.SubscriptionExpiring;
            }
        }
    }
}
