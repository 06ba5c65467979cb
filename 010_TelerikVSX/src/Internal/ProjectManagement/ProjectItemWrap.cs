using EnvDTE;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Wraps a project item of the solution explorer.
    /// </summary>
    public class ProjectItemWrap
    {
        private const string FullPathPropertyName = "FullPath";

        public ProjectItemWrap(ProjectItem projectItem)
        {
            this.DteProjectItem = projectItem;
        }

        public ProjectItem DteProjectItem { get; private set; }

        /// <summary>
        /// Gets the item's path on disk, or null when the item has none.
        /// </summary>
        public string FullPath
        {
            get
            {
                try
                {
                    var property = this.DteProjectItem.Properties == null ? null : this.DteProjectItem.Properties.Item(FullPathPropertyName);
                    if (property != null && property.Value != null)
                    {
                        return property.Value.ToString();
                    }
                }
                catch (System.ArgumentException)
                {
                }

                return this.DteProjectItem.FileCount > 0 ? this.DteProjectItem.FileNames[1] : null;
            }
        }

        /// <summary>
        /// Checks whether the item belongs to the given project.
        /// </summary>
        public bool ContainedInProject(IProjectWrap project)
        {
            var containingProject = this.DteProjectItem.ContainingProject;
            return containingProject != null && project != null && project.DteProject != null
                && containingProject.UniqueName == project.DteProject.UniqueName;
        }
    }
}
