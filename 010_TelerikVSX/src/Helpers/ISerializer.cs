namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Writes an object to a file.
    /// </summary>
    public interface ISerializer<T>
    {
        void Serialize(string filePath, T serializable);
    }
}
