namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// Where a distribution was found.
    /// </summary>
    public enum DistributionKind
    {
        None,
        InstallFolder,
        Download,
        LocalInstall,
        SourceSample,
        Custom
    }
}
