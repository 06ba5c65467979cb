using NuGet.Configuration;

namespace Telerik.NuGet.Configuration
{
    /// <summary>
    /// Gives the package sources of the current user's NuGet settings (the machine-wide and user
    /// NuGet.Config files).
    /// </summary>
    public class PackageSourceProviderFactory
    {
        public IPackageSourceProvider GetCurrentUserPackageSourceProvider()
        {
            var settings = Settings.LoadDefaultSettings(root: null);
            return new PackageSourceProvider(settings);
        }
    }
}
