// Stand-in for Telerik.WebSite.DataContracts.Subscription.SubscriptionRemainder of the vendor's
// website data contracts: one subscription of the user and when it ends.
using System;

namespace Telerik.WebSite.DataContracts.Subscription
{
    public class SubscriptionRemainder
    {
        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
