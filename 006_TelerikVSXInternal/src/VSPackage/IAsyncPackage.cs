using System;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.Internal.VSPackage
{
    /// <summary>
    /// A package that hands out services asynchronously and tells when it has finished loading.
    /// </summary>
    public interface IAsyncPackage : IAsyncServiceProvider
    {
        event EventHandler PackageLoaded;
    }
}
