/*
 * Combines several settings descriptions into one by group name. Groups are flattened in list
 * order, the first group of each name is kept, and later groups of that name only add settings
 * whose ids are not yet present.
 */
using System.Collections.Generic;
using Telerik.UserSettings.Information;
using System;

namespace Telerik.VSX.UserSettings
{
    public class UserSettingsInfoMerger
    {
        private List<UserSettingsInfo> settingsList;

        public UserSettingsInfoMerger(List<UserSettingsInfo> userSettingsInfoList)
        {
            this.settingsList = userSettingsInfoList;
        }

        public UserSettingsInfo Merge()
        {
            var mergedInfo = new UserSettingsInfo();

            var sourceGroups = new List<UserSettingsGroupInfo>();
            foreach (var userSettingsInfo in this.settingsList)
            {
                sourceGroups.AddRange(userSettingsInfo.UserSettingsGroups);
            }

            foreach (var settingsGroup in sourceGroups)
            {
                // Group names match case-insensitively; for example, General and GENERAL merge
                // into the first-seen group, which keeps its own spelling.
                var targetGroup = mergedInfo.UserSettingsGroups.Find(usg => usg.Name.Equals(settingsGroup.Name, StringComparison.InvariantCultureIgnoreCase));
                if (targetGroup == null)
                {
                    // The source group object itself is added, not a copy, so later merges add
                    // settings into the input's group list.
                    mergedInfo.UserSettingsGroups.Add(settingsGroup);
                }
                else
                {
                    this.MergeUserSettingsGroupInfo(settingsGroup, targetGroup);
                }
            }

            return mergedInfo;
        }

        private void MergeUserSettingsGroupInfo(UserSettingsGroupInfo sourceGroup, UserSettingsGroupInfo targetGroup)
        {
            foreach (var setting in sourceGroup.UserSettings)
            {
                // Setting ids compare case-sensitively, unlike group names, and on a duplicate id
                // the setting from the earlier group wins.
                if (!targetGroup.UserSettings.Exists(s => s.Id.Equals(setting.Id)))
                {
                    targetGroup.UserSettings.Add(setting);
                }
            }
        }
    }
}
