namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Gives the description that is shown beside an assembly of a distribution.
    /// </summary>
    public interface IAssemblyDescriptionRetriever
    {
        /// <summary>
        /// Gets the description of the assembly with the given simple name.
        /// </summary>
        string GetDescription(string assemblyName);
    }
}
