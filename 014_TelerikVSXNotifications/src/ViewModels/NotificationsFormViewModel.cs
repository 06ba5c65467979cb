/*
 * Sorting uses the NotificationType enum values, and OrderBy keeps the given order among
 * notifications of the same type. Each notification's Accepted and Dismissed events go to one
 * handler, which unsubscribes before removing it. An empty list has nothing to handle, so it never
 * requests closing by itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.VSX.Notifications.ViewModels.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// The notifications shown together, in NotificationType order. A notification the user
    /// accepts or dismisses leaves the list; the form asks to close when none is left.
    /// </summary>
    public class NotificationsFormViewModel
    {
        public NotificationsFormViewModel(IList<INotificationViewModel> notifications)
        {
            this.Notifications = new ObservableCollection<INotificationViewModel>(notifications.OrderBy(n => n.Type));
            foreach (var notification in this.Notifications.ToList())
            {
                notification.Accepted += this.OnNotificationHandled;
                notification.Dismissed += this.OnNotificationHandled;
            }
        }

        public event Action RequestClose;

        public ObservableCollection<INotificationViewModel> Notifications { get; private set; }

        public bool? DialogResult { get; private set; }

        public void Close()
        {
            this.RequestClose?.Invoke();
        }

        private void OnNotificationHandled(object sender, EventArgs e)
        {
            var notification = (INotificationViewModel)sender;
            // Unsubscribing first means a second Accepted or Dismissed from the same notification
            // is no longer heard and cannot remove anything twice.
            notification.Accepted -= this.OnNotificationHandled;
            notification.Dismissed -= this.OnNotificationHandled;
            this.Notifications.Remove(notification);

            if (this.Notifications.Count == 0)
            {
                // Only this path sets DialogResult; a direct Close call leaves it null.
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
