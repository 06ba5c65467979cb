using System.Collections.Generic;
using Microsoft.VisualStudio.OLE.Interop;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Installs NuGet packages from repository stored in a local folder.
    /// </summary>
    public abstract class LocalRepoNuGetPackageInstaller : NuGetPackageInstaller
    {
        /// <summary>
        /// Installs the packages.
        /// </summary>
        /// <param name="repositoryKeyName">Name of the repository key.</param>
        /// <param name="isPreUnzipped">if set to <c>true</c>, the packages are pre-unzipped in repository location.</param>
        /// <param name="skipAssemblyReferences">if set to <c>true</c> assembly references will not be installed.</param>
        /// <param name="project">The project.</param>
        /// <param name="packageVersions">Name and version for every package that should be installed.</param>
        public abstract void InstallPackages(string repositoryKeyName, bool isPreUnzipped, bool skipAssemblyReferences,
            EnvDTE.Project project, IDictionary<string, string> packageVersions);

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalRepoNuGetPackageInstaller"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio Shell service provider.</param>
        public LocalRepoNuGetPackageInstaller(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
