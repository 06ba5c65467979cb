using System;
using System.Collections.Generic;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Reads which versions of a package a local repository holds.
    /// </summary>
    public interface INuGetPackageReader
    {
        IList<Version> GetPackageAvailableVersions(string packageName);

        Version GetPackageLatestVersion(string packageName);
    }
}
