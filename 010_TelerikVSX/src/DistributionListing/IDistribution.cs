using System.Reflection;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// A set of assemblies that ship together.
    /// </summary>
    public interface IDistribution
    {
        /// <summary>
        /// Gets the items of the distribution.
        /// </summary>
        DistributionItemList Items { get; }

        /// <summary>
        /// Checks whether the assembly belongs to the distribution.
        /// </summary>
        /// <param name="assemblyName">Assembly to check.</param>
        /// <param name="compareVersions">Whether the version must match as well.</param>
        /// <returns>True if the assembly conforms; otherwise, false.</returns>
        bool CheckAssemblyConforms(AssemblyName assemblyName, bool compareVersions);
    }
}
