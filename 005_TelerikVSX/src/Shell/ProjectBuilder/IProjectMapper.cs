using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Shell.ProjectBuilder
{
    /// <summary>
    /// Finds the solution hierarchy of a DTE project.
    /// </summary>
    public interface IProjectMapper
    {
        Task<IVsHierarchy> GetVsHierarchyAsync(EnvDTE.Project project);
    }
}
