using System.Collections.Generic;

namespace Telerik.VSX.Internal
{
    /// <summary>
    /// Finds the installed .NET SDKs, keyed by version folder name with the folder path as value.
    /// </summary>
    public interface IDotNetCoreSdkLocator
    {
        Dictionary<string, string> Sdks { get; }

        bool CheckSdkVersionInstalled(string versionSearchString);

        Dictionary<string, string> GetSdks(string versionSearchString);
    }
}
