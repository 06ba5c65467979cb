/*
 * Tests ProjectFileLocator against a fake project of four items under a temp App folder. The tests
 * expect lookups by path to ignore case and slash direction. They expect child names to come back
 * in the order the items were added, and full file paths to map to folders relative to the
 * project, or to null outside it.
 */
using System.IO;
using System.Linq;
using Telerik.VSX.Internal.ProjectManagement;
using Xunit;

namespace Tests.WizardEngine
{
    public class ProjectFileLocatorTests
    {
        private static readonly string ProjectFolder = Path.Combine(Path.GetTempPath(), "App");

        private static ProjectFileLocator CreateLocator()
        {
            var project = new FakeProject();
            foreach (string path in new[] { "Properties/AssemblyInfo.cs", "Lib/Design/A.Design.dll", "Lib/A.dll", "Form1.cs" })
                project.Items.AddPath(path);
            // The folder is given with a trailing separator, and the App.Old case below expects a
            // sibling folder that starts with App to count as outside the project.
            return new ProjectFileLocator(new FakeProjectWrap(project, ProjectFolder + Path.DirectorySeparatorChar));
        }

        [Fact]
        public void FindsItemsByTheirPathInTheProject()
        {
            var locator = CreateLocator();

            Assert.Equal("A.Design.dll", locator.GetProjectItemForPath(@"lib\design\a.design.dll").Name);
            Assert.Equal("Design", locator.GetProjectItemForPath("Lib/Design").Name);
            Assert.Null(locator.GetProjectItemForPath(@"Lib\Missing\A.dll"));

            Assert.Equal(new[] { "Design", "A.dll" }, locator.GetProjectItemNames("Lib"));
            // An empty path lists the top-level items, in the order they were added.
            Assert.Equal(new[] { "Properties", "Lib", "Form1.cs" }, locator.GetProjectItemNames(string.Empty));
            Assert.Empty(locator.GetProjectItemNames("Missing"));

            // Expected to be depth-first: each folder comes before its contents, and the Lib
            // folder itself is left out.
            Assert.Equal(new[] { @"Lib\Design", @"Lib\Design\A.Design.dll", @"Lib\A.dll" }, locator.GetAllProjectItemPaths(@"Lib\"));
        }

        [Fact]
        public void GivesTheFolderOfAFileRelativeToTheProject()
        {
            var locator = CreateLocator();

            Assert.Equal(@"Lib\Design", locator.GetProjectRelativeContainingDir(Path.Combine(ProjectFolder, "Lib", "Design", "A.Design.dll")));
            // A file directly in the project folder gives an empty string rather than null.
            Assert.Equal(string.Empty, locator.GetProjectRelativeContainingDir(Path.Combine(ProjectFolder, "A.dll")));
            Assert.Null(locator.GetProjectRelativeContainingDir(Path.Combine(Path.GetTempPath(), "App.Old", "A.dll")));
        }
    }
}
