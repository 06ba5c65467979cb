using System.Collections.Generic;

namespace Telerik.VSX.Internal.VisualStudio
{
    /// <summary>
    /// What is known of the running Visual Studio.
    /// </summary>
    public interface IVisualStudioInfo
    {
        string Version { get; }

        string Edition { get; }

        bool IsInDebug { get; }

        IEnumerable<string> InstalledPackages { get; }

        string GetServicePack();

        string GetServicePackVersion();
    }
}
