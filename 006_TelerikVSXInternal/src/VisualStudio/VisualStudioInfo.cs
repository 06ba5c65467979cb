using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.Internal.Registry;

namespace Telerik.VSX.Internal.VisualStudio
{
    /// <summary>
    /// Reads the running Visual Studio through its automation object and its registry root. The
    /// constructor throws when no automation object is available.
    /// </summary>
    public class VisualStudioInfo : IVisualStudioInfo
    {
        private const string ConfigurationHiveSuffix = "_Config";
        private const string PackagesKeyName = "Packages";

        private readonly DTE dte;
        private readonly IRegistryOperator registryOperator;

        public VisualStudioInfo()
            : this((DTE)Package.GetGlobalService(typeof(DTE)), RegistryOperator.CurrentUser)
        {
        }

        internal VisualStudioInfo(DTE dte, IRegistryOperator registryOperator)
        {
            if (dte == null)
            {
                throw new InvalidOperationException("The automation object of Visual Studio is not available.");
            }

            this.dte = dte;
            this.registryOperator = registryOperator;
        }

        public string Version
        {
            get
            {
                return this.dte.Version;
            }
        }

        public string Edition
        {
            get
            {
                return this.dte.Edition;
            }
        }

        public bool IsInDebug
        {
            get
            {
                return this.dte.Debugger != null && this.dte.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode;
            }
        }

        /// <summary>
        /// The package GUIDs registered in the configuration hive of this Visual Studio.
        /// </summary>
        public IEnumerable<string> InstalledPackages
        {
            get
            {
                var packagesKeyPath = string.Format(@"{0}{1}\{2}", this.dte.RegistryRoot, ConfigurationHiveSuffix, PackagesKeyName);
                return this.registryOperator.GetSubKeyNames(packagesKeyPath);
            }
        }

        /// <summary>
        /// The product version of the running host, which carries its update level (e.g. 17.14.3).
        /// </summary>
        public string GetServicePack()
        {
            return System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
        }

        public string GetServicePackVersion()
        {
            return System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion;
        }
    }
}
