/*
 * Builds a Solution from Moq mocks of the automation interfaces. Projects answer Name and Kind,
 * and solution folders answer Kind and enumerate ProjectItems whose SubProject is the child.
 * MakeProject also puts a mocked IProjectWrapUIComponents into wraps under the project's name, and
 * TestProjectSearcher looks wraps up there. Names must therefore be unique within a solution, and
 * a project not made by MakeProject has no wrap. The tests check which projects the searcher
 * lists, which count as enabled and which framework ranges find one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Moq;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Xunit;

namespace Tests.Vsx
{
    /// <summary>
    /// ProjectSearcher over a solution of Visual Studio's automation model: projects at the top and
    /// inside solution folders, some of them referencing the product, one of them unloaded.
    /// </summary>
    public class ProjectSearcherTests
    {
        /// <summary>
        /// Kind strings the searcher tells apart. Folders are descended into, and the first test
        /// expects the unloaded kind to be left out of the listing.
        /// </summary>
        private const string SolutionFolderKind = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";
        private const string CSharpProjectKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        private const string UnloadedProjectKind = "{67294A52-A4F0-11D2-AA88-00C04F688DDE}";

        /// <summary>
        /// Filled as a side effect of MakeProject and handed to every TestProjectSearcher. A second
        /// project with the same name would replace the first one's wrap.
        /// </summary>
        private readonly Dictionary<string, IProjectWrapUIComponents> wraps = new Dictionary<string, IProjectWrapUIComponents>();

        private Project MakeProject(string name, bool supported, bool hasReference, Version framework, string kind = CSharpProjectKind)
        {
            var project = new Mock<Project>();
            project.Setup(p => p.Name).Returns(name);
            project.Setup(p => p.Kind).Returns(kind);

            var wrap = new Mock<IProjectWrapUIComponents>();
            wrap.Setup(w => w.ProjectName).Returns(name);
            wrap.Setup(w => w.IsSupportedProject).Returns(supported);
            wrap.Setup(w => w.HasTelerikReference).Returns(hasReference);
            wrap.Setup(w => w.TargetFramework).Returns(framework);
            this.wraps[name] = wrap.Object;
            return project.Object;
        }

        private static Project MakeSolutionFolder(params Project[] children)
        {
            // Each child becomes a ProjectItem whose SubProject returns it. A null child gives an
            // item with no subproject, which the listing is expected to skip.
            var items = children.Select(child =>
            {
                var item = new Mock<ProjectItem>();
                item.Setup(i => i.SubProject).Returns(child);
                return item.Object;
            }).ToList();
            var projectItems = new Mock<ProjectItems>();
            // Returns with a lambda gives a new enumerator on every call. A single enumerator
            // returned by value would be used up after the first walk over the folder.
            projectItems.Setup(i => i.GetEnumerator()).Returns(() => ((IEnumerable)items).GetEnumerator());

            var folder = new Mock<Project>();
            folder.Setup(p => p.Kind).Returns(SolutionFolderKind);
            folder.Setup(p => p.ProjectItems).Returns(projectItems.Object);
            return folder.Object;
        }

        private static Solution MakeSolution(params Project[] projects)
        {
            var list = projects.ToList();
            var solutionProjects = new Mock<Projects>();
            // As for folders, each call gets a fresh enumerator, so the solution can be walked
            // again.
            solutionProjects.Setup(p => p.GetEnumerator()).Returns(() => ((IEnumerable)list).GetEnumerator());
            var solution = new Mock<Solution>();
            solution.Setup(s => s.Projects).Returns(solutionProjects.Object);
            return solution.Object;
        }

        private Solution MakeTypicalSolution()
        {
            // WinApp (4.8) and Legacy (3.5) are supported and have a reference. Plain (2.0) has no
            // reference, Unloaded has the unloaded kind, and Database (2.0) is not supported. The
            // null entry and the folder nested in a folder exercise the walk.
            return MakeSolution(
                this.MakeProject("WinApp", true, true, new Version(4, 8)),
                MakeSolutionFolder(
                    this.MakeProject("Legacy", true, true, new Version(3, 5)),
                    null,
                    MakeSolutionFolder(this.MakeProject("Plain", true, false, new Version(2, 0)))),
                this.MakeProject("Unloaded", true, true, new Version(4, 8), UnloadedProjectKind),
                this.MakeProject("Database", false, true, new Version(2, 0)));
        }

        [Fact]
        public void ListsEveryProjectOfTheSolutionFoldersInOrderAndFindsTheEnabledOnes()
        {
            var searcher = new TestProjectSearcher(this.MakeTypicalSolution(), this.wraps);

            var listed = searcher.GetProjectList().Select(p => p.Name);
            var enabled = searcher.GetTelerikEnabledProjects().Select(p => p.ProjectName);

            // Depth-first in solution order: Legacy and Plain come from the folders between WinApp
            // and Database, and Unloaded is missing.
            Assert.Equal(new[] { "WinApp", "Legacy", "Plain", "Database" }, listed);
            // Only projects that are both supported and referencing the product count: Plain lacks
            // the reference and Database lacks support.
            Assert.Equal(new[] { "WinApp", "Legacy" }, enabled);
        }

        [Fact]
        public void FrameworkRangesCountOnlyEnabledProjectsBetweenTheLowestAndHighestVersion()
        {
            var searcher = new TestProjectSearcher(this.MakeTypicalSolution(), this.wraps);

            // The enabled frameworks are 4.8 and 3.5. [2.0, 3.5] holds 3.5 and [4.0, 4.8] holds
            // 4.8, so both bounds are inclusive. [2.0] alone matches only Plain and Database,
            // which are not enabled. [4.0, 4.7.2] misses both, and an empty list finds nothing.
            Assert.True(searcher.CheckIfProjectsExist(new[] { new Version(2, 0), new Version(3, 5) }));
            Assert.True(searcher.CheckIfProjectsExist(new[] { new Version(4, 0), new Version(4, 8) }));
            Assert.False(searcher.CheckIfProjectsExist(new[] { new Version(2, 0) }));
            Assert.False(searcher.CheckIfProjectsExist(new[] { new Version(4, 0), new Version(4, 7, 2) }));
            Assert.False(searcher.CheckIfProjectsExist(new Version[0]));
            // A solution with no projects gives an empty list, not null.
            Assert.Empty(new TestProjectSearcher(MakeSolution(), this.wraps).GetTelerikEnabledProjects());
        }

        /// <summary>
        /// Overrides only wrap creation, so everything else the tests see is ProjectSearcher's own
        /// behaviour.
        /// </summary>
        private class TestProjectSearcher : ProjectSearcher
        {
            private readonly IDictionary<string, IProjectWrapUIComponents> wraps;

            public TestProjectSearcher(Solution solution, IDictionary<string, IProjectWrapUIComponents> wraps)
                : base(solution)
            {
                this.wraps = wraps;
            }

            protected override IProjectWrapUIComponents GetProjectWrap(Project project)
            {
                return this.wraps[project.Name];
            }
        }
    }
}
