using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.CommandStateResolving
{
    /// <summary>
    /// Creates the command state resolver of a project.
    /// </summary>
    public delegate CommandStateResolver CommandStateResolverCreator(IProjectWrapUIComponents project);
}
