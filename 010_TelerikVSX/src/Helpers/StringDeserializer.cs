/*
 * Deserializes an XML string into TSerializable using XmlSerializer. The namespace given at
 * construction is the default for elements that declare none.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.Helpers
{
    public class StringDeserializer<TSerializable> : IDeserializer<TSerializable>
    {
        private readonly string defaultNamespace;

        public StringDeserializer(string defaultNamespace)
        {
            this.defaultNamespace = defaultNamespace;
        }

        public TSerializable Deserialize(string serializedObject)
        {
            // A new serializer is built on every call.
            XmlSerializer serializer = new XmlSerializer(typeof(TSerializable), defaultNamespace);
            TSerializable result;
            using (StringReader reader = new StringReader(serializedObject))
            {
                result = (TSerializable)serializer.Deserialize(reader);
            }

            return result;
        }
    }
}
