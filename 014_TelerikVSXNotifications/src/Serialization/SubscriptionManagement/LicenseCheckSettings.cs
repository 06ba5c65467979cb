/*
 * Keeps last-warned records for expiring subscriptions and trials in LicenseChecks.xml under the
 * roaming application data folder, shared through a lazily loaded instance. Instance reads the
 * file on first use and gives empty lists when the file is missing or unreadable. Callers change
 * the lists and then call Save, which creates the folder if needed and overwrites the whole file.
 * Reset clears the cached instance, so the next Instance access reloads from disk and drops
 * unsaved edits. NotificationManager.Close calls it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace Telerik.VSX.Notifications.Serialization.SubscriptionManagement
{
    [XmlRoot("LicenseCheckSettings")]
    public class LicenseCheckSettings
    {
        private static readonly string TelerikAppDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telerik");
        private static readonly string LicenseChecksSettingsFilePath = Path.Combine(TelerikAppDataDir, "LicenseChecks.xml");

        private static object lockObj = new object();

        private static LicenseCheckSettings instance;

        public LicenseCheckSettings()
        {
            this.SubscriptionExpirationChecks = new List<SubscriptionExpirationCheck>();
            this.TrialChecks = new List<TrialCheck>();
        }

        public static LicenseCheckSettings Instance
        {
            get
            {
                // Double-checked locking: the unlocked test avoids locking after the first load,
                // and the locked test keeps concurrent first callers from each loading the file.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = Load(LicenseChecksSettingsFilePath);
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// With XmlElement on a list, each item is written as a repeated element directly under the
        /// root, with no wrapping element.
        /// </summary>
        [XmlElement("SubscriptionExpirationCheck")]
        public List<SubscriptionExpirationCheck> SubscriptionExpirationChecks { get; set; }

        [XmlElement("TrialCheck")]
        public List<TrialCheck> TrialChecks { get; set; }

        public virtual void Save()
        {
            Save(LicenseChecksSettingsFilePath);
        }

        public virtual void Reset()
        {
            instance = null;
        }

        private static LicenseCheckSettings Load(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LicenseCheckSettings));

            try
            {
                if (File.Exists(filePath))
                {
                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        return (LicenseCheckSettings)serializer.Deserialize(fs);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Covers both a missing file and any read or parse error, so a damaged file is
            // replaced by empty lists on the next Save.
            return new LicenseCheckSettings();
        }

        private void Save(string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            XmlSerializer serializer = new XmlSerializer(typeof(LicenseCheckSettings));
            using (FileStream fs = File.Create(filePath))
            {
                serializer.Serialize(fs, this);
            }
        }
    }
}
