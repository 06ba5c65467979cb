/*
 * Describes one template file to unfold, read from XML attributes. The attributes give the source
 * and target paths, build action, custom tool, view and formatting options. FullSourcePath is not
 * serialized and stays null until SetBaseFolder combines the template folder with SourcePath.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.TextTemplating.Configuration
{
    [XmlType(AnonymousType = true, Namespace = "http://vendor.example/Schemas/VSX/UnfoldFiles")]
    [XmlRoot(Namespace = "http://vendor.example/Schemas/VSX/UnfoldFiles")]
    [System.Serializable()]
    public class FileInfo
    {
        private string baseFolderPath;
        private string fullSourcePath; 
        private string openInSpecifiedView;
        private bool runAutoFormat;
        /// <summary>
        /// Defaults to true, so files are overwritten unless the attribute sets it to false;
        /// runAutoFormat defaults to false.
        /// </summary>
        private bool overwriteExistingFile = true;


        [XmlAttribute]
        public string SourcePath { get; set; }

        [XmlIgnore]
        public string FullSourcePath
        {
            get
            {
                return this.fullSourcePath;
            }
        }

        /// <summary>
        /// May contain the $ItemName$ and $CodeFileExtension$ tokens that FileNameBuilder replaces.
        /// </summary>
        [XmlAttribute]
        public string TargetPath { get; set; }

        [XmlAttribute]
        public string OpenInSpecifiedView
        {
            get
            {
                return this.openInSpecifiedView;
            }
            set
            {
                this.openInSpecifiedView = value;
            }
        }

        [XmlAttribute]
        public bool RunAutoFormat
        {
            get
            {
                return this.runAutoFormat;
            }
            set
            {
                this.runAutoFormat = value;
            }
        }

        [XmlAttribute]
        public bool OverwriteExistingFile
        {
            get
            {
                return this.overwriteExistingFile;
            }
            set
            {
                this.overwriteExistingFile = value;
            }
        }

        [XmlAttribute]
        public string BuildAction { get; set; }

        [XmlAttribute]
        public string CustomTool { get; set; }

        public void SetBaseFolder(string baseFolderPath)
        {
            this.baseFolderPath = baseFolderPath;
            // If SourcePath is rooted, Path.Combine returns it unchanged and the base folder is
            // ignored.
            this.fullSourcePath = Path.Combine(this.baseFolderPath, this.SourcePath);
        }
    }
}
