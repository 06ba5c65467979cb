namespace Telerik.VSX.Notifications.Models
{
    /// <summary>
    /// Values are ordered by priority and may be stored or compared, so add new values only at the
    /// end.
    /// </summary>
    public enum NotificationType
    {
        // (For reference and compatibility only) do not use.
        Unknown = 0,

        // Ordered hierarchically - avoid changing.

        NewerLocalVersion,

        TrialToDev,

        NewerVersion,

        SubscriptionExpired,

        SubscriptionExpiring,

        Trial,

        AggregatedTrial,
    }
}
