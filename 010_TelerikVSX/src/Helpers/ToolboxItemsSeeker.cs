/*
 * Searches the assembly names registered as subkeys under the toolbox installer registry key for
 * the running Visual Studio version and picks the highest version of a named assembly. Registry
 * access and the key path come from two virtual methods called in the constructor, so subclasses
 * can redirect them. When UISpecificValueName is set, only subkeys that have a value of that name
 * qualify. The result is the chosen subkey's CodeBase value when that value is non-empty,
 * otherwise the subkey name itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EnvDTE;
using Telerik.VSX.Internal.Registry;

namespace Telerik.VSX.Helpers
{
    internal class ToolboxItemsSeeker
    {
        public ToolboxItemsSeeker(DTE dte)
        {
            this.RegistryOperator = this.GetRegistryOperator(dte);
            this.ToolboxInstallerKeyPath = this.GetToolboxInstallerKeyPath(dte);
        }

        /// <summary>
        /// Null or empty turns the UI framework filter off; only subclasses can set it.
        /// </summary>
        protected string UISpecificValueName { get; set; }

        protected IRegistryOperator RegistryOperator { get; private set; }

        protected string ToolboxInstallerKeyPath { get; private set; }

        public string GetLatestAssemblyLoadInfo(string assemblyName)
        {
            // Starts at 0.0, so the first matching entry always replaces it.
            var assemblyVersion = new Version();
            string assemblyLoadInfo = null;

            var toolboxItems = this.GetToolboxItemsAssemblyNames();
            foreach (var item in toolboxItems)
            {
                var itemAssemblyName = new AssemblyName(item);

                if (itemAssemblyName.Name != assemblyName)
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(this.UISpecificValueName) && !this.CheckValueMatchesUIFramework(item))
                {
                    continue;
                }

                // Equal versions are not skipped, so the last of several equal versions wins: 1.0,
                // 2.0, 2.0 keeps the second 2.0 entry.
                if (assemblyVersion > itemAssemblyName.Version)
                {
                    continue;
                }

                assemblyVersion = itemAssemblyName.Version;
                assemblyLoadInfo = this.GetLoadInfo(item);
            }

            // Null when no subkey matches the name and filter.
            return assemblyLoadInfo;
        }

        protected virtual IRegistryOperator GetRegistryOperator(DTE dte)
        {
            return Telerik.VSX.Internal.Registry.RegistryOperator.CurrentUser;
        }

        protected virtual string GetToolboxInstallerKeyPath(DTE dte)
        {
            return Registry.GetToolboxInstallerKeyPath(dte.Version);
        }

        private IList<string> GetToolboxItemsAssemblyNames()
        {
            return RegistryOperator.GetSubKeyNames(ToolboxInstallerKeyPath);
        }

        private string GetLoadInfo(string assemblyName)
        {
            // Path.Combine joins the segments with a backslash, which is also the registry path
            // separator.
            var registryKeyPath = Path.Combine(ToolboxInstallerKeyPath, assemblyName);

            var codeBase = this.RegistryOperator.GetValue(registryKeyPath, "CodeBase") as string;
            if (!string.IsNullOrEmpty(codeBase))
            {
                return codeBase;
            }

            return assemblyName;
        }

        private bool CheckValueMatchesUIFramework(string assemblyName)
        {
            var registryKeyPath = Path.Combine(ToolboxInstallerKeyPath, assemblyName);

            var uiFrameworkValue = this.RegistryOperator.GetValue(registryKeyPath, this.UISpecificValueName);

            // Only presence is checked; the value's content is ignored.
            return uiFrameworkValue != null;
        }
    }
}
