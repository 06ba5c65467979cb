using System.Collections.Generic;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// Lists the folders of the downloaded distributions.
    /// </summary>
    public interface IDownloadFolderSearcher
    {
        /// <summary>
        /// Gets the folders under the download folder that hold a distribution.
        /// </summary>
        IList<string> GetDownloadFolders(DistributionSearchInfo distributionSearchInfo);
    }
}
