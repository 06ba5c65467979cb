/*
 * Picks one of three XAML-assigned templates for a SubscriptionExpirationModel according to its
 * DaysRemaining. Any other item type, or a negative day count, throws ArgumentException instead of
 * falling back to a default.
 */
using System;

using Telerik.VSX.Notifications.Models.Immutable;

using System.Windows;
using System.Windows.Controls;

namespace Telerik.VSX.Notifications.UI.TemplateSelectors
{
    public class ExpiringSubscriptionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OneDayLeftTemplate { get; set; }

        public DataTemplate SeveralDaysLeftTemplate { get; set; }

        public DataTemplate ZeroDaysLeftTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var subscription = item as SubscriptionExpirationModel;
            if (subscription == null)
            {
                throw new ArgumentException("Item must be SubscriptionExpirationModel.");
            }

            if (subscription.DaysRemaining < 0)
            {
                throw new ArgumentException("Subscription expiration days remaining must be a positive integer value.");
            }

            DataTemplate result = null;

            // Example: 0 gives ZeroDaysLeftTemplate, 1 gives OneDayLeftTemplate, and 2 or 30 give
            // SeveralDaysLeftTemplate. If the chosen property was never set, the method returns
            // null.
            switch (subscription.DaysRemaining)
            {
                case 0:
                    result = ZeroDaysLeftTemplate;
                    break;

                case 1:
                    result = OneDayLeftTemplate;
                    break;

                default:
                    result = SeveralDaysLeftTemplate;
                    break;
            }

            return result;
        }
    }
}
