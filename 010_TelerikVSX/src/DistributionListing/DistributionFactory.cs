using System.IO;
using Telerik.VSX.DistributionListing.Serialization;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Creates the distribution that a main assembly's load information points at: the folder of
    /// the main assembly, rooted at that assembly.
    /// </summary>
    public class DistributionFactory
    {
        /// <summary>
        /// Creates the distribution rooted at the main assembly, without assembly descriptions.
        /// </summary>
        /// <param name="mainAssemblyLoadInformation">The path of the main assembly.</param>
        /// <param name="distributionInfo">The releases' metadata.</param>
        public virtual Distribution CreateDistribution(string mainAssemblyLoadInformation, DistributionInfo distributionInfo)
        {
            return this.CreateDistribution(mainAssemblyLoadInformation, distributionInfo, DistributionMetadata.Empty);
        }

        /// <summary>
        /// Creates the distribution rooted at the main assembly; its items are described by the
        /// given metadata.
        /// </summary>
        /// <param name="mainAssemblyLoadInformation">The path of the main assembly.</param>
        /// <param name="distributionInfo">The releases' metadata.</param>
        /// <param name="distributionMetadata">The assemblies' and themes' metadata.</param>
        public virtual Distribution CreateDistribution(string mainAssemblyLoadInformation, DistributionInfo distributionInfo, DistributionMetadata distributionMetadata)
        {
            var distributionFolder = Path.GetDirectoryName(mainAssemblyLoadInformation);
            var rootAssemblyFileName = Path.GetFileName(mainAssemblyLoadInformation);
            var descriptionRetriever = new AssemblyDescriptionRetriever(distributionMetadata);

            return new FileBasedDistribution(distributionFolder, rootAssemblyFileName, distributionInfo ?? DistributionInfo.Empty, descriptionRetriever);
        }
    }
}
