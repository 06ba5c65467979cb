using System;
using System.Windows.Input;

using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels.Immutable
{
    // Base interface for any notification that may be displayed to user.
    public interface INotificationViewModel
    {
        /// <summary>
        /// Raised when the user accepts the notification through AcceptCommand.
        /// </summary>
        event EventHandler Accepted;

        /// <summary>
        /// Raised when the user dismisses the notification through DismissCommand.
        /// </summary>
        event EventHandler Dismissed;

        // This event is related to display logic and it notifies the user has engaged with the notification and NotificationsForm should no longer auto close.
        event Action InteractionOccurred;

        // Gets the productCode associated with the notification (typically product for which the current notification is warning the user).
        string ProductCode { get; }

        // Gets whether the notification should be shown to the user.
        // According to different user settings, some notifications may be suppressed from showing.
        bool ShouldShow { get; }

        // Gets the notification type of the current notification (trial to dev, newer version, etc.)
        NotificationType Type { get; }

        // Gets the command being invoked when user clicks a button for accepting (acknowledging) the notification.
        ICommand AcceptCommand { get; }

        // Gets the command being invoked when user clicks a button for dismissing the notification.
        ICommand DismissCommand { get; }

        /// <summary>
        /// Marks the user as engaged so the form stops closing on its own; raises
        /// InteractionOccurred.
        /// </summary>
        void SetInteracted();
    }
}
