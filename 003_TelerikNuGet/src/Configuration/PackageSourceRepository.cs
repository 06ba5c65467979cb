using System;
using System.Linq;
using NuGet.Configuration;

namespace Telerik.NuGet.Configuration
{
    public class PackageSourceRepository : IPackageSourceRepository
    {
        private readonly IPackageSourceProvider packageSourceProvider;

        public PackageSourceRepository(IPackageSourceProvider packageSourceProvider)
        {
            this.packageSourceProvider = packageSourceProvider;
        }

        public PackageSourceCredential GetPackageSourceCredential(string source)
        {
            var packageSource = this.packageSourceProvider
                .LoadPackageSources()
                .FirstOrDefault(s => string.Equals(s.Source, source, StringComparison.Ordinal));

            return packageSource?.Credentials;
        }
    }
}
