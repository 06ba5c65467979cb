/*
 * Hands out one project wrap per DTE project, creating it on the first request through the
 * ProjectWrapCreator delegate a derived factory supplies. Later requests for the same project get
 * the same instance. The cache is never pruned, so each wrap and its own cached values live as
 * long as the factory does. Both GetForFirstSelectedProject overloads resolve the current
 * selection through ProjectRetriever and return default, which is null for reference-type wraps,
 * when nothing is selected.
 */
using System.Collections.Generic;
using EnvDTE;
using System;

namespace Telerik.VSX.Internal.ProjectManagement
{
    internal class ProjectWrapFactoryBase<TWizardProject> where TWizardProject : IProjectWrap
    {
        private IDictionary<EnvDTE.Project, TWizardProject> projectInformations;  

        protected ProjectWrapFactoryBase(ProjectWrapCreator<TWizardProject> createWizardProject)
        {
            this.CreateProjectWrap = createWizardProject;
        }

        private ProjectWrapCreator<TWizardProject> CreateProjectWrap
        {
            get;
            set;
        }

        private IDictionary<EnvDTE.Project, TWizardProject> ProjectInformations
        {
            get
            {
                if (this.projectInformations == null)
                {
                    this.projectInformations = new Dictionary<EnvDTE.Project, TWizardProject>();
                }

                return this.projectInformations;
            }
        }

        public TWizardProject GetForProject(EnvDTE.Project project)
        {
            // Keys use the dictionary's default equality for EnvDTE.Project, so the same project
            // object always maps back to the same wrap.
            if (!this.ProjectInformations.ContainsKey(project))
            {
                this.ProjectInformations[project] = this.CreateProjectWrap(project);
            }
                        
            return this.ProjectInformations[project];
        }

        public TWizardProject GetForFirstSelectedProject(DTE dte)
        {
            var project = ProjectRetriever.GetFirstSelectedProject(dte);
            if (project == null)
            {
                return default(TWizardProject);
            }

            return this.GetForProject(project);
        }

        public TWizardProject GetForFirstSelectedProject(IServiceProvider serviceProvider)
        {
            var project = ProjectRetriever.GetFirstSelectedProject(serviceProvider);
            if (project == null)
            {
                return default(TWizardProject);
            }

            return this.GetForProject(project);
        }        
    }
}
