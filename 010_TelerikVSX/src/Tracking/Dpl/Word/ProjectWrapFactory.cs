/*
 * Provides one shared factory whose base is given a creator that wraps each project in a new
 * ProjectWrap.
 */
using System.Runtime.CompilerServices;
using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Tracking.Dpl.Word
{
  internal class ProjectWrapFactory : ProjectWrapFactoryBase<ProjectWrap>
  {
    private static readonly ProjectWrapCreator<ProjectWrap> CreateWizardProject = new ProjectWrapCreator<ProjectWrap>(p => new ProjectWrap(p));
    private static ProjectWrapFactory instance;

    public static ProjectWrapFactory Instance
    {
      get
      {
        // Built on the first read and reused afterward; the private constructor stops other code
        // from creating more.
        return ProjectWrapFactory.instance ?? (ProjectWrapFactory.instance = new ProjectWrapFactory());
      }
    }

    private ProjectWrapFactory()
      : base(ProjectWrapFactory.CreateWizardProject)
    {
    }
  }
}
