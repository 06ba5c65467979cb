using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// Lists the install folders that the product's installers registered.
    /// </summary>
    public interface IInstallationRegistrySearcher
    {
        /// <summary>
        /// Gets the install folders registered under the given product key.
        /// </summary>
        IList<string> GetInstallFolders(string productInstallationKeyName);
    }
}
