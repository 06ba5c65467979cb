/*
 * Turns each composed credential provider into a deferred job that fetches a NetworkCredential for
 * a URI. The importer is built in the constructor and supplies the provider list.
 * GetNetworkCredentials wraps each provider in a closure without invoking it, so no credential
 * lookup happens until a caller runs a job. The most recently built job list is kept in a field
 * and returned again when the caller asks for cached credentials. ClearCredentialProvidersCache
 * only forwards to the importer, which tells every provider to drop its own cache. It leaves the
 * stored job list as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Configuration;
using Telerik.NuGet.Logging;

namespace Telerik.NuGet.Credentials
{
    internal class CredentialService : ICredentialService
    {
        private readonly CredentialsProviderImporter credentialsProviderImporter;
        private readonly ErrorLogger logger;
        /// <summary>
        /// Holds the last job list built by either public overload. Its entries are closures, so
        /// reusing the list calls the providers again, and each provider's own cache decides
        /// whether data is read afresh.
        /// </summary>
        private IList<Func<Task<NetworkCredential>>> cachedNetworkCredentials;

        /// <summary>
        /// With an empty catalog list, only providers exported from the importer's own assembly are
        /// found, and the logger discards the exception callbacks.
        /// </summary>
        public CredentialService()
            : this(new List<ComposablePartCatalog>(), new BaseErrorLogger())
        {
        }

        public CredentialService(IEnumerable<ComposablePartCatalog> catalogs, ErrorLogger logger)
        {
            // Composition runs inside the importer's constructor and rethrows after logging, so
            // constructing this service can throw.
            this.credentialsProviderImporter = new CredentialsProviderImporter(catalogs, logger);
            this.logger = logger;
        }

        /// <summary>
        /// Returns a collection of jobs that, on execution, collect network credentials
        /// from any available sources (based on the available ICredentialProvider-implementing
        /// Lazy wrappers).
        /// </summary>
        public IList<Func<Task<NetworkCredential>>> GetNetworkCredentials(Uri uri, bool useCachedCredentials = false)
        {
            // Uses the Basic scheme and a token that never cancels.
            return this.GetNetworkCredentials(uri, Constants.BasicAuthenticationTypeString, CancellationToken.None, useCachedCredentials);
        }

        /// <summary>
        /// Returns a collection of jobs that, on execution, collect network credentials
        /// from any available sources (based on the available ICredentialProvider-implementing
        /// Lazy wrappers).
        /// </summary>
        public IList<Func<Task<NetworkCredential>>> GetNetworkCredentials(Uri uri, string authType, CancellationToken cancellationToken, bool useCachedCredentials = false)
        {
            if (useCachedCredentials)
            {
                // An empty list counts as absent, so a cached call retries the build. A non-empty
                // list is returned as it is, with its jobs still bound to the URI, scheme and
                // token of the call that built it.
                if (this.cachedNetworkCredentials == null || this.cachedNetworkCredentials.Count == 0)
                {
                    this.cachedNetworkCredentials = this.GetNetworkCredentials(uri, authType, cancellationToken);
                }

                return this.cachedNetworkCredentials;
            }

            // An uncached call also replaces the stored list, so the next cached call returns
            // these jobs.
            return cachedNetworkCredentials = this.GetNetworkCredentials(uri, authType, cancellationToken);
        }

        public void ClearCredentialProvidersCache()
        {
            this.credentialsProviderImporter.ClearCredentialProvidersCache();
        }

        private IList<Func<Task<NetworkCredential>>> GetNetworkCredentials(Uri uri, string authType, CancellationToken cancellationToken)
        {
            IList<Func<Task<NetworkCredential>>> networkCredentialJobs = new List<Func<Task<NetworkCredential>>>();

            // The argument provider.Value is evaluated while the list is built, so each Lazy
            // provider is instantiated here, before any job runs.
            foreach (var provider in credentialsProviderImporter.ImportedProviders)
            {
                networkCredentialJobs.Add(this.GetNetworkCredentialAsync(provider.Value, uri, authType, cancellationToken));
            }

            return networkCredentialJobs;
        }

        private Func<Task<NetworkCredential>> GetNetworkCredentialAsync(ITelerikCredentialsProvider provider, Uri uri, string authType, CancellationToken cancellationToken)
        {
            // The closure captures the provider, URI, scheme and token, and every invocation calls
            // the provider again.
            return async () =>
            {
                try
                {
                    var credentials = await provider.GetCredentialsAsync(uri, cancellationToken);

                    if (credentials != null)
                    {
                        // A provider that returns no credentials, or credentials that give nothing
                        // for this scheme, makes the job yield null rather than throw.
                        var credential = credentials.GetCredential(uri, authType);
                        if (credential != null)
                        {
                            return credential;
                        }
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    // Logs the failure and rethrows it, so the caller that awaits the job still
                    // receives the original exception.
                    this.logger.LogError(ex, "VSExtensions", "NugetConfigurationError");
                    throw;
                }
            };
        }
    }
}
