using System.Threading.Tasks;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Shell.ProjectBuilder
{
    /// <summary>
    /// Asks the solution for the hierarchy whose unique name is the project's; null when the
    /// solution does not know the project.
    /// </summary>
    public class COMProjectMapper : IProjectMapper
    {
        public async Task<IVsHierarchy> GetVsHierarchyAsync(EnvDTE.Project project)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
            var solution = (IVsSolution)await AsyncServiceProvider.GlobalProvider.GetServiceAsync(typeof(SVsSolution));
            IVsHierarchy hierarchy;
            if (solution == null || solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy) != VSConstants.S_OK)
            {
                return null;
            }

            return hierarchy;
        }
    }
}
