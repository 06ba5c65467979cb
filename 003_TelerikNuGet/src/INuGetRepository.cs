using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Common;
using NuGet.Packaging.Core;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;

namespace Telerik.NuGet
{
    /// <summary>
    /// Reads package metadata from the fixed feed, trying each credential provider in turn.
    /// </summary>
    public interface INuGetRepository
    {
        /// <summary>
        /// Gets metadata for a specific Nuget packageId.
        /// </summary>
        /// <param name="packageId">The package identifier.</param>
        /// <param name="includePrerelease">Whether or not to include pre-release versions.</param>
        /// <returns>
        /// Asynchronously returns a list of <see cref="IPackageSearchMetadata"/> that match the given terms.
        /// </returns>
        Task<IEnumerable<IPackageSearchMetadata>> GetMetadataAsync(
            string packageId,
            bool includePrerelease = false,
            bool includeUnlisted = false);

        /// <summary>
        /// Gets metadata for a specific Nuget packageId.
        /// </summary>
        /// <param name="packageId">The package identifier.</param>
        /// <param name="includePrerelease">Whether or not to include pre-release versions.</param>
        /// <param name="cancellationToken">A cancellation token.</param>        
        /// <returns>
        /// Asynchronously returns a list of <see cref="IPackageSearchMetadata"/> that match the given terms.
        /// </returns>
        Task<IEnumerable<IPackageSearchMetadata>> GetMetadataAsync(
            string packageId,
            bool includePrerelease,
            bool includeUnlisted,
            CancellationToken cancellationToken);

        /// <summary>
        /// Makes every credential provider drop cached credentials so the next lookup reads them
        /// again.
        /// </summary>
        void ClearCredentialProvidersCache();
    }
}
