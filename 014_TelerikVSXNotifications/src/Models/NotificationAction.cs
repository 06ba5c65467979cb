namespace Telerik.VSX.Notifications.Models
{
    // Represents the action executed based on user clicking a button related to subscription, trial, or updates notification.
    public enum NotificationAction
    {
        // Indicates user did not clicked on the notification action - for example clicked on Try, Install, etc.
        NotUsed = 0,

        // Indicates user clicked on the notification action - for example clicked on Try, Install, etc.
        Used = 1,
    }
}
