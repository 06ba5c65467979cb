using System;
using Telerik.VSX.Notifications.Models;

namespace Telerik.VSX.Notifications.ViewModels
{
    /// <summary>
    /// A non-trial distribution is installed for projects that use a trial; accepting starts the upgrade
    /// wizard.
    /// </summary>
    public class TrialToDevNotificationViewModel : UpgradeNotificationViewModelBase
    {
        public TrialToDevNotificationViewModel(string productCode, string productName, Action startUpgradeWizardAction)
            : base(productCode, productName, startUpgradeWizardAction)
        {
        }

        public override NotificationType Type
        {
            get
            {
                return NotificationType.TrialToDev;
            }
        }
    }
}
