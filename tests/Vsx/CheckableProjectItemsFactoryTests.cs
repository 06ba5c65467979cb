/*
 * Groups mocked projects by target framework, using a small subclass of
 * CheckableProjectItemsFactory that fixes two framework ranges and titles each group with its
 * lower bound. The test then checks which groups appear for a given list of release builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectListing;
using Xunit;

namespace Tests.Vsx
{
    /// <summary>
    /// The upgrade wizard's groups: a framework range gets its projects only when the chosen release
    /// has a build for that range.
    /// </summary>
    public class CheckableProjectItemsFactoryTests
    {
        /// <summary>
        /// The project's title is its name, so the group text built below lists the projects by
        /// name.
        /// </summary>
        private static CheckableItem<IProjectWrapUIComponents> Project(string name, Version framework)
        {
            var wrap = new Mock<IProjectWrapUIComponents>();
            wrap.Setup(w => w.ProjectName).Returns(name);
            wrap.Setup(w => w.TargetFramework).Returns(framework);
            return new CheckableItem<IProjectWrapUIComponents>(wrap.Object, name, null, true);
        }

        private static DistributionToken Build(string version)
        {
            var searchInfo = new DistributionSearchInfo();
            searchInfo.DistributionIdentifierAssemblyNames.Add("Vendor.Controls");
            // The tokens built here differ only in their version, which is given both as a Version
            // and as the version string.
            return new PathDistributionToken("C:\\Dist", "Controls", DistributionKind.InstallFolder, DistributionConfiguration.Commercial, new Version(version), version, searchInfo);
        }

        [Fact]
        public void ProjectsGoUnderTheRangeOfTheirFrameworkWhenTheReleaseHasABuildForIt()
        {
            // Legacy (3.5) and Old (2.0) fall in the 2.0 to 3.5 range, and Modern (4.7.2) falls in
            // the 4.0 to 4.8 range; Core (5.0) lies past both upper bounds, so it lands in no
            // group.
            var projects = new List<CheckableItem<IProjectWrapUIComponents>>
            {
                Project("Legacy", new Version(3, 5)),
                Project("Modern", new Version(4, 7, 2)),
                Project("Old", new Version(2, 0)),
                Project("Core", new Version(5, 0)),
            };
            var factory = new TestFactory(projects);

            var both = factory.Create(new List<DistributionToken> { Build("2020.1.218.20"), Build("2020.1.218.40") });
            // With only the build ending in .40, the 2.0 range gets no group, even though Legacy
            // and Old still target it.
            var only40 = factory.Create(new List<DistributionToken> { Build("2020.1.218.40") });

            Assert.Equal(new[] { "2.0: Legacy, Old", "4.0: Modern" }, both.Select(g => g.Key.Title + ": " + string.Join(", ", g.Value.Select(p => p.Title))));
            Assert.Equal(new[] { "4.0: Modern" }, only40.Select(g => g.Key.Title + ": " + string.Join(", ", g.Value.Select(p => p.Title))));
            // A presenter with an empty title still finds the 2.0 group, so presenters match as
            // keys by framework version rather than by title.
            Assert.True(both.ContainsKey(new ProjectsPresenter(string.Empty, new Version(2, 0))));
        }

        private class TestFactory : CheckableProjectItemsFactory<PathDistributionToken, ProjectsPresenter>
        {
            /// <summary>
            /// Each key is the lowest framework of a range and its value the highest; 3.5 landing
            /// in the 2.0 group shows that the upper bound is included.
            /// </summary>
            private readonly IDictionary<Version, Version> constraints = new Dictionary<Version, Version>
            {
                { new Version(2, 0), new Version(3, 5) },
                { new Version(4, 0), new Version(4, 8) },
            };

            public TestFactory(IList<CheckableItem<IProjectWrapUIComponents>> items)
                : base(items)
            {
            }

            protected override IDictionary<Version, Version> FrameworkConstraints
            {
                get { return this.constraints; }
            }

            protected override ProjectsPresenter CreateProjectsPresenter(PathDistributionToken distributionToken, Version targetFrameworkVersion)
            {
                return new ProjectsPresenter(this.GetProjectItemsTitle(distributionToken, targetFrameworkVersion), targetFrameworkVersion);
            }

            protected override string GetProjectItemsTitle(PathDistributionToken distributionToken, Version targetFrameworkVersion)
            {
                // Version.ToString gives "2.0" and "4.0", the text the assertions expect before
                // the colon.
                return targetFrameworkVersion.ToString();
            }
        }
    }
}
