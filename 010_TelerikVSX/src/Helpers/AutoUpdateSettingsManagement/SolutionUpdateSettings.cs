/*
 * Decides whether a solution and product pair is due for another update check, and records when it
 * was checked. Entries live in the SolutionUpdateChecks collection of UpdateCheckSettings and are
 * looked up by solution full name and product code. The allowed interval is read from
 * CommonUserSettings as whole days. The current time comes from the injected IDateTimeProvider.
 * SaveSolutionCheck stamps or adds the entry and then persists the whole settings object.
 */
using System;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.SystemWrappers;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX.Helpers.AutoUpdateSettingsManagement
{
    public class SolutionUpdateSettings
    {
        private readonly UpdateCheckSettings settings;
        private readonly CommonUserSettings userSettings;
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// Uses a default CommonUserSettings and the real DateTimeProvider.
        /// </summary>
        public SolutionUpdateSettings(UpdateCheckSettings settings)
            : this(settings, new CommonUserSettings(), new DateTimeProvider())
        {
        }

        public SolutionUpdateSettings(UpdateCheckSettings settings, CommonUserSettings commonUserSettings, IDateTimeProvider dateTimeProvider)
        {
            this.settings = settings;
            this.userSettings = commonUserSettings;
            this.dateTimeProvider = dateTimeProvider;
        }

        private TimeSpan perSolutionUpdateCheckInterval;
        private bool perSolutionUpdateCheckIntervalInitialized = false;
        private TimeSpan PerSolutionUpdateCheckInterval
        {
            get
            {
                // The day count is read once on first use and cached for this instance, so later
                // changes to the user setting are not seen. For example, a setting of 7 becomes
                // 7.00:00:00.
                if (!perSolutionUpdateCheckIntervalInitialized)
                {
                    this.perSolutionUpdateCheckInterval =
                        new TimeSpan(userSettings.PerSolutionUpdateCheckInterval, 0, 0, 0);
                    this.perSolutionUpdateCheckIntervalInitialized = true;
                }
                    
                return this.perSolutionUpdateCheckInterval;
            }
        }

        /// <summary>
        /// Returns false only when an entry exists and less than the interval has elapsed. With a
        /// 7-day interval, a check 3 days ago gives false, while one exactly 7 days ago, or no
        /// entry at all, gives true.
        /// </summary>
        public virtual bool IsSolutionCheckExpired(string solutionFullName, string productCode)
        {
            var solutionCheck = settings.SolutionUpdateChecks.GetCheck(solutionFullName, productCode);
            if (solutionCheck != null
                && this.dateTimeProvider.UtcNow - solutionCheck.GetLastChecked() < this.PerSolutionUpdateCheckInterval)
            {
                return false;
            }

            return true;
        }

        public virtual void SaveSolutionCheck(string solutionFullName, string productCode)
        {
            AddSolutionCheck(solutionFullName, productCode);
            // AddSolutionCheck only changes the in-memory collection; Save is what persists it.
            settings.Save();
        }

        private void AddSolutionCheck(string solutionFullName, string productCode)
        {
            var existingSolutionCheck = this.settings.SolutionUpdateChecks.GetCheck(solutionFullName, productCode);
            // Reusing a matching entry avoids adding a second one for the same pair.
            if (existingSolutionCheck == null)
            {
                PerSolutionCheck newCheck = new PerSolutionCheck(
                     solutionFullName,
                     productCode,
                     this.dateTimeProvider.UtcNow
                     );
                this.settings.SolutionUpdateChecks.Checks.Add(newCheck);
            }
            else
            {
                existingSolutionCheck.SetLastChecked(this.dateTimeProvider.UtcNow);
            }
        }
    }
}
