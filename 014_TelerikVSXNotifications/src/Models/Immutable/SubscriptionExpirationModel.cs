/*
 * Holds a subscription name and its remaining days, fixed at construction.
 * ExpiringSubscriptionTemplateSelector chooses a template from DaysRemaining.
 */
namespace Telerik.VSX.Notifications.Models.Immutable
{
    public class SubscriptionExpirationModel
    {
        public SubscriptionExpirationModel(string name, int daysRemaining)
        {
            this.Name = name;
            this.DaysRemaining = daysRemaining;
        }

        public string Name { get; private set; }

        public int DaysRemaining { get; private set; }
    }
}
