/*
 * Provides a GUID that persists across runs for the current user, stored as one XML element in an
 * encoded file under the application data folder. GetMachineGuid reads the stored value, or
 * creates and saves a new one when the file is missing or its value is empty. Any exception while
 * reading or writing falls back to a GUID generated once per process. Callers therefore always get
 * a value, though it then differs between runs.
 */
using System;
using System.Xml;
using System.IO;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.Helpers
{
    public class MachineGuidDataHelper
    {
        private const string AppDataFolderKey = "ApplicationData";
        private const string GuidFileRelativeDir = @"Telerik\Installer\UserSettings";
        private const string GuidFileName = "User.data";
        private const string UserGuidNode = "UserGuid";

        /// <summary>
        /// Static, so every instance in the process shares this fallback.
        /// </summary>
        private static readonly Guid UserGuid = Guid.NewGuid();

        private readonly IFileOperator fileOperator;
        private readonly string guidFileDir;
        private readonly string guidFilePath;

        public MachineGuidDataHelper()
            : this(new FileOperator())
        { }

        public MachineGuidDataHelper(IFileOperator fileOperator)
        {
            this.fileOperator = fileOperator;
            this.guidFileDir = this.GetGuidFileDir();
            // The directory and file paths are computed once, in the constructor.
            this.guidFilePath = Path.Combine(this.guidFileDir, GuidFileName);
        }

        public Guid GetMachineGuid()
        {
            try
            {
                Guid? machineGuid = this.TryLoadUserGuid();
                if (machineGuid != null)
                {
                    return machineGuid.Value;
                }

                // If saving throws, the catch returns UserGuid instead of this newly generated
                // value.
                var newGuid = Guid.NewGuid();
                this.SaveUserGuid(newGuid);
                return newGuid;
            }
            catch (Exception)
            {
                return UserGuid;
            }
        }

        private string GetGuidFileDir()
        {
            // The enum value is parsed from its name, which gives
            // Environment.SpecialFolder.ApplicationData.
            Environment.SpecialFolder specialFolder = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), MachineGuidDataHelper.AppDataFolderKey);
            string folderPath = Environment.GetFolderPath(specialFolder);
            string guidFileDir = Path.Combine(folderPath, GuidFileRelativeDir);
            return guidFileDir;
        }

        private Guid? TryLoadUserGuid()
        {
            if (!this.fileOperator.CheckExists(this.guidFilePath))
            {
                return null;
            }

            var document = new XmlDocument();
            string xml = FileEncoder.Decode(this.guidFilePath);
            document.LoadXml(xml);
            // The XPath is evaluated from the document, so it selects the root element only if
            // that element is named UserGuid. Any other root gives null, the property access
            // throws, and the caller falls back.
            string guidString = document.SelectSingleNode(UserGuidNode).InnerText;

            if (string.IsNullOrEmpty(guidString))
            {
                return null;
            }

            // A malformed GUID string throws FormatException, which also ends in the fallback.
            return new Guid(guidString);
        }

        private void SaveUserGuid(Guid userGuid)
        {
            if (!this.fileOperator.CheckExists(this.guidFileDir))
            {
                this.fileOperator.CreateDirectory(this.guidFileDir);
            }
            var document = new XmlDocument();
            var guidElement = document.CreateElement(UserGuidNode);
            guidElement.InnerText = userGuid.ToString();
            document.AppendChild(guidElement);
            string outerXml = document.OuterXml;
            FileEncoder.Encode(outerXml, this.guidFilePath);
        }
    }
}
