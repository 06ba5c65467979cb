/*
 * Turns the provider package ids listed in the registry into package objects through the Visual
 * Studio shell, loading a package when it is not already in memory. The generic variant keeps only
 * packages that can be cast to the requested type, so callers can ask for packages that implement
 * a given interface.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.UserSettings.Integration
{
    internal class PackageRetriever
    {
        private readonly IVsShell visualStudioShell;

        public PackageRetriever(IVsShell visualStudioShell)
        {
            this.visualStudioShell = visualStudioShell;
        }

        public List<IVsPackage> GetPackages()
        {
            // The registry is read on every call, and no package list is kept between calls.
            var packageGuids = new OptionProviderPackageLocator().RetrievePackageGuids();
            return this.GetPackages(packageGuids);
        }

        public List<T> GetPackages<T>() where T : class
        {
            var packageGuids = new OptionProviderPackageLocator().RetrievePackageGuids();
            return this.GetPackages<T>(packageGuids);
        }

        private List<IVsPackage> GetPackages(IList<Guid> guids)
        {
            var packages = new List<IVsPackage>();
            foreach (var guid in guids)
            {
                var package = this.GetPackage(guid);
                // Ids for which the shell returns no package are skipped.
                if (package != null)
                {
                    packages.Add(package);
                }
            }

            return packages;
        }

        private List<T> GetPackages<T>(IList<Guid> guids) where T : class
        {
            var packages = new List<T>();
            foreach (var guid in guids)
            {
                // The as cast yields null for packages that do not implement T, and the check
                // below drops them.
                var package = this.GetPackage(guid) as T;
                if (package != null)
                {
                    packages.Add(package);
                }
            }

            return packages;
        }

        private IVsPackage GetPackage(Guid guid)
        {
            IVsPackage package = null;

            // This call finds a package with the given id, but does not try to load it
            if (visualStudioShell.IsPackageLoaded(ref guid, out package) != VSConstants.S_OK)
            {
                // If the given package is not already in memory, then load it
                this.visualStudioShell.LoadPackage(ref guid, out package);
            }

            // A null result here is filtered out by both GetPackages overloads.
            return package;
        }
    }
}
