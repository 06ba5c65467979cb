using System;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.SystemWrappers;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX.Helpers.AutoUpdateSettingsManagement
{
    /// <summary>
    /// Decides whether the online check for a newer release of a product is due: the user must
    /// allow it, and the per-product interval (in days) must have passed since the last recorded
    /// check. Both sides use UTC.
    /// </summary>
    public class OnlineUpdateSettings
    {
        private readonly GeneralUserSettings userSettings;
        private readonly UpdateCheckSettings settings;
        private readonly string productCode;
        private readonly IDateTimeProvider dateTimeProvider;

        public OnlineUpdateSettings(GeneralUserSettings userSettings, UpdateCheckSettings settings, string productCode)
            : this(userSettings, settings, productCode, new DateTimeProvider())
        {
        }

        public OnlineUpdateSettings(GeneralUserSettings userSettings, UpdateCheckSettings settings, string productCode, IDateTimeProvider dateTimeProvider)
        {
            this.userSettings = userSettings;
            this.settings = settings;
            this.productCode = productCode;
            this.dateTimeProvider = dateTimeProvider;
        }

        public virtual bool CheckShouldCheckForOnlineUpdates()
        {
            if (!this.userSettings.ShouldCheckForOnlineUpdates)
            {
                return false;
            }

            var check = this.settings.OnlineUpdateChecks.GetCheck(this.productCode);
            var interval = TimeSpan.FromDays(this.userSettings.PerProductUpdateCheckInterval);
            return check == null || this.dateTimeProvider.UtcNow - check.GetLastChecked() >= interval;
        }

        /// <summary>
        /// Records now as the last check of the product and saves the settings file.
        /// </summary>
        public virtual void SaveShouldCheckForOnlineUpdates()
        {
            var check = this.settings.OnlineUpdateChecks.GetCheck(this.productCode);
            if (check == null)
            {
                this.settings.OnlineUpdateChecks.Checks.Add(new PerProductCheck(this.productCode, this.dateTimeProvider.UtcNow));
            }
            else
            {
                check.SetLastChecked(this.dateTimeProvider.UtcNow);
            }

            this.settings.Save();
        }
    }
}
