// Stand-in for NuGet.VisualStudio, the package-manager services that Visual Studio exports through MEF.
// Only the members the extension calls; Visual Studio (or a host standing in for it) supplies the implementations.
using System.Collections.Generic;
using EnvDTE;

namespace NuGet.VisualStudio
{
    public interface IVsPackageInstaller
    {
        void InstallPackage(string source, Project project, string packageId, string version, bool ignoreDependencies);

        void InstallPackagesFromRegistryRepository(string keyName, bool isPreUnzipped, bool skipAssemblyReferences, Project project, IDictionary<string, string> packageVersions);

        void InstallPackagesFromVSExtensionRepository(string extensionId, bool isPreUnzipped, bool skipAssemblyReferences, Project project, IDictionary<string, string> packageVersions);
    }

    public interface IVsPackageInstallerServices
    {
        IEnumerable<IVsPackageMetadata> GetInstalledPackages(Project project);
    }

    public interface IVsPackageMetadata
    {
        string Id { get; }

        string VersionString { get; }
    }
}
