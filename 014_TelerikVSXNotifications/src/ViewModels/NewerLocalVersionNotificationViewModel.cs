using System;
using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// A newer distribution than the projects use is installed; accepting starts the upgrade wizard.
    /// </summary>
    public class NewerLocalVersionNotificationViewModel : UpgradeNotificationViewModelBase
    {
        public NewerLocalVersionNotificationViewModel(string productCode, string productName, Action startUpgradeWizardAction)
            : base(productCode, productName, startUpgradeWizardAction)
        {
        }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.NewerLocalVersion;
            }
        }
    }
}
