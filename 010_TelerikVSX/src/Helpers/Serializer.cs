/*
 * Writes and reads a TSerializable object as an XML file using XmlSerializer. Serialize creates
 * the file or truncates an existing one. Deserialize throws if the file is missing or its XML does
 * not fit the type.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.Helpers
{
    public class Serializer<TSerializable> : ISerializer<TSerializable>, IDeserializer<TSerializable>
    {
        public void Serialize(string filePath, TSerializable serializable)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TSerializable));
            using (FileStream fileStream = File.Create(filePath))
            {
                serializer.Serialize(fileStream, serializable);
            }
        }

        public TSerializable Deserialize(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TSerializable));
            TSerializable result;
            using (TextReader reader = new StreamReader(filePath))
            {
                result = (TSerializable)serializer.Deserialize(reader);
            }

            return result;
        }
    }
}
