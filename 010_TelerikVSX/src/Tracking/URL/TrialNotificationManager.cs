/*
 * Keeps, for each product code, a TrialCheck entry in the license check settings holding the time
 * the trial reminder was last shown. IsTrialCheckExpired compares that time with the current UTC
 * time against the user's interval setting. SaveTrialCheck records a new showing and saves the
 * settings.
 */
using System;
using System.Linq;
using Telerik.VSX.Notifications.Serialization.SubscriptionManagement;
using Telerik.VSX.SystemWrappers;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX.Tracking.URL
{
    /// <summary>
    /// Remembers per product when the trial reminder was last shown; the reminder is due again
    /// once the subscription check interval (in days) has passed.
    /// </summary>
    public class TrialNotificationManager
    {
        private readonly LicenseCheckSettings settings;
        private readonly CommonUserSettings userSettings;
        private readonly IDateTimeProvider dateTimeProvider;

        public TrialNotificationManager()
            : this(LicenseCheckSettings.Instance, new CommonUserSettings(), new DateTimeProvider())
        {
        }

        public TrialNotificationManager(LicenseCheckSettings settings, CommonUserSettings userSettings, IDateTimeProvider dateTimeProvider)
        {
            this.settings = settings;
            this.userSettings = userSettings;
            this.dateTimeProvider = dateTimeProvider;
        }

        public virtual bool IsTrialCheckExpired(string productCode)
        {
            var check = this.GetTrialCheck(productCode);
            // A product never warned about counts as expired, so its first reminder is due at
            // once.
            if (check == null)
            {
                return true;
            }

            // For example, with an interval of 7 a warning eight days ago is expired; exactly
            // seven days also counts, because of the >= test.
            var interval = TimeSpan.FromDays(this.userSettings.SubscriptionCheckInterval);
            // LastWarned is converted to UTC so that a value of local kind compares correctly with
            // UtcNow.
            return this.dateTimeProvider.UtcNow - check.LastWarned.ToUniversalTime() >= interval;
        }

        public virtual void SaveTrialCheck(string productCode)
        {
            var check = this.GetTrialCheck(productCode);
            if (check == null)
            {
                // First reminder for this product, so a new entry is added to the settings list.
                check = new TrialCheck { ProductCode = productCode };
                this.settings.TrialChecks.Add(check);
            }

            check.LastWarned = this.dateTimeProvider.UtcNow;
            this.settings.Save();
        }

        private TrialCheck GetTrialCheck(string productCode)
        {
            // Product codes are compared exactly and case-sensitively; if there are duplicates,
            // the first match wins.
            return this.settings.TrialChecks.FirstOrDefault(c => c.ProductCode == productCode);
        }
    }
}
