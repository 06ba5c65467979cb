using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Decides which assemblies are left out of a distribution.
    /// </summary>
    public interface IAssemblyFilter
    {
        /// <summary>
        /// Checks whether the assembly is left out.
        /// </summary>
        /// <returns>True if the assembly is filtered out; otherwise, false.</returns>
        bool IsAssemblyFiltered(AssemblyWrap assemblyWrap);
    }
}
