/*
 * Turns each non-comment child of a Files element into a FileInfo, using one shared XmlSerializer
 * and keeping document order.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Telerik.VSX.TextTemplating.Configuration
{
    internal class FileInfoDeserializer
    {
        public static IList<FileInfo> Deserialize(XmlNode files)
        {
            var outputFiles = new List<FileInfo>();
            var serializer = new XmlSerializer(typeof(FileInfo));

            foreach (XmlNode node in files.ChildNodes)
            {
                // Comments are skipped; every other child must be an element that the FileInfo
                // serializer accepts.
                if (node is XmlComment)
                {
                    continue;
                }

                FileInfo fileInfo;

                using (XmlNodeReader reader = new XmlNodeReader(node))
                {
                    fileInfo = (FileInfo)serializer.Deserialize(reader);
                }

                outputFiles.Add(fileInfo);
            }

            return outputFiles;
        }
    }
}
