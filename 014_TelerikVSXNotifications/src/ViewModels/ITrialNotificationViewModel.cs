using Telerik.VSX.Notifications.ViewModels.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Trial notification that also names its product for display.
    /// </summary>
    public interface ITrialNotificationViewModel : INotificationViewModel
    {
        // Gets the name of the product that this trial notification is corresponding to.
        string ProductName { get; }
    }
}
