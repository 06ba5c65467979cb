/*
 * Static helpers that build Visual Studio registry paths and read the registry directly through
 * Microsoft.Win32. They cover the toolbox package key for the running DTE and the
 * ToolboxControlsInstaller key for a version. They also check whether an assembly is registered
 * there under the current user or local machine hive, and read the install folders recorded for a
 * product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using EnvDTE;

namespace Telerik.VSX.Helpers
{
    internal class Registry
    {
        public const string InstallDirRegistryKeyFormatString = @"Software\Telerik\{0}\";
        public const string InstallDirRegistryValue = "InstallDir";

        private const string TCIPackageGuidString = "{2c298b35-07da-45f1-96a3-be55d91c8d7a}";
        private const string ToolboxInstallerRegistryKeyPattern = @"SOFTWARE\Microsoft\VisualStudio\{0}\ToolboxControlsInstaller";

        public static string GetToolboxPackageRegistryKey(DTE dte)
        {
            // With dte.Version "12.0", this gives Software\Microsoft\VisualStudio\12.0\Packages\
            // followed by the package GUID and \Toolbox. The path carries no hive.
            var toolboxKey = Path.Combine(@"Software\Microsoft\VisualStudio\", dte.Version, @"Packages\", TCIPackageGuidString, "Toolbox");
            return toolboxKey;
        }

        public static string GetToolboxInstallerKeyPath(string visualStudioVersion)
        {
            var toolboxInstallerKeyPath = string.Format(ToolboxInstallerRegistryKeyPattern, visualStudioVersion);
            return toolboxInstallerKeyPath;
        }

        public static bool CheckVisualStudioToolboxItems(string version, string fullAssemblyName)
        {
            // Both hives are always queried. A match needs a subkey name equal to fullAssemblyName
            // under case-sensitive comparison.
            bool golbal = CheckVisualStudioToolboxItems(version, fullAssemblyName, Microsoft.Win32.Registry.CurrentUser) != null;
            bool local = CheckVisualStudioToolboxItems(version, fullAssemblyName, Microsoft.Win32.Registry.LocalMachine) != null;

            var result = golbal || local;
            return result;

        }

        protected static RegistryKey CheckVisualStudioToolboxItems(string version, string fullAssemblyName, RegistryKey root)
        {
            // For example, version "14.0" opens
            // SOFTWARE\Microsoft\VisualStudio\14.0\ToolboxControlsInstaller under root. A missing
            // key means not registered.
            RegistryKey toolbox = root.OpenSubKey(GetToolboxInstallerKeyPath(version));
            if (toolbox == null)
            {
                return null;
            }

            string[] subKeys = toolbox.GetSubKeyNames();
            foreach (string subKey in subKeys)
            {
                if (subKey == fullAssemblyName)
                {
                    // Returns the opened subkey, which the bool overload only tests against null.
                    return toolbox.OpenSubKey(subKey);
                }
            }

            return null;
        }

        protected static List<string> GetInstallDirsForKey(string productKey)
        {
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(InstallDirRegistryKeyFormatString, productKey));
            // Returns null rather than an empty list when the product key is missing or has no
            // version subkeys.
            if (key == null)
            {
                return null;
            }

            var versionNumbers = key.GetSubKeyNames();
            if (versionNumbers.Length != 0)
            {
                List<string> productPaths = new List<string>();
                if (versionNumbers.Length != 0)
                {
                    foreach (var versionNumber in versionNumbers)
                    {
                        if (key.OpenSubKey(versionNumber) != null)
                        {
                            RegistryKey versionKey = key.OpenSubKey(versionNumber);
                            // A version subkey without InstallDir adds a null entry, because
                            // casting a null object to string yields null.
                            var productPath = (string)versionKey.GetValue(InstallDirRegistryValue);
                            productPaths.Add(productPath);
                        }
                    }
                }

                return productPaths;
            }

            return null;
        }
    }
}
