/*
 * Trial notification of one product: it exposes the product name for the view, reports the Trial
 * type, and on accept runs the purchase-page action when one is given.
 */
using System;
using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// The projects use the latest trial; accepting opens the purchase page.
    /// </summary>
    public class TrialNotificationViewModel : NotificationViewModelBase, ITrialNotificationViewModel
    {
        private readonly Action openPurchasePageAction;

        public TrialNotificationViewModel(string productCode, string productName, Action openPurchasePageAction)
            : base(productCode)
        {
            this.ProductName = productName;
            this.openPurchasePageAction = openPurchasePageAction;
        }

        public string ProductName { get; private set; }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.Trial;
            }
        }

        protected override void OnAccept()
        {
            // With a null action, accepting still raises InteractionOccurred and Accepted from the
            // base.
            this.openPurchasePageAction?.Invoke();
        }
    }
}
