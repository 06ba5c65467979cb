using System;
using System.Collections.Generic;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Installs NuGet packages from network repository.
    /// </summary>
    public class RemoteRepoNuGetPackageInstaller : NuGetPackageInstaller
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteRepoNuGetPackageInstaller"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio Shell service provider.</param>
        public RemoteRepoNuGetPackageInstaller(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Installs the packages.
        /// </summary>
        /// <param name="source">The source network address where the repository is located.</param>
        /// <param name="project">The Visual Studio project.</param>
        /// <param name="packageVersions">Name and version for every package that should be installed.</param>
        /// <param name="ignoreDependencies">if set to <c>true</c> the dependencies will be ignored.</param>
        public void InstallPackages(string source, EnvDTE.Project project, IDictionary<string, string> packageVersions, bool ignoreDependencies)
        {
            try
            {
                // Packages are installed one at a time; a failure stops the loop, and packages
                // already installed stay in the project.
                foreach (var item in packageVersions)
                {
                    this.NuGetInstallerService.InstallPackage(source, project, item.Key, item.Value, ignoreDependencies);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new NuGetServiceException(NuGetServiceExceptionMessage, ex);
            }
        }
    }
}
