/*
 * Finds gacutil.exe for a Visual Studio version string such as "12.0". It reads an SDK install
 * folder from the registry and searches beneath it. Two tables keyed by the same version strings
 * give the registry key to read and the tools folder relative to that install folder. Only "11.0",
 * "12.0", "14.0", "15.0" and "16.0" are known; any other version ends in
 * ArgumentOutOfRangeException. File and registry access go through injectable operators, and the
 * default constructor uses FileOperator and RegistryOperator.LocalMachine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Registry;
using System.IO;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    public class GacUtilLocator
    {
        /// <summary>
        /// This value's string is joined with the relative tools folder from the second table.
        /// </summary>
        private const string WindowsSDKPathRegistryValueName = "InstallationFolder";
        private readonly IDictionary<string, string> windowsSDKRegistryKeys = new Dictionary<string, string>
        {
            { "11.0", @"SOFTWARE\Microsoft\Microsoft SDKs\Windows\v8.0A" }, // For VS 2012
            { "12.0", @"SOFTWARE\Microsoft\Microsoft SDKs\Windows\v8.1A" }, // For VS 2013
            { "14.0", @"SOFTWARE\Microsoft\Microsoft SDKs\Windows\v8.1A" }, // For VS 2015
            { "15.0", @"SOFTWARE\Microsoft\Microsoft SDKs\NETFXSDK" }, // For VS 2017
            { "16.0", @"SOFTWARE\Microsoft\Microsoft SDKs\NETFXSDK" }  // For VS 2019
        };

        private readonly IDictionary<string, string> visualStudioToolsRelativeLocation = new Dictionary<string, string>
        {
            { "11.0", @"bin\NETFX 4.0 Tools" }, // For VS 2012
            { "12.0", @"bin\NETFX 4.5.1 Tools" }, // For VS 2013
            { "14.0", @"bin\NETFX 4.5.1 Tools" }, // For VS 2015
            { "15.0", @"bin\" }, // For VS 2017
            { "16.0", @"bin\" }, // For VS 2019
        };

        private IFileOperator fileOperator;
        private IRegistryOperator registryOperator;

        public GacUtilLocator() : this(new FileOperator(), RegistryOperator.LocalMachine)
        {
        }

        public GacUtilLocator(IFileOperator fileOperator, IRegistryOperator registryOperator)
        {
            this.fileOperator = fileOperator;
            this.registryOperator = registryOperator;
        }

        public string GetGacUtilLocation(string visualStudioVersion)
        {
            var visualStudioToolsLocation = this.GetVisualStudioToolsLocation(visualStudioVersion);
            if (visualStudioToolsLocation == null)
            {
                return null;
            }

            // The search covers every subfolder and takes the first match in enumeration order.
            // With the "bin\" entries for 15.0 and 16.0, the match can come from any subfolder of
            // bin that holds gacutil.exe.
            var gacUtilPath = this.fileOperator.GetDirectoryFiles(visualStudioToolsLocation, "gacutil.exe", SearchOption.AllDirectories).FirstOrDefault();
            if (string.IsNullOrEmpty(gacUtilPath) || !this.fileOperator.CheckExists(gacUtilPath))
            {
                return null;              
            }

            return gacUtilPath;
        }

        private string GetVisualStudioToolsLocation(string visualStudioVersion)
        {
            try
            {
                string visualStudioToolsLocation = null;
                IRegistryKey visualStudioToolsInstallationFolder = this.GetVisualStudioToolsInstallationFolder(visualStudioVersion);
                if (visualStudioToolsInstallationFolder != null)
                {
                    // A missing or non-string value leaves null, which GetGacUtilLocation turns
                    // into a null result. For example, with 12.0 the InstallationFolder under the
                    // v8.1A key is joined with bin\NETFX 4.5.1 Tools.
                    visualStudioToolsLocation = visualStudioToolsInstallationFolder.GetValue(WindowsSDKPathRegistryValueName) as string;
                    if (visualStudioToolsLocation != null)
                    {
                        visualStudioToolsLocation = this.fileOperator.CombinePath(visualStudioToolsLocation, this.visualStudioToolsRelativeLocation[visualStudioVersion]);
                    }
                }

                return visualStudioToolsLocation;
            }
            catch (KeyNotFoundException)
            {
                // An unknown version makes either table's lookup throw KeyNotFoundException,
                // including the lookups inside GetVisualStudioToolsInstallationFolder. That
                // exception is rethrown here as ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException("Visual Studio version not supported.");
            }
        }

        private IRegistryKey GetVisualStudioToolsInstallationFolder(string visualStudioVersion)
        {
            IRegistryKey visualStudioToolsInstallationFolder = null;
            // For VS 2017 and later
            if (visualStudioVersion.CompareTo("15.0") >= 0)
            {
                var windowsSDKInstallations = this.registryOperator.GetSubKeyNames(this.windowsSDKRegistryKeys[visualStudioVersion]);
                // Each installed SDK version is a subkey. The first one that opens is used, so the
                // choice follows the order that GetSubKeyNames returns.
                foreach (var version in windowsSDKInstallations)
                {
                    var windowsSDKPathKey = this.fileOperator.CombinePath(this.windowsSDKRegistryKeys[visualStudioVersion], version);
                    visualStudioToolsInstallationFolder = this.registryOperator.OpenSubKey(windowsSDKPathKey, false);

                    if (visualStudioToolsInstallationFolder != null)
                    {
                        break;
                    }
                }
            }
            else // For VS 2012, VS 2013 and VS 2015
            {
                // Older versions read one fixed key. The result is null when that key is absent.
                visualStudioToolsInstallationFolder = this.registryOperator.OpenSubKey(this.windowsSDKRegistryKeys[visualStudioVersion], false);
            }

            return visualStudioToolsInstallationFolder;
        }
    }
}
