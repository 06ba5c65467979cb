/*
 * Each notification exposes AcceptCommand and DismissCommand. Running either first raises
 * InteractionOccurred; accepting then runs the subclass's OnAccept, and last Accepted or Dismissed
 * is raised. Listeners such as NotificationsFormViewModel remove the notification on those last
 * events, so they only see it after its action has run.
 */
using System;
using System.Windows.Input;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Notifications.Models;
using Telerik.VSX.Notifications.ViewModels.Immutable;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// Shared behaviour of the notifications: accepting runs the notification's own action,
    /// dismissing does nothing more, and both count as the user having interacted with it.
    /// </summary>
    public abstract class NotificationViewModelBase : INotificationViewModel
    {
        private readonly ICommand acceptCommand;
        private readonly ICommand dismissCommand;

        protected NotificationViewModelBase(string productCode)
        {
            this.ProductCode = productCode;
            // Both commands ignore their parameter.
            this.acceptCommand = new DelegateCommand(o => this.Accept());
            this.dismissCommand = new DelegateCommand(o => this.Dismiss());
        }

        public event EventHandler Accepted;

        public event EventHandler Dismissed;

        public event Action InteractionOccurred;

        public string ProductCode { get; private set; }

        public virtual bool ShouldShow
        {
            get
            {
                return true;
            }
        }

        public abstract NotificationType Type { get; }

        public ICommand AcceptCommand
        {
            get
            {
                return this.acceptCommand;
            }
        }

        public ICommand DismissCommand
        {
            get
            {
                return this.dismissCommand;
            }
        }

        /// <summary>
        /// Public, so interaction can be marked without accepting or dismissing; it only raises
        /// InteractionOccurred.
        /// </summary>
        public void SetInteracted()
        {
            this.InteractionOccurred?.Invoke();
        }

        protected abstract void OnAccept();

        private void Accept()
        {
            // Raised before OnAccept, so the interaction is recorded even when the action throws,
            // although Accepted is then not raised.
            this.SetInteracted();
            this.OnAccept();
            this.Accepted?.Invoke(this, EventArgs.Empty);
        }

        private void Dismiss()
        {
            this.SetInteracted();
            this.Dismissed?.Invoke(this, EventArgs.Empty);
        }
    }
}
