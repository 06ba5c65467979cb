namespace Telerik.VSX.SolutionManagement
{
    using System.Collections.Generic;

    /// <summary>
    /// The folder beside a solution that holds the distributions copied into it.
    /// </summary>
    public interface ISolutionStorage
    {
        /// <summary>
        /// Gets the folder that holds one subfolder per copied distribution.
        /// </summary>
        string DistributionsFolder { get; }

        /// <summary>
        /// Gets the definition files of the distributions copied into the solution.
        /// </summary>
        IList<string> GetDistributionFiles();

        /// <summary>
        /// Copies a distribution's assemblies, with the given folders relative to it, into the
        /// target folder.
        /// </summary>
        void CopyDistribution(string sourceFolder, IEnumerable<string> additionalRelativePaths, string targetFolder);

        /// <summary>
        /// Deletes a copied distribution.
        /// </summary>
        void DeleteDistribution(string distributionFolder);

        /// <summary>
        /// Makes a file of the storage writable before it is changed.
        /// </summary>
        void EnsureCheckedOut(string filePath);

        /// <summary>
        /// Hands every file of the storage to the solution's source control.
        /// </summary>
        void CommitAllFiles();
    }
}
