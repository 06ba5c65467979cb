using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Shell.ProjectBuilder
{
    /// <summary>
    /// Finds the hierarchy of the solution that stands for an automation project.
    /// </summary>
    public interface IProjectMapper
    {
        Task<IVsHierarchy> GetVsHierarchyAsync(EnvDTE.Project project);
    }
}
