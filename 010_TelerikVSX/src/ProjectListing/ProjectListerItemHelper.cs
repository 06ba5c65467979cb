using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.ProjectListing
{
    /// <summary>
    /// Gives the text that lists a project.
    /// </summary>
    public static class ProjectListerItemHelper
    {
        /// <summary>
        /// The project's name followed by the path of its project file, which tells apart projects
        /// of the same name.
        /// </summary>
        public static string GetTitle(IProjectWrapUIComponents project)
        {
            return string.Format("{0} ({1})", project.ProjectName, project.FullName);
        }
    }
}
