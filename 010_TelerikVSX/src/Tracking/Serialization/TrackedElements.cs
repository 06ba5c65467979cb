/*
 * Serializes a subclass's list of checks to XML in a Telerik folder under the roaming application
 * data folder. The file path joins that folder with the FileName the subclass gives.
 * SaveObjectState rewrites the whole file each time it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.Tracking.Serialization
{
    /// <summary>
    /// An XML file of checks under the user's application data; each subclass names its file.
    /// </summary>
    public abstract class TrackedElements<TTrackedElements, TCheck>
        where TTrackedElements : TrackedElements<TTrackedElements, TCheck>, new()
        where TCheck : Check
    {
        private static readonly string TelerikAppDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telerik");

        protected TrackedElements()
        {
            // The list starts empty, so a fresh instance never has a null list.
            this.Checks = new List<TCheck>();
        }

        /// <summary>
        /// Each check is written as a repeated Check element directly under the root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Check")]
        public List<TCheck> Checks { get; set; }

        [XmlIgnore]
        public string FilePath
        {
            get
            {
                return Path.Combine(TelerikAppDataDir, this.FileName);
            }
        }

        protected abstract string FileName { get; }

        public void SaveObjectState()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.FilePath));
            // The serializer is built for the subclass type, so the root and members are written
            // as that subclass.
            var serializer = new XmlSerializer(typeof(TTrackedElements));
            using (var stream = File.Create(this.FilePath))
            {
                serializer.Serialize(stream, this);
            }
        }
    }
}
