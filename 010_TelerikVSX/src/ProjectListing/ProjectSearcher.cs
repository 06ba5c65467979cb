using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.ProjectListing
{
    /// <summary>
    /// Walks the projects of a solution, solution folders included, and finds those that
    /// reference the product.
    /// </summary>
    public abstract class ProjectSearcher
    {
        /// <summary>
        /// The kind of a solution folder, which holds projects rather than being one.
        /// </summary>
        internal const string SolutionFolderKind = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";

        /// <summary>
        /// The kind of an unloaded project, which has no automation model to read.
        /// </summary>
        internal const string UnloadedProjectKind = "{67294A52-A4F0-11D2-AA88-00C04F688DDE}";

        private readonly Solution solution;

        protected ProjectSearcher(Solution solution)
        {
            this.solution = solution;
        }

        /// <summary>
        /// Gets every loaded project of the solution, in solution order, those in solution folders
        /// included.
        /// </summary>
        public virtual IList<Project> GetProjectList()
        {
            var result = new List<Project>();
            if (this.solution == null || this.solution.Projects == null)
            {
                return result;
            }

            foreach (Project project in this.solution.Projects)
            {
                this.AddProject(project, result);
            }

            return result;
        }

        /// <summary>
        /// Gets the supported projects that reference the product.
        /// </summary>
        public virtual IList<IProjectWrapUIComponents> GetTelerikEnabledProjects()
        {
            var result = new List<IProjectWrapUIComponents>();
            foreach (var project in this.GetProjectList())
            {
                var projectWrap = this.GetProjectWrap(project);
                if (projectWrap != null && this.CheckIsTelerikEnabled(projectWrap))
                {
                    result.Add(projectWrap);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether an enabled project targets a framework from the lowest to the highest
        /// of the given versions.
        /// </summary>
        public virtual bool CheckIfProjectsExist(IEnumerable<Version> targetFrameworks)
        {
            var versions = targetFrameworks.ToList();
            if (versions.Count == 0)
            {
                return false;
            }

            var minimum = versions.Min();
            var maximum = versions.Max();
            return this.GetTelerikEnabledProjects().Any(p => p.TargetFramework != null && p.TargetFramework >= minimum && p.TargetFramework <= maximum);
        }

        protected abstract IProjectWrapUIComponents GetProjectWrap(Project project);

        /// <summary>
        /// A supported project that references the product, even when the referenced assembly is
        /// missing, as it is in a project waiting to be upgraded.
        /// </summary>
        protected virtual bool CheckIsTelerikEnabled(IProjectWrapUIComponents projectWrap)
        {
            return projectWrap.IsSupportedProject && projectWrap.HasTelerikReference;
        }

        private void AddProject(Project project, IList<Project> projects)
        {
            if (project == null)
            {
                return;
            }

            if (project.Kind == UnloadedProjectKind)
            {
                return;
            }

            if (project.Kind != SolutionFolderKind)
            {
                projects.Add(project);
                return;
            }

            if (project.ProjectItems == null)
            {
                return;
            }

            foreach (ProjectItem item in project.ProjectItems)
            {
                this.AddProject(item.SubProject, projects);
            }
        }
    }
}
