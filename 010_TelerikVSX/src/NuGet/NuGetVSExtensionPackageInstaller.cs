using System;
using System.Collections.Generic;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Installs NuGet packages from repository stored in local VSExtension folder.
    /// The repository location will be resolved automatically.
    /// </summary>
    public class NuGetVSExtensionPackageInstaller: LocalRepoNuGetPackageInstaller
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NuGetVSExtensionPackageInstaller"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio Shell service provider.</param>
        public NuGetVSExtensionPackageInstaller(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Installs the packages.
        /// </summary>
        /// <param name="repositoryKeyName">Name of the repository key.</param>
        /// <param name="isPreUnzipped">if set to <c>true</c>, the packages are pre-unzipped in extension repository folder.</param>
        /// <param name="skipAssemblyReferences">if set to <c>true</c> assembly references will not be installed.</param>
        /// <param name="project">The project.</param>
        /// <param name="packageVersions">Name and version for every package that should be installed.</param>
        public override void InstallPackages(string repositoryKeyName, bool isPreUnzipped, bool skipAssemblyReferences,
            EnvDTE.Project project, IDictionary<string, string> packageVersions)
        {
            try
            {
                // The repository folder is looked up by NuGet inside the VSIX extension that is
                // registered under this key name.
                this.NuGetInstallerService.InstallPackagesFromVSExtensionRepository(repositoryKeyName, isPreUnzipped, skipAssemblyReferences, project, packageVersions);
            }
            catch (InvalidOperationException ex)
            {
                // Wraps NuGet's InvalidOperationException in the shared service exception; other
                // exception types are not wrapped.
                throw new NuGetServiceException(NuGetServiceExceptionMessage, ex);
            }
        }
    }
}
