using System.IO;
using System.Xml.Serialization;

namespace Telerik.UserSettings
{
    /// <summary>
    /// Utility class for serializing UserSettings in an XML file.
    /// </summary>
    public class UserSettingsSerializer<T>
    {
        /// <summary>
        /// Serializes an instance of <typeparamref name="T"/> as xml to a writer.
        /// </summary>
        /// <param name="userSettings">The instance to serialize.</param>
        /// <param name="writer">The text writer to serialize to.</param>
        public static void Serialize(T userSettings, TextWriter writer)
        {
            var serializer = UserSettingsSerializer<T>.Create();
            serializer.Serialize(writer, userSettings);
        }

        /// <summary>
        /// Deserializes xml to an instance of <typeparamref name="T"/>.
        /// </summary>
        /// <param name="reader">The text reader to deserialize from.</param>
        /// <returns>A populated instance of <typeparamref name="T"/>.</returns>
        public static T Deserialize(TextReader reader)
        {
            var serializer = UserSettingsSerializer<T>.Create();
            // The cast throws if the XML root maps to a different type than T; XmlSerializer
            // reports malformed XML as InvalidOperationException.
            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// A new XmlSerializer is built on every call, so Serialize and Deserialize share no state
        /// between calls.
        /// </summary>
        private static XmlSerializer Create()
        {
            return new XmlSerializer(typeof(T));
        }
    }
}
