/*
 * Installs the NuGet packages a project template declares, once the project has been generated.
 * GetPackagesRepository reads the "$NuGetPackages$" replacement stored by the base RunStarted,
 * deserializes it into a repository description, and lets the subclass fill in missing versions.
 * ProjectFinishedGenerating then splits the packages by SkipAssemblyReferences. It makes up to two
 * InstallPackages calls through the subclass-created installer, passing true as the third argument
 * only for the packages that skip references.
 */
using System;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.NuGet;
using Telerik.VSX.NuGet.Models;

namespace Telerik.VSX.VSPackage
{
    /// <summary>
    /// Provides basic <seealso cref="IWizard"/> implemementation for working 
    /// with a custom NuGet repository
    /// </summary>
    public abstract class LocalRepoNuGetWizard : NuGetWizardBase
    {
        protected abstract LocalRepoNuGetPackageInstaller CreateNuGetPackageInstaller(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider);

        protected abstract void PopulatePackagesMissingVersions(LocalPackagesRepository packagesRepository);

        public override void ProjectFinishedGenerating(EnvDTE.Project project)
        {
            var packagesRepository = this.GetPackagesRepository();
            // The DTE saved by RunStarted is passed to the installer as an OLE service provider
            // through an as-cast.
            var packagesInstaller = this.CreateNuGetPackageInstaller(this.Dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);

            var packages = this.GetPackagesVersions(packagesRepository.Packages.Where(p => p.SkipAssemblyReferences == false));
            // An empty group is skipped, so InstallPackages is never called with an empty
            // dictionary.
            if (packages.Count != 0)
            {
                packagesInstaller.InstallPackages(packagesRepository.KeyName, packagesRepository.IsPreunzipped, false, project, packages);
            }
            
            var packagesWithoutReferences = this.GetPackagesVersions(packagesRepository.Packages.Where(p => p.SkipAssemblyReferences == true));
            if (packagesWithoutReferences.Count != 0)
            {
                packagesInstaller.InstallPackages(packagesRepository.KeyName, packagesRepository.IsPreunzipped, true, project, packagesWithoutReferences);   
            }
        }

        private LocalPackagesRepository GetPackagesRepository()
        {
            // The Dictionary indexer throws KeyNotFoundException when the template defines no
            // $NuGetPackages$ token.
            var packagesRepositorySchema = this.ReplacementsDictionary["$NuGetPackages$"];
            var deserializer = new StringDeserializer<LocalPackagesRepository>(NuGetPackagesDefaultNamespace);

            var packagesRepository = deserializer.Deserialize(packagesRepositorySchema);
            // This runs before any grouping, so versions filled in here reach GetPackagesVersions.
            this.PopulatePackagesMissingVersions(packagesRepository);

            return packagesRepository;
        }

    }
}
