/*
 * Finds installed .NET SDK versions by listing the numbered folders under dotnet\sdk in both the
 * Program Files and the Program Files (x86) folders. Each version folder name maps to its full
 * path. The first read of Sdks runs the scan once and caches the merged map. GetSdks and
 * CheckSdkVersionInstalled then filter that cached map by version prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.OperatingSystem;

namespace Telerik.VSX.Internal
{
    public class DotNetCoreSdkLocator : IDotNetCoreSdkLocator
    {
        private readonly IFileOperator fileOperator;
        private readonly IOperatingSystem operatingSystem;

        /// <summary>
        /// Null until Sdks is first read. After that the same dictionary is returned, so SDKs
        /// installed later are not seen by this instance.
        /// </summary>
        private Dictionary<string, string> dotNetCoreSdks;

        /// <summary>
        /// The default wiring reads Program Files paths through an operating system wrapper bound
        /// to the local machine registry.
        /// </summary>
        public DotNetCoreSdkLocator() : this(new FileOperator(), new OperatingSystem.OperatingSystem(Registry.RegistryOperator.LocalMachine))
        {
        }

        public DotNetCoreSdkLocator(IFileOperator fileOperator, IOperatingSystem operatingSystem)
        {
            this.fileOperator = fileOperator;
            this.operatingSystem = operatingSystem;
        }

        public Dictionary<string, string> Sdks
        {
            get
            {
                if (dotNetCoreSdks == null)
                {
                    dotNetCoreSdks = GetSdks();
                }

                return dotNetCoreSdks;
            }
        }

        public bool CheckSdkVersionInstalled(string versionSearchString)
        {
            return GetSdks(versionSearchString).Any();
        }

        /// <summary>
        /// Matches by plain string prefix on the version folder name: "3.1" returns both "3.1.100"
        /// and "3.1.426", and "3" returns every 3.x entry. Each call returns a new dictionary,
        /// which is empty when nothing matches.
        /// </summary>
        public Dictionary<string, string> GetSdks(string versionSearchString)
        {
            return Sdks.Where(sdk => sdk.Key.StartsWith(versionSearchString)).ToDictionary(
                sdk => sdk.Key,
                sdk => sdk.Value);
        }

        private Dictionary<string, string> GetSdks()
        {
            var programFilesSdkPath = operatingSystem.GetProgramFilesPath();

            Dictionary<string, string> programFilesSDKs = null;
            if (fileOperator.CheckDirectoryExists(programFilesSdkPath))
            {
                programFilesSDKs = GetDotNetSDKs(programFilesSdkPath);
            }

            var programFilesx86SdksPath = operatingSystem.GetProgramFilesx86Path();

            Dictionary<string, string> programFilesx86SDKs = null;
            if (fileOperator.CheckDirectoryExists(programFilesx86SdksPath))
            {
                programFilesx86SDKs = GetDotNetSDKs(programFilesx86SdksPath);
            }

            // A root folder that exists but has no dotnet\sdk folder yields an empty map, not
            // null, so null here only means the root folder itself is absent.
            if (programFilesSDKs == null && programFilesx86SDKs == null)
            {
                return new Dictionary<string, string>();
            }

            if (programFilesx86SDKs == null)
            {
                return programFilesSDKs;
            }

            if (programFilesSDKs == null)
            {
                return programFilesx86SDKs;
            }

            return MergeSDKLocations(programFilesSDKs, programFilesx86SDKs);
        }

        private Dictionary<string, string> GetDotNetSDKs(string programFilesPath)
        {
            var dotnetSdkFolderPath = fileOperator.CombinePath(
                programFilesPath,
                @"dotnet\sdk\");

            if (fileOperator.CheckDirectoryExists(dotnetSdkFolderPath))
            {
                return GetSDKVersions(dotnetSdkFolderPath);
            }

            return new Dictionary<string, string>();
        }

        private Dictionary<string, string> GetSDKVersions(string sdkPath)
        {
            // Only folders whose name starts with a digit are kept, and the folder name becomes
            // the key, e.g. "6.0.100" maps to that folder's full path.
            return fileOperator
                .EnumerateDirectories(sdkPath)
                .Where(d => char.IsDigit(d.Name[0]))
                .ToDictionary(
                    di => di.Name,
                    di => di.FullName
                );
        }

        private Dictionary<string, string> MergeSDKLocations(
            Dictionary<string, string> programFilesSDKs,
            Dictionary<string, string> programFilesx86SDKs)
        {
            // When the 64-bit map is empty, the x86 map is returned as is. Otherwise x86 versions
            // are added into the 64-bit map, which is changed in place, and a version found in
            // both keeps its 64-bit path.
            if (programFilesSDKs.Count == 0)
            {
                return programFilesx86SDKs;
            }

            foreach (var sdk in programFilesx86SDKs)
            {
                if (!programFilesSDKs.ContainsKey(sdk.Key))
                {
                    programFilesSDKs.Add(sdk.Key, sdk.Value);
                }
            }

            return programFilesSDKs;
        }
    }
}
