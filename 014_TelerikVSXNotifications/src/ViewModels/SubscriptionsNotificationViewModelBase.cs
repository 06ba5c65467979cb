/*
 * Base for notifications that list subscriptions under the fixed product code VSExtensions. A null
 * list is replaced by an empty one, so ShouldShow is then false. Accepting runs the renewal-page
 * action when one is set.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Notifications.Models.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Lists subscriptions; shown only when there is at least one. Accepting opens the renewal page.
    /// </summary>
    public abstract class SubscriptionsNotificationViewModelBase : NotificationViewModelBase
    {
        private const string SubscriptionsProductCode = "VSExtensions";

        private readonly Action openRenewalPageAction;

        protected SubscriptionsNotificationViewModelBase(IList<SubscriptionExpirationModel> subscriptions, Action openRenewalPageAction)
            : base(SubscriptionsProductCode)
        {
            // Replacing null lets ShouldShow read Count without a null check.
            this.Subscriptions = subscriptions ?? new List<SubscriptionExpirationModel>();
            this.openRenewalPageAction = openRenewalPageAction;
        }

        public IList<SubscriptionExpirationModel> Subscriptions { get; private set; }

        public override bool ShouldShow
        {
            get
            {
                return this.Subscriptions.Count > 0;
            }
        }

        protected override void OnAccept()
        {
            // A null action leaves accepting with only the base steps.
            this.openRenewalPageAction?.Invoke();
        }
    }
}
