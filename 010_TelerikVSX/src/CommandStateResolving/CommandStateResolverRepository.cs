/*
 * Caches one command-state resolver per DTE project, so repeated state queries reuse the same
 * instance. The cache is keyed by the underlying DTE project rather than the wrapper. The first
 * request for a project decides which resolver is built, and later requests return that one even
 * when a different creator is passed.
 */
namespace Telerik.VSX.CommandStateResolving
{
    using System.Collections.Generic;
    using EnvDTE;
    using Telerik.VSX.Internal.ProjectManagement;

    public class CommandStateResolverRepository
    {
        private IDictionary<Project, CommandStateResolver> resolvers = new Dictionary<Project, CommandStateResolver>();

        public CommandStateResolver GetResolver(IProjectWrapUIComponents project, CommandStateResolverCreator createResolver)
        {
            if (!this.resolvers.ContainsKey(project.DteProject))
            {
                var resolver = createResolver(project);
                this.resolvers.Add(project.DteProject, resolver);
            }

            return this.resolvers[project.DteProject];
        }

        public CommandStateResolver GetResolver(IProjectWrapUIComponents project)
        {
            return GetResolver(project, pr => new CommandStateResolver(pr));
        }
    }
}
