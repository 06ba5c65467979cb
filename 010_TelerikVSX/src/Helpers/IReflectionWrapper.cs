using System.Reflection;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Loads assemblies by name.
    /// </summary>
    public interface IReflectionWrapper
    {
        Assembly LoadAssembly(string fullName);
    }
}
