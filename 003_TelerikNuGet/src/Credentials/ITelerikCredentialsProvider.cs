using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Configuration;
using Telerik.NuGet.Credentials;

namespace Telerik.NuGet.Credentials
{
    /// <summary>
    /// Use this interface to provide the credentials for the Telerik NuGet feed.
    /// 
    /// Implementations of this interface will be discovered within the host extension and
    /// will be used as one of the sources for the credentials when GetMetadataAsync is called.
    /// 
    /// </summary>
    public interface ITelerikCredentialsProvider
    {
        /// <summary>
        /// Gets valid credentials to be used for authenticating when accessing the Telerik NuGet feed.
        /// </summary>
        Task<ICredentials> GetCredentialsAsync(Uri uri, CancellationToken cancellationToken);

        /// <summary>
        /// Invalidates any internal cache within the implementation of this interface.
        /// This method should be called when there is a need to remove any old and stale credentials.
        /// </summary>
        void InvalidateCredentialsCache();
    }
}
