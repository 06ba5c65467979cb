using System;
using System.Linq;
using Telerik.VSX.DistributionListing.Serialization;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Describes an assembly by the controls that the distribution metadata lists for it.
    /// </summary>
    internal class AssemblyDescriptionRetriever : IAssemblyDescriptionRetriever
    {
        private const string ControlsSeparator = ", ";
        private readonly DistributionMetadata distributionMetadata;

        public AssemblyDescriptionRetriever(DistributionMetadata distributionMetadata)
        {
            this.distributionMetadata = distributionMetadata ?? DistributionMetadata.Empty;
        }

        /// <summary>
        /// Gives the names of the assembly's controls, or an empty string when the metadata does
        /// not list the assembly.
        /// </summary>
        public string GetDescription(string assemblyName)
        {
            var assembliesMetadata = this.distributionMetadata.AssembliesMetadata;
            if (assembliesMetadata == null)
            {
                return string.Empty;
            }

            var assemblyMetadata = assembliesMetadata.FirstOrDefault(a => string.Equals(a.Name, assemblyName, StringComparison.OrdinalIgnoreCase));
            if (assemblyMetadata == null || assemblyMetadata.Controls == null)
            {
                return string.Empty;
            }

            return string.Join(ControlsSeparator, assemblyMetadata.Controls.Select(c => c.Name));
        }
    }
}
