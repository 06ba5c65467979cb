namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    /// <summary>
    /// A distribution found on this machine, as the distribution choosers list it.
    /// </summary>
    public interface IDistributionToken
    {
        /// <summary>
        /// Gets the version of the distribution.
        /// </summary>
        System.Version Version { get; }

        /// <summary>
        /// Gets where the distribution was found.
        /// </summary>
        DistributionKind Kind { get; }

        /// <summary>
        /// Gets the licence the distribution is built with.
        /// </summary>
        DistributionConfiguration Configuration { get; }

        /// <summary>
        /// Gets a value indicating whether the distribution is a latest internal build.
        /// </summary>
        bool IsLIB { get; }
    }
}
