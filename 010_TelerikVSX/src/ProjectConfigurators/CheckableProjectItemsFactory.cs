using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;

namespace Telerik.VSX.ProjectConfigurators
{
    /// <summary>
    /// Groups the listed projects by framework for the upgrade wizard: each framework range of
    /// <see cref="FrameworkConstraints"/> that the chosen release has a build for gets a group
    /// of the projects that target a framework in that range.
    /// </summary>
    /// <typeparam name="TDistributionToken">The type of the release's builds.</typeparam>
    /// <typeparam name="TProjectsPresenter">The type of the group headings.</typeparam>
    public abstract class CheckableProjectItemsFactory<TDistributionToken, TProjectsPresenter>
        where TDistributionToken : PathDistributionToken
        where TProjectsPresenter : ProjectsPresenter
    {
        private readonly IList<CheckableItem<IProjectWrapUIComponents>> checkableProjectItems;

        protected CheckableProjectItemsFactory(IList<CheckableItem<IProjectWrapUIComponents>> checkableProjectItems)
        {
            this.checkableProjectItems = checkableProjectItems;
        }

        /// <summary>
        /// Gets the framework ranges, from the lowest framework (the key) to the highest (the
        /// value), that a build of a release serves.
        /// </summary>
        protected abstract IDictionary<Version, Version> FrameworkConstraints
        {
            get;
        }

        /// <summary>
        /// Groups the projects under the builds of the release. Ranges with no build or no
        /// project get no group.
        /// </summary>
        public virtual IDictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>> Create(IList<DistributionToken> distributionTokens)
        {
            var result = new Dictionary<TProjectsPresenter, IList<CheckableItem<IProjectWrapUIComponents>>>();
            var tokens = distributionTokens.OfType<TDistributionToken>().ToList();

            foreach (var constraint in this.FrameworkConstraints)
            {
                var token = tokens.FirstOrDefault(t => IsInRange(this.GetTokenTargetFramework(t), constraint));
                if (token == null)
                {
                    continue;
                }

                var projects = this.checkableProjectItems
                    .Where(p => IsInRange(p.Item.TargetFramework, constraint))
                    .ToList();
                if (projects.Count == 0)
                {
                    continue;
                }

                result[this.CreateProjectsPresenter(token, constraint.Key)] = projects;
            }

            return result;
        }

        protected abstract TProjectsPresenter CreateProjectsPresenter(TDistributionToken distributionToken, Version targetFrameworkVersion);

        protected abstract string GetProjectItemsTitle(TDistributionToken distributionToken, Version targetFrameworkVersion);

        /// <summary>
        /// The framework a build is made for is kept in the revision of its version.
        /// </summary>
        protected virtual Version GetTokenTargetFramework(TDistributionToken distributionToken)
        {
            return TargetFrameworkVersionConverter.FromRevision(distributionToken.Version.Revision);
        }

        private static bool IsInRange(Version version, KeyValuePair<Version, Version> range)
        {
            return version != null && version >= range.Key && version <= range.Value;
        }
    }
}
