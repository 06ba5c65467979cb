using System;
using System.Collections.Generic;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Installs NuGet packages from repository stored in a local folder.
    /// The network location is read from a value stored in Windows Registry.
    /// </summary>
    public class NuGetRegistryPackageInstaller : LocalRepoNuGetPackageInstaller
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NuGetRegistryPackageInstaller"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio Shell service provider.</param>
        public NuGetRegistryPackageInstaller(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Installs the packages.
        /// </summary>
        /// <param name="repositoryKeyName">Name of the repository key.</param>
        /// <param name="isPreUnzipped">if set to <c>true</c>, the packages are pre-unzipped in repository location.</param>
        /// <param name="skipAssemblyReferences">if set to <c>true</c> assembly references will not be installed.</param>
        /// <param name="project">The project.</param>
        /// <param name="packageVersions">Name and version for every package that should be installed.</param>
        public override void InstallPackages(string repositoryKeyName, bool isPreUnzipped, bool skipAssemblyReferences, 
            EnvDTE.Project project, IDictionary<string, string> packageVersions)
        {
            try
            {
                // Registry-based repository: the key name is resolved to a folder by the NuGet
                // installer.
                this.NuGetInstallerService.InstallPackagesFromRegistryRepository(repositoryKeyName, isPreUnzipped, skipAssemblyReferences, project, packageVersions);
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException from NuGet is wrapped so callers handle a single
                // exception type; other exceptions pass through.
                throw new NuGetServiceException(NuGetServiceExceptionMessage, ex);
            }
        }
    }
}
