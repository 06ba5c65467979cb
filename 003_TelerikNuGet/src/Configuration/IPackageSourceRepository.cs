using NuGet.Configuration;

namespace Telerik.NuGet.Configuration
{
    /// <summary>
    /// Reads the saved package sources of the NuGet settings.
    /// </summary>
    public interface IPackageSourceRepository
    {
        /// <summary>
        /// The credential saved for the source whose URL is exactly <paramref name="source"/>, or
        /// null.
        /// </summary>
        PackageSourceCredential GetPackageSourceCredential(string source);
    }
}
