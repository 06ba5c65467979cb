using System;
using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// A local distribution can replace the one the projects use; accepting starts the upgrade
    /// wizard.
    /// </summary>
    public class TrialToDevNotificationViewModel : NotificationViewModelBase
    {
        private readonly Action startUpgradeWizardAction;

        public TrialToDevNotificationViewModel(string productCode, string productName, Action startUpgradeWizardAction)
            : base(productCode)
        {
            this.ProductName = productName;
            this.startUpgradeWizardAction = startUpgradeWizardAction;
        }

        public string ProductName { get; private set; }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.TrialToDev;
            }
        }

        protected override void OnAccept()
        {
            this.startUpgradeWizardAction?.Invoke();
        }
    }
}
