/*
 * Each instance holds one settings collection, loaded lazily the first time Get, Set or Save is
 * called, and serves typed reads and writes against it by id. Changes stay in memory until Save
 * writes the whole collection back. Loading and saving go through virtual methods, so a subclass
 * can replace the repository. After the first load, changes made by other instances are not seen.
 */
using System;
using Telerik.UserSettings.Data;

namespace Telerik.VSX.UserSettings
{
    public abstract class UserSettingsBase
    {
        bool userSettingsLoaded;
        UserSettingCollection userSettings;

        protected UserSettingsBase()
        {
        }

        public virtual void Save()
        {
            this.EnsureSettingsLoaded();
            this.SaveSettings(this.userSettings);
        }

        protected virtual void SaveSettings(UserSettingCollection userSettings)
        {
            var repository = UserSettingsRepository.GetInstance();
            repository.SaveUserSettings(userSettings);
        }

        protected virtual UserSettingCollection LoadSettings()
        {
            UserSettingsRepository repository = UserSettingsRepository.GetInstance();
            return repository.LoadUserSettings();
        }

        /// <summary>
        /// A null value or a value of another type returns the default. For example, a stored long
        /// 7 read with GetValue&lt;int&gt; fails the "is int" test and yields the default.
        /// </summary>
        protected T GetValue<T>(string settingId, T defaultValue)
        {
            this.EnsureSettingsLoaded();
            UserSetting setting = GetSetting(settingId);

            if (setting != null && setting.Value is T)
            {
                return (T)setting.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// This only changes the in-memory collection. An unknown id is appended as a new entry,
        /// and Save is needed to persist it.
        /// </summary>
        protected void SetValue(string settingId, object value)
        {
            this.EnsureSettingsLoaded();
            UserSetting setting = GetSetting(settingId);

            if (setting == null)
            {
                setting = new UserSetting { Id = settingId };
                userSettings.UserSettings.Add(setting);
            }

            setting.Value = value;
        }

        /// <summary>
        /// The flag is set only after LoadSettings returns, so a load that throws is tried again on
        /// the next access.
        /// </summary>
        private void EnsureSettingsLoaded()
        {
            if (!this.userSettingsLoaded)
            {
                userSettings = this.LoadSettings();
                userSettingsLoaded = true;
            }
        }

        /// <summary>
        /// Ids match ignoring case, so "downloadfolderpath" finds the same entry as
        /// "DownloadFolderPath". This returns null when no entry matches.
        /// </summary>
        private UserSetting GetSetting(string settingId)
        {
            return this.userSettings.UserSettings.Find(s => string.Equals(s.Id, settingId, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
