namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Turns an assembly's full name into its simple name.
    /// </summary>
    public interface IAssemblyNameConverter
    {
        string GetShortAssemblyName(string assemblyName);
    }
}
