/*
 * A notification that never shows: it has no product code, reports the Unknown type, and accepting
 * does nothing of its own.
 */
using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Stands for "nothing to tell": it is never shown.
    /// </summary>
    public class DummyNotificationViewModel : NotificationViewModelBase
    {
        /// <summary>
        /// Passing null leaves ProductCode null.
        /// </summary>
        public DummyNotificationViewModel()
            : base(null)
        {
        }

        public override bool ShouldShow
        {
            get
            {
                return false;
            }
        }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.Unknown;
            }
        }

        protected override void OnAccept()
        {
        }
    }
}
