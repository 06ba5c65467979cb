using System.Threading.Tasks;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Shell.ProjectBuilder
{
    /// <summary>
    /// Asks the solution service, by the project's unique name, on the main thread. A project the
    /// solution does not know gives null.
    /// </summary>
    public class COMProjectMapper : IProjectMapper
    {
        public async Task<IVsHierarchy> GetVsHierarchyAsync(EnvDTE.Project project)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();

            var solution = await AsyncServiceProvider.GlobalProvider.GetServiceAsync(typeof(SVsSolution)) as IVsSolution;
            if (solution == null)
            {
                return null;
            }

            IVsHierarchy hierarchy;
            var result = solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);
            return result == VSConstants.S_OK ? hierarchy : null;
        }
    }
}
