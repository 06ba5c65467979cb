namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Creates the wrapper of one DTE project.
    /// </summary>
    public delegate TWizardProject ProjectWrapCreator<TWizardProject>(EnvDTE.Project project) where TWizardProject : IProjectWrap;
}
