using EnvDTE;
using NuGet.VisualStudio;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Looks up the NuGet packages installed in a project.
    /// </summary>
    public interface INugetPackageService
    {
        bool IsPackageInstalled(Project project, string packageName);

        IVsPackageMetadata GetInstalledPackage(Project project, string packageName);
    }
}
