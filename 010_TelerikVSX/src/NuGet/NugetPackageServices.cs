using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Shell;
using NuGet.VisualStudio;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Represents Nuget Package Services.
    /// </summary>
    public class NugetPackageServices : INugetPackageService
    {
        /// <summary>
        /// Used to look up NuGet packages that are already installed in a project.
        /// </summary>
        private IVsPackageInstallerServices installerServices;

        public NugetPackageServices()
        {
            // The MEF component model is fetched from the global service provider; this
            // constructor needs the Visual Studio shell to be running.
            var componentModel = (IComponentModel)Package.GetGlobalService(typeof(SComponentModel));
            this.installerServices = componentModel.GetService<IVsPackageInstallerServices>();
        }

        public NugetPackageServices(IVsPackageInstallerServices installerService)
        {
            this.installerServices = installerService;
        }
        /// <summary>
        /// Checks if a package is installed.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="packageName">Name of the package.</param>
        /// <returns>True if the package is installed.</returns>
        public bool IsPackageInstalled(Project project, string packageName)
        {
            IVsPackageMetadata package = GetInstalledPackage(project, packageName);

            if (package != null)
                return true;

            return false;
        }

        /// <summary>
        /// Gets an instance of an installed nuget package.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="packageName">Name of the package.</param>
        /// <returns>Instance of the package.</returns>
        public IVsPackageMetadata GetInstalledPackage(Project project, string packageName)
        {
            IEnumerable<IVsPackageMetadata> packages = installerServices.GetInstalledPackages(project);

            // Ids are matched exactly, ignoring case, so "Foo" does not match "Foo.Bar"; the
            // first match in the order NuGet returns is used.
            IVsPackageMetadata package = packages.Where(x => string.Equals(x.Id, packageName, System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            return package;
        }
    }
}
