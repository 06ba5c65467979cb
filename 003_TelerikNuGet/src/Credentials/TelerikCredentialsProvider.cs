/*
 * Exported provider that reads the stored credential for a URI from the current user's package
 * source settings. It caches the result as a completed task. The first call creates the settings
 * repository, and later calls return the cached task until InvalidateCredentialsCache clears it.
 */
using System;
using System.ComponentModel.Composition;
using System.Net;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Configuration;
using Telerik.NuGet.Configuration;

namespace Telerik.NuGet.Credentials
{
    [Export(typeof(ITelerikCredentialsProvider))]
    public class TelerikCredentialsProvider : ITelerikCredentialsProvider
    {
        private IPackageSourceRepository packageSourceRepository;
        private Task<ICredentials> credentials;

        public Task<ICredentials> GetCredentialsAsync(Uri uri, CancellationToken cancellationToken)
        {
            // The cached task is returned whatever the URI. A cached task holding null also
            // counts, so missing credentials stay missing until the cache is invalidated.
            if (credentials != null)
            {
                return credentials;
            }

            this.InitializePackageSourceRepository();
            // The lookup key is the URI text exactly as it was written, not a normalized form.
            var sourceCredential = packageSourceRepository.GetPackageSourceCredential(uri.OriginalString);

            return this.credentials = Task.FromResult<ICredentials>(sourceCredential == null ?
                    null :
                    new TelerikCredentials(sourceCredential.Username, GetSecureString(sourceCredential.Password)));
        }

        public void InvalidateCredentialsCache()
        {
            this.credentials = null;
        }

        private void InitializePackageSourceRepository()
        {
            if (this.packageSourceRepository == null)
            {
                var packageSourceProviderFactory = new PackageSourceProviderFactory();
                var settings = packageSourceProviderFactory.GetCurrentUserPackageSourceProvider();
                this.packageSourceRepository = new PackageSourceRepository(settings);
            }
        }

        /// <summary>
        /// Copies the string's characters into a new SecureString. The fixed block pins the array
        /// so the pointer stays valid while the copy is made.
        /// </summary>
        private unsafe SecureString GetSecureString(string str)
        {
            var chars = str.ToCharArray();
            fixed(char* pChars = chars)
            {
                return new SecureString(pChars, chars.Length);
            }
        }
    }
}
