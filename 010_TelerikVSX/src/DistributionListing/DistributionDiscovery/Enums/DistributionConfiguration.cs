namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// The licence a distribution is built with.
    /// </summary>
    public enum DistributionConfiguration
    {
        Trial,
        Commercial
    }
}
