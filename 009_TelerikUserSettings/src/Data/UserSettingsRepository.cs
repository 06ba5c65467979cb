/*
 * Reads and writes the user's UserSettingCollection as XML in a fixed file under the roaming
 * application data folder, with UserSettingsSerializer doing the conversion. GetInstance is the
 * only way to create a repository, and it binds the repository to that path. Loading falls back to
 * an empty collection when the file is missing or cannot be deserialized. Saving creates the
 * folder first. Handled failures are reported as metrics instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.UserSettings.Data
{
    public class UserSettingsRepository
    {
        private string userSettingsFilePath;

        private readonly static string UserSettingsFileRelativePath = @"Telerik\Settings.xml";

        private static readonly string UserSettingsLocalPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserSettingsFileRelativePath);

        /// <summary>
        /// The constructor is private, so instances come only from GetInstance, and the path is
        /// assigned only here.
        /// </summary>
        private UserSettingsRepository(string userSettingsFilePath)
        {
            this.userSettingsFilePath = userSettingsFilePath;
        }

        public static UserSettingsRepository GetInstance()
        {
            // Each call builds a new repository, and nothing is shared between calls except the
            // file on disk.
            return new UserSettingsRepository(UserSettingsLocalPath);
        }

        public UserSettingCollection LoadUserSettings()
        {
            // This starts as an empty collection, so callers get an empty list rather than null
            // when the file is absent or unreadable.
            var userSettings = new UserSettingCollection();

            if (File.Exists(this.userSettingsFilePath))
            {
                using (var reader = new StreamReader(this.userSettingsFilePath))
                {
                    try
                    {
                        userSettings = UserSettingsSerializer<UserSettingCollection>.Deserialize(reader);
                    }
                    catch (Exception ex)
                    {
                        // After a deserialization error, the empty collection created above is
                        // what gets returned.
                        this.TrackHandledError(ex);
                    }
                }
            }

            return userSettings;
        }

        public void SaveUserSettings(UserSettingCollection userSettings)
        {
            // StreamWriter does not create missing folders, so on the first save the Telerik
            // folder has to be made before the file can be opened.
            this.EnsureDirectoryExists();

            try
            {
                using (var writer = new StreamWriter(this.userSettingsFilePath))
                {
                    UserSettingsSerializer<UserSettingCollection>.Serialize(userSettings, writer);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // Only access-denied errors are caught and reported here; other write errors reach
                // the caller.
                this.TrackHandledError(ex);
            }
        }

        private void EnsureDirectoryExists()
        {
            var fileInfo = new FileInfo(this.userSettingsFilePath);
            if (!Directory.Exists(fileInfo.DirectoryName))
            {
                Directory.CreateDirectory(fileInfo.DirectoryName);
            }
        }

        private void TrackHandledError(Exception e)
        {
            // The metric carries the exception's type name and its full text.
            Dictionary<string, string> customData = new Dictionary<string, string>
            {
                { "ExceptionName", e.GetType().ToString() },
                { "Exception", e.ToString() },
            };

            PayloadFactory factory = new PayloadFactory();
            IDictionary<string, string> payload = factory.GetHandledErrorPayload(
                "VSExtensions",
                "UserSettingsInteractionError",
                customData);

            TrackingTransportService.Instance.SendMetricsAsync(payload);
        }
    }
}
