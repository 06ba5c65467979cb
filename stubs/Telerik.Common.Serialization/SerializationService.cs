// Stand-in for Telerik.Common.Serialization.SerializationService of the vendor's serialization
// service: JSON through Newtonsoft.Json.
using Newtonsoft.Json;

namespace Telerik.Common.Serialization
{
    public class SerializationService : ISerializationService
    {
        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public T Deserialize<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
