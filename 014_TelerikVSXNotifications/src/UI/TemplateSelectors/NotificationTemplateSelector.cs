/*
 * Chooses the data template for each notification in the form by its NotificationType, using seven
 * template properties assigned from XAML. An item that does not implement INotificationViewModel
 * throws ArgumentException. Each type other than Unknown has its own property. Unknown, any value
 * without a case, or a property that was never set all return null.
 */
using System;

using Telerik.VSX.Notifications.ViewModels.Immutable;

using System.Windows;
using System.Windows.Controls;

namespace Telerik.VSX.Notifications.UI.TemplateSelectors
{
    public class NotificationTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NewerVersionNotificationTemplate { get; set; }

        public DataTemplate ExpiringSubscriptionsNotificationTemplate { get; set; }

        public DataTemplate ExpiredSubscriptionsNotificationTemplate { get; set; }

        public DataTemplate TrialNotificationTemplate { get; set; }

        public DataTemplate TrialToDevNotificationTemplate { get; set; }

        public DataTemplate NewerLocalVersionNotificationTemplate { get; set; }

        public DataTemplate AggregatedTrialNotificationTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            INotificationViewModel notification = item as INotificationViewModel;
            if (notification == null)
            {
                throw new ArgumentException("Item must implement INotificationViewModel.");
            }

            DataTemplate result = null;

            // The enum's declared order plays no part here. A NotificationType added without its
            // own case falls through and gets a null template.
            switch (notification.Type)
            {
                case Models.NotificationType.SubscriptionExpired:
                    result = ExpiredSubscriptionsNotificationTemplate;
                    break;

                case Models.NotificationType.SubscriptionExpiring:
                    result = ExpiringSubscriptionsNotificationTemplate;
                    break;

                case Models.NotificationType.Trial:
                    result = TrialNotificationTemplate;
                    break;

                case Models.NotificationType.NewerVersion:
                    result = NewerVersionNotificationTemplate;
                    break;

                case Models.NotificationType.TrialToDev:
                    result = TrialToDevNotificationTemplate;
                    break;

                case Models.NotificationType.NewerLocalVersion:
                    result = NewerLocalVersionNotificationTemplate;
                    break;

                case Models.NotificationType.AggregatedTrial:
                    result = AggregatedTrialNotificationTemplate;
                    break;
            }

            return result;
        }
    }
}
