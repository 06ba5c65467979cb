/*
 * Keeps update-check records in UpdateChecks.xml under the roaming application data folder and
 * exposes them as a lazily loaded shared instance. Instance loads the file on first access and
 * falls back to empty settings when the file is missing or cannot be read. Save writes the current
 * state back and creates the folder if needed. Reset drops the cached instance, so the next
 * Instance access rereads the file and unsaved changes are lost. NotificationManager.Close calls
 * Reset.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    [XmlRoot("UpdateCheckSettings")]
    public class UpdateCheckSettings
    {
        private static readonly string TelerikUpdatesPathDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telerik");
        private static readonly string UpdatesFilePath = Path.Combine(TelerikUpdatesPathDir, "UpdateChecks.xml");
        private static object lockObj = new object();

        private static UpdateCheckSettings instance;

        public UpdateCheckSettings()
        {
            this.OnlineUpdateChecks = new OnlineUpdateChecks();
            this.SolutionUpdateChecks = new SolutionUpdateChecks();
        }

        public static UpdateCheckSettings Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once loaded, and the inner
                // test stops two threads that both saw null from loading twice.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = Load(UpdatesFilePath);
                        }
                    }
                }

                return instance;
            }
        }

        [XmlElement("OnlineUpdateChecks")]
        public OnlineUpdateChecks OnlineUpdateChecks { get; set; }

        [XmlElement("SolutionUpdateChecks")]
        public SolutionUpdateChecks SolutionUpdateChecks { get; set; }

        public virtual void Save()
        {
            Save(UpdatesFilePath);
        }

        public virtual void Reset()
        {
            instance = null;
        }

        private static UpdateCheckSettings Load(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UpdateCheckSettings));

            try
            {
                if (File.Exists(filePath))
                {
                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        return (UpdateCheckSettings)serializer.Deserialize(fs);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached both when the file is absent and when deserialization fails, so a corrupt
            // file is overwritten with this state on the next Save.
            return new UpdateCheckSettings();
        }

        private void Save(string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            XmlSerializer serializer = new XmlSerializer(typeof(UpdateCheckSettings));
            using (FileStream fs = File.Create(filePath))
            {
                serializer.Serialize(fs, this);
            }
        }
    }
}
