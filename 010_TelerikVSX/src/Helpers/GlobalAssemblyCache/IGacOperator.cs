using System.Collections.Generic;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// Installs assemblies into the GAC and removes them.
    /// </summary>
    public interface IGacOperator
    {
        bool AddAssemblyToGAC(string assemblyFilePath);

        bool AddAssembliesToGAC(IEnumerable<string> assemblyLoadInformations);

        bool RemoveAssemblyFromGAC(string assemblyName);
    }
}
