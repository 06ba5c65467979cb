/*
 * Specializes the shared project searcher for a solution so that every project it visits is
 * wrapped through the singleton ProjectWrapFactory.
 */
using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;

namespace Telerik.WinControls.VSX.Helpers
{
    internal class ProjectSearcher : Telerik.VSX.ProjectListing.ProjectSearcher
    {
        public ProjectSearcher(Solution solution)
            : base(solution)
        {
        }

        protected override IProjectWrapUIComponents GetProjectWrap(Project project)
        {
            return ProjectWrapFactory.Instance.GetForProject(project);
        }
    }
}
