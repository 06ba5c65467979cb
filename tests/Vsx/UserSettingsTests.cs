/*
 * Checks that the common user settings survive a save and a load with their types, and that stored
 * values the settings cannot use yield the defaults. A private subclass replaces the settings file
 * with a string. Saving serializes into a StringWriter, and loading calls a delegate that returns
 * the serialized text, so one writer's ToString can feed a second instance.
 */
using System.IO;
using Telerik.UserSettings;
using Telerik.UserSettings.Data;
using Telerik.VSX.UserSettings;
using Xunit;

namespace Tests.Vsx
{
    public class UserSettingsRoundTripTests
    {
        [Fact]
        public void SavedSettings_ReadBackWithTheirTypes()
        {
            var store = new StringWriter();
            // Passing store.ToString as the delegate means each load reads whatever the writer
            // holds at that moment, including what Save writes later.
            var saved = new StoredSettings(store.ToString) { Target = store };
            saved.PerSolutionUpdateCheckInterval = 3;
            saved.TrialToDevNotificationsEnabled = false;
            saved.ShouldAddDistributionToSolution = false;
            saved.Save();

            var loaded = new StoredSettings(store.ToString);

            Assert.Equal(3, loaded.PerSolutionUpdateCheckInterval);
            Assert.False(loaded.TrialToDevNotificationsEnabled);
            Assert.False(loaded.ShouldAddDistributionToSolution);
            // Not saved, so the default comes back.
            Assert.Equal(7, loaded.PerProjectUpdateCheckInterval);
        }

        [Fact]
        public void StoredValuesTheSettingsCannotUse_GiveTheDefaults()
        {
            var absoluteFolder = Path.GetTempPath();
            // The lower-case id still matches, but its value is a string rather than a number, so
            // 7 comes back; the relative path is refused in favour of a rooted default.
            var loaded = LoadFrom(("perSolutionUpdateCheckInterval", "3"), ("DownloadFolderPath", "relative/folder"));
            var accepted = LoadFrom(("DownloadFolderPath", absoluteFolder));

            // Ids match ignoring case, but a value of another type than the setting's is not used.
            Assert.Equal(7, loaded.PerSolutionUpdateCheckInterval);
            Assert.NotEqual("relative/folder", loaded.DownloadFolderPath);
            Assert.True(Path.IsPathRooted(loaded.DownloadFolderPath));
            Assert.Equal(absoluteFolder, accepted.DownloadFolderPath);
        }

        /// <summary>
        /// Writes the given id/value pairs with the real serializer, so a test can hand the
        /// settings ids or value types that differ from what they would save themselves.
        /// </summary>
        private static StoredSettings LoadFrom(params (string Id, object Value)[] settings)
        {
            var collection = new UserSettingCollection();
            foreach (var setting in settings)
            {
                collection.UserSettings.Add(new UserSetting { Id = setting.Id, Value = setting.Value });
            }

            var store = new StringWriter();
            UserSettingsSerializer<UserSettingCollection>.Serialize(collection, store);
            return new StoredSettings(store.ToString);
        }

        /// <summary>
        /// The common settings kept in a string instead of the user's settings file.
        /// </summary>
        private class StoredSettings : CommonUserSettings
        {
            private readonly System.Func<string> read;

            public StoredSettings(System.Func<string> read)
            {
                this.read = read;
            }

            public StringWriter Target { get; set; }

            protected override void SaveSettings(UserSettingCollection userSettings)
            {
                UserSettingsSerializer<UserSettingCollection>.Serialize(userSettings, this.Target);
            }

            protected override UserSettingCollection LoadSettings()
            {
                var xml = this.read();
                // An empty store, meaning nothing was saved yet, gives an empty collection instead
                // of being deserialized, so every setting falls back to its default.
                return xml.Length == 0 ? new UserSettingCollection() : UserSettingsSerializer<UserSettingCollection>.Deserialize(new StringReader(xml));
            }
        }
    }
}
