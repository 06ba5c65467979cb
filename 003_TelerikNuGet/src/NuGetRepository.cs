/*
 * Fetches package metadata from a fixed NuGet v3 feed. It tries each credential provider's job in
 * turn until one yields credentials with which the query succeeds. Jobs come from the credential
 * service with caching on. Each non-null credential produces a package source and a v3 repository,
 * and the first metadata result ends the loop. Failed attempts are collected and logged. If
 * nothing succeeds, the method throws an AggregateException, adding a configuration exception when
 * no credentials were found at all. ClearCredentialProvidersCache forwards to the providers, so
 * the next call reads stored credentials afresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;
using Telerik.NuGet.Credentials;
using Telerik.NuGet.Logging;
using Telerik.NuGet.Exceptions;
using ICredentialService = Telerik.NuGet.Credentials.ICredentialService;

namespace Telerik.NuGet
{
    public class NuGetRepository : INuGetRepository
    {
        private const string MissingCredentialsError = "Telerik NuGet feed credentials are missing or cannot be provided.";
        private readonly ICredentialService credentialService;
        private readonly Uri telerikNuGetFeedUrl;
        private readonly ErrorLogger logger;

        /// <summary>
        /// By default, only providers from this library's own assembly are found, and errors go to
        /// a handler that does nothing.
        /// </summary>
        public NuGetRepository()
            : this(new List<ComposablePartCatalog>(), new BaseErrorLogger())
        {
        }

        public NuGetRepository(IEnumerable<ComposablePartCatalog> catalogs, ErrorLogger logger)
        {
            // Provider composition happens here, so a composition failure makes this constructor
            // throw.
            this.credentialService = new CredentialService(catalogs, logger);
            this.telerikNuGetFeedUrl = new Uri("https://packages.vendor.example/v3/index.json");
            this.logger = logger;
        }

        /// <summary>
        /// Gets metadata for a specific Nuget packageId.
        /// </summary>
        /// <param name="packageId">The package identifier.</param>
        /// <param name="includePrerelease">Whether or not to include pre-release versions.</param>
        /// <returns>
        /// Asynchronously returns a list of <see cref="IPackageSearchMetadata"/> that match the given terms.
        /// </returns>
        public async Task<IEnumerable<IPackageSearchMetadata>> GetMetadataAsync(
            string packageId,
            bool includePrerelease = false,
            bool includeUnlisted = false)
        {
            // Delegates with a token that never cancels.
            return await GetMetadataAsync(
                packageId,
                includePrerelease,
                includeUnlisted,
                CancellationToken.None);
        }

        /// <summary>
        /// Gets metadata for a specific Nuget packageId.
        /// </summary>
        /// <param name="packageId">The package identifier.</param>
        /// <param name="includePrerelease">Whether or not to include pre-release versions.</param>
        /// <param name="cancellationToken">A cancellation token.</param>        
        /// <returns>
        /// Asynchronously returns a list of <see cref="IPackageSearchMetadata"/> that match the given terms.
        /// </returns>
        public async Task<IEnumerable<IPackageSearchMetadata>> GetMetadataAsync(
            string packageId,
            bool includePrerelease,
            bool includeUnlisted,
            CancellationToken cancellationToken)
        {
            // Collects one entry per failed attempt, in the order of the jobs. Because the service
            // is asked for cached jobs, repeated calls reuse the first non-empty job list.
            List<Exception> exceptions = new List<Exception>();

            // Try to get metadata from any successfully configured credential provider.
            foreach (var networkCredentialJob in credentialService.GetNetworkCredentials(telerikNuGetFeedUrl, true))
            {
                try
                {
                    // Running the job calls the provider now. A provider exception is logged
                    // inside the job and again by the catch below.
                    var networkCredentials = await networkCredentialJob();
                    if (networkCredentials == null)
                    {
                        // A null credential is not treated as a failure: the loop moves on to the
                        // next provider without recording anything.
                        continue;
                    }

                    // NetworkCredential answers GetCredential with itself, so this yields the same
                    // user name and password the job returned.
                    NetworkCredential nugetCredentials = networkCredentials.GetCredential(telerikNuGetFeedUrl, Constants.BasicAuthenticationTypeString);
                    // The source name and the credential key are both the feed address. The
                    // password is taken from the credential's string Password and is marked as
                    // clear text, with no list of allowed authentication types.
                    var packageSource = new PackageSource("https://packages.vendor.example/v3/index.json")
                    {
                        Credentials = new PackageSourceCredential("https://packages.vendor.example/v3/index.json", nugetCredentials.UserName, nugetCredentials.Password, true, null)
                    };
                    // Uses the Core v3 resource providers, so the feed must serve a v3 service
                    // index.
                    var provider = Repository.Provider.GetCoreV3();
                    var repository = Repository.CreateSource(provider, packageSource);
                    var metadataResource = await repository.GetResourceAsync<PackageMetadataResource>();
                    // Each attempt gets its own cache context, which is disposed once the query
                    // has finished.
                    using (var cacheContext = new SourceCacheContext())
                    {
                        // The first query that completes ends the method, even when its result is
                        // empty, and the remaining jobs never run.
                        return await metadataResource.GetMetadataAsync(
                            packageId, includePrerelease, includeUnlisted, cacheContext, logger, cancellationToken
                        );
                    }
                }
                catch (Exception ex)
                {
                    // A failure is recorded and logged, and the loop goes on to the next provider
                    // instead of stopping.
                    exceptions.Add(ex);
                    this.logger.LogError(ex, "VSExtensions", "NugetConfigurationError");
                }
            }

            // No recorded exceptions means every job returned null or there were no providers, so
            // a configuration exception explains the failure.
            if (exceptions.Count == 0)
            {
                exceptions.Add(new TelerikNuGetConfigurationException(MissingCredentialsError));
            }

            // Reaching this point always throws, because a successful query has already returned.
            throw new AggregateException(exceptions);
        }

        public void ClearCredentialProvidersCache()
        {
            // Resets each provider's credential cache. The service keeps its job list, but those
            // jobs call the providers again and so pick up newly stored credentials.
            this.credentialService.ClearCredentialProvidersCache();
        }
    }
}
