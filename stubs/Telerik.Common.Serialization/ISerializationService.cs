// Stand-in for Telerik.Common.Serialization.ISerializationService of the vendor's serialization
// service.
namespace Telerik.Common.Serialization
{
    public interface ISerializationService
    {
        string Serialize(object value);

        T Deserialize<T>(string text);
    }
}
