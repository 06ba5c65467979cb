namespace Telerik.VSX.DistributionListing.Serialization
{
    /// <summary>
    /// A document-processing library that the configure wizard offers.
    /// </summary>
    public class LibraryMetadata
    {
    }
}
