namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Reads an object from its serialized form.
    /// </summary>
    public interface IDeserializer<T>
    {
        T Deserialize(string source);
    }
}
