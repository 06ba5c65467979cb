/*
 * Stores the project context for subclasses and leaves Check to each concrete prerequisite.
 */
namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public abstract class ProjectPrerequisite : IPrerequisite
    {
        public ProjectPrerequisite(IProjectContext projectContext)
        {
            this.ProjectContext = projectContext;
        }

        protected IProjectContext ProjectContext { get; private set; }

        public abstract bool Check();
    }
}
