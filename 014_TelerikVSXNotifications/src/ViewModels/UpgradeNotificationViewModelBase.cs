using System;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// A local distribution can replace the one the projects use; accepting starts the upgrade
    /// wizard.
    /// </summary>
    public abstract class UpgradeNotificationViewModelBase : NotificationViewModelBase
    {
        private readonly Action startUpgradeWizardAction;

        protected UpgradeNotificationViewModelBase(string productCode, string productName, Action startUpgradeWizardAction)
            : base(productCode)
        {
            this.ProductName = productName;
            this.startUpgradeWizardAction = startUpgradeWizardAction;
        }

        public string ProductName { get; private set; }

        protected override void OnAccept()
        {
            this.startUpgradeWizardAction?.Invoke();
        }
    }
}
