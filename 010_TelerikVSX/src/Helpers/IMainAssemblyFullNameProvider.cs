using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Gives the full name of the main assembly a project references.
    /// </summary>
    public interface IMainAssemblyFullNameProvider
    {
        string GetMainAssemblyFullName(IProjectWrapUIComponents project);
    }
}
