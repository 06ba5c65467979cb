/*
 * Exposes the shared settings as typed properties over the id-keyed store in the base class: each
 * getter reads by string id and falls back to a compiled-in default, and each setter changes the
 * in-memory value. Some properties carry a descriptive attribute with label, group, subgroup, sort
 * position, default and editor, which the info generator reads by reflection. The three interval
 * properties have no such attribute, so they are stored but left out of that description.
 * DownloadFolderPath is read-only here and returns its default whenever the stored path fails
 * validation.
 */
using System;
using System.IO;

using Telerik.UserSettings;
using Telerik.UserSettings.Information;

namespace Telerik.VSX.UserSettings
{
    public class CommonUserSettings : UserSettingsBase
    {
        /// <summary>
        /// Every attributed property in this class uses this group, so they all end up in one group
        /// of the generated description.
        /// </summary>
        public const string GroupName = "General";
        /// <summary>
        /// This is static readonly rather than const because it is computed at run time from the
        /// current user's application data folder. For the same reason it cannot be passed as an
        /// attribute argument, so the nested attribute below supplies it from its own constructor.
        /// </summary>
        internal static readonly string DownloadFolderPathDefaultValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Telerik\Updates");
        internal const string DownloadFolderPathSettingId = "DownloadFolderPath";

        protected const string ProjectUpgradeNotificationsSubGroupName = "Project Upgrade Notifications for Detected Local Distributions";
        protected const string ProjectSetupSubGroupName = "Project Setup";

        private const string SubscriptionCheckIntervalSettingId = "SubscriptionCheckInterval";
        private const int SubscriptionCheckIntervalDefaultValue = 1;
        private const string ShouldAddDistributionToSolutionId = "ShouldAddDistributionToSolution";
        private const bool ShouldAddDistributionToSolutionDefaultValue = true;
        private const string PerProjectUpdateCheckIntervalSettingId = "PerProjectUpdateCheckInterval";
        private const int PerProjectUpdateCheckIntervalDefaultValue = 7;
        private const string PerSolutionUpdateCheckIntervalSettingId = "PerSolutionUpdateCheckInterval";
        private const int PerSolutiontUpdateCheckIntervalDefaultValue = 7;
        private const string TrialToDevNotificationsEnabledSettingId = "TrialToDevNotificationsEnabled";
        private const bool TrialToDevNotificationsEnabledDefaultValue = true;
        private const string ProjectUpgradeNotificationsEnabledSettingId = "ProjectUpgradeNotificationsEnabled";
        private const bool ProjectUpgradeNotificationsEnabledDefaultValue = true;


        /// <summary>
        /// This property has no descriptive attribute, so the generator skips it and it never
        /// appears in the settings description.
        /// </summary>
        public virtual int SubscriptionCheckInterval
        {
            get { return GetValue<int>(SubscriptionCheckIntervalSettingId, SubscriptionCheckIntervalDefaultValue); }
            set { SetValue(SubscriptionCheckIntervalSettingId, value); }
        }

        public virtual int PerProjectUpdateCheckInterval
        {
            get { return GetValue<int>(PerProjectUpdateCheckIntervalSettingId, PerProjectUpdateCheckIntervalDefaultValue); }
            set { SetValue(PerProjectUpdateCheckIntervalSettingId, value); }
        }

        public virtual int PerSolutionUpdateCheckInterval
        {
            get { return GetValue<int>(PerSolutionUpdateCheckIntervalSettingId, PerSolutiontUpdateCheckIntervalDefaultValue); }
            set { SetValue(PerSolutionUpdateCheckIntervalSettingId, value); }
        }

        /// <summary>
        /// Sort orders 1 and 2 share one subgroup name, so these two options form one subgroup
        /// under the general group.
        /// </summary>
        [UserSettingInfo(
            TrialToDevNotificationsEnabledSettingId,
            "Suggest upgrades when an equal Dev release is detected on projects using a Trial",
            CommonUserSettings.GroupName,
            TrialToDevNotificationsEnabledDefaultValue,
            SortOrder = 1,
            SubGroupName = ProjectUpgradeNotificationsSubGroupName)]
        public virtual bool TrialToDevNotificationsEnabled
        {
            get { return GetValue<bool>(TrialToDevNotificationsEnabledSettingId, TrialToDevNotificationsEnabledDefaultValue); }
            set { SetValue(TrialToDevNotificationsEnabledSettingId, value); }
        }

        [UserSettingInfo(
            ProjectUpgradeNotificationsEnabledSettingId,
            "Suggest project upgrades for Telerik product versions available on my computer",
            CommonUserSettings.GroupName,
            ProjectUpgradeNotificationsEnabledDefaultValue,
            SortOrder = 2,
            SubGroupName = ProjectUpgradeNotificationsSubGroupName)]
        public virtual bool ProjectUpgradeNotificationsEnabled
        {
            get { return GetValue<bool>(ProjectUpgradeNotificationsEnabledSettingId, ProjectUpgradeNotificationsEnabledDefaultValue); }
            set { SetValue(ProjectUpgradeNotificationsEnabledSettingId, value); }
        }

        /// <summary>
        /// This attribute exists so the folder default can be passed without a constant. It fills
        /// in DownloadFolderPathDefaultValue itself, and callers give only id, name and group. The
        /// generator still finds it, because GetCustomAttributes with a base attribute type also
        /// returns derived attributes.
        /// </summary>
        public class DownloadFolderPathUserSettingInfoAttribute : UserSettingInfoAttribute
        {
            public DownloadFolderPathUserSettingInfoAttribute(string id, string name, string group)
                : base(id, name, group, DownloadFolderPathDefaultValue)
            {
            }
        }

        /// <summary>
        /// No SubGroupName is set, so this entry's subgroup stays null. The folder-selector editor
        /// is passed through to the description.
        /// </summary>
        [DownloadFolderPathUserSettingInfoAttribute(
            DownloadFolderPathSettingId, "Select a folder for downloads", CommonUserSettings.GroupName,
            SortOrder = 3,
            SpecialEditor = SpecialEditor.FolderSelector)]
        public virtual string DownloadFolderPath
        {
            get
            {
                // A stored value that is not a string, or a missing entry, already yields the
                // default here, before validation runs.
                var path = GetValue<string>(DownloadFolderPathSettingId, DownloadFolderPathDefaultValue);
                // Example: a stored "Downloads" is not rooted, so the default is returned. A
                // stored "D:\Downloads" passes and is returned unchanged.
                if (IsValidPath(path))
                {
                    return path;
                }
                return DownloadFolderPathDefaultValue;
            }
        }

        [UserSettingInfo(
            ShouldAddDistributionToSolutionId,
            "Copy referenced assemblies to solution and integrate with source control",
            CommonUserSettings.GroupName,
            ShouldAddDistributionToSolutionDefaultValue,
            SortOrder = 4,
            SubGroupName = ProjectSetupSubGroupName)]
        public virtual bool ShouldAddDistributionToSolution
        {
            get { return GetValue<bool>(ShouldAddDistributionToSolutionId, ShouldAddDistributionToSolutionDefaultValue); }
            set { SetValue(ShouldAddDistributionToSolutionId, value); }
        }

        /// <summary>
        /// Checks only the form of the path. It does not check whether the folder exists or can be
        /// written to.
        /// </summary>
        private bool IsValidPath(string path)
        {
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            // Path.IsPathRooted also accepts a drive-relative value such as "\Temp", so that value
            // counts as valid.
            if (!Path.IsPathRooted(path))
            {
                return false;
            }

            return true;
        }
    }
}
