/*
 * Notification of a newer online release of one product. It carries the title, message, release
 * notes URL and a version model for the view, and accepting runs the action that gets the latest
 * release.
 */
using System;
using Telerik.VSX.Notifications.Models;
using Telerik.VSX.Notifications.Models.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// A newer release is online; accepting starts getting it.
    /// </summary>
    public class NewerVersionNotificationViewModel : NotificationViewModelBase
    {
        private readonly Action getLatestReleaseAction;

        public NewerVersionNotificationViewModel(
            string productCode,
            string productName,
            string title,
            string message,
            string version,
            string releaseNotesUrl,
            Action getLatestReleaseAction)
            : base(productCode)
        {
            this.ProductName = productName;
            this.Title = title;
            this.Message = message;
            // Built from the product name and the new version string, so the view reads both from
            // one model.
            this.NewerVersion = new NewerVersionModel(productName, version);
            this.ReleaseNotesUrl = releaseNotesUrl;
            this.getLatestReleaseAction = getLatestReleaseAction;
        }

        public string ProductName { get; private set; }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public NewerVersionModel NewerVersion { get; private set; }

        public string ReleaseNotesUrl { get; private set; }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.NewerVersion;
            }
        }

        protected override void OnAccept()
        {
            // A null action makes accepting do nothing beyond the base steps, which still raise
            // InteractionOccurred and Accepted.
            this.getLatestReleaseAction?.Invoke();
        }
    }
}
