using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Telerik.NuGet.Credentials
{
    /// <summary>
    /// Builds lazy credential jobs, one per discovered provider.
    /// </summary>
    public interface ICredentialService
    {
        /// <summary>
        /// Returns a collection of jobs that, on execution, collect network credentials
        /// from any available sources (based on the available ICredentialProvider-implementing
        /// Lazy wrappers).
        /// </summary>
        IList<Func<Task<NetworkCredential>>> GetNetworkCredentials(Uri uri, bool useCachedCredentials = false);

        /// <summary>
        /// Returns a collection of jobs that, on execution, collect network credentials
        /// from any available sources (based on the available ICredentialProvider-implementing
        /// Lazy wrappers).
        /// </summary>
        IList<Func<Task<NetworkCredential>>> GetNetworkCredentials(Uri uri, string authType, CancellationToken cancellationToken, bool useCachedCredentials = false);

        /// <summary>
        /// Forwards invalidation to every provider.
        /// </summary>
        void ClearCredentialProvidersCache();
    }
}
