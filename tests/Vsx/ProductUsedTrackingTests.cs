/*
 * Checks that ProductUsedTracker posts the components and features a project's sources use, and
 * when it posts them. WriteProject writes a project file and its sources under a fresh temporary
 * folder. The first test opens a written solution through the package host fixture. It reads the
 * shared telemetry client's Posted list from the count it had before. The other tests build a
 * tracker directly over FolderProjectSearcher, a Session and a client of their own. There, Track
 * posts nothing before Session.Start and each project once per start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Moq;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.Tracking;
using Tests.Package;
using Xunit;
using CallHomeClient = Telerik.CallHome.Shared.CallHome;

namespace Tests.Vsx
{
    /// <summary>
    /// Opening a solution scans the sources of the projects that use the product and posts
    /// the components and features found to the telemetry client.
    /// </summary>
    [Collection("Package")]
    public class ProductUsedTrackingTests : IDisposable
    {
        private readonly PackageHostFixture package;
        private readonly string solutionFolder;

        public ProductUsedTrackingTests(PackageHostFixture package)
        {
            this.package = package;
            // A GUID-named folder per test; Dispose deletes it with everything WriteProject wrote.
            this.solutionFolder = Path.Combine(Path.GetTempPath(), "vsx2-j14-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.solutionFolder);
        }

        public void Dispose()
        {
            Directory.Delete(this.solutionFolder, true);
        }

        /// <summary>
        /// Through the package: the stand-in opens a solution whose WinForms project references
        /// the suite and whose form uses document-processing types; the package's solution-opened
        /// handler posts them to the telemetry client, leaving out the build output under obj.
        /// </summary>
        [Fact]
        public void SolutionOpened_PackagePostsTheComponentsAndFeaturesItsSourcesUse()
        {
            // The HintPath points at the suite assembly in the package fixture's folder, making
            // WinApp a project that references the suite.
            var suiteAssembly = Path.Combine(this.package.Folder, "dist", "Bin40", "Telerik.WinControls.dll");
            this.WriteProject("WinApp", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><ItemGroup><Reference Include=\"System.Windows.Forms\" /><Reference Include=\"Telerik.WinControls\"><HintPath>" + suiteAssembly + "</HintPath></Reference></ItemGroup><ItemGroup><Compile Include=\"MainForm.cs\" /></ItemGroup></Project>",
                ("MainForm.cs",
                    "using Telerik.WinControls.UI;\n" +
                    "using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;\n" +
                    "using Telerik.Documents.Utilities.Detectors.FileFormat;\n" +
                    "public class MainForm : RadForm\n{\n" +
                    "    void Export() { var provider = new XlsxFormatProvider(); }\n" +
                    "    void Detect() { var detector = new FileFormatDetector(); }\n}\n"),
                ("obj/Generated.cs", "using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx; class G { XlsxFormatProvider p; }"));
            var solution = Path.Combine(this.solutionFolder, "WinApp.sln");
            // A minimal solution file naming the project by its path relative to the solution.
            File.WriteAllText(solution, "Microsoft Visual Studio Solution File, Format Version 12.00\r\nProject(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"WinApp\", \"WinApp\\WinApp.csproj\", \"{0D9E2F4A-7C1B-4E8A-9B3C-5A6D7E8F9A01}\"\r\nEndProject\r\n");
            // The singleton's Posted list is shared across tests, so only entries after this count
            // are examined.
            var before = CallHomeClient.Instance.Posted.Count;
            try
            {
                this.package.OnUiThread(() =>
                {
                    this.package.Host.OpenSolution(solution);
                    return true;
                });

                // The package tracks on a worker thread: wait for the feature, posted last.
                var watch = Stopwatch.StartNew();
                // Polls every 100 ms for up to 30 seconds. On timeout the loop ends, and the
                // asserts below fail.
                while (!CallHomeClient.Instance.Posted.Skip(before).OfType<FeatureUsedArgs>().Any() && watch.Elapsed.TotalSeconds < 30)
                {
                    Thread.Sleep(100);
                }

                var posted = CallHomeClient.Instance.Posted.Skip(before).ToList();
                var component = Assert.Single(posted.OfType<ComponentUsedArgs>());
                // The component is posted under ProductCode.Dpl, while the feature uses
                // ProductCode.DocumentProcessingLibrary.
                Assert.Equal(ProductCode.Dpl, component.ProductCode);
                Assert.Equal("XlsxFormatProvider", component.ComponentType);
                var feature = Assert.IsType<FileFormatDetectionFeatureUsage>(Assert.Single(posted.OfType<FeatureUsedArgs>()));
                Assert.Equal(ProductCode.DocumentProcessingLibrary, feature.ProductCode);
            }
            finally
            {
                // Reopens the fixture's Jobs.sln even when an assert fails, so later tests in the
                // collection find the host with its usual solution.
                this.package.OnUiThread(() =>
                {
                    this.package.Host.OpenSolution(Path.Combine(this.package.Folder, "Jobs.sln"));
                    return true;
                });
            }
        }

        [Fact]
        public void Session_ReportsEachProjectOnceAndNothingBeforeItStarts()
        {
            // An SDK-style project with no items; Report.cs sits in its folder and uses a
            // ZipArchive.
            var app = this.WriteProject("App", "<Project Sdk=\"Microsoft.NET.Sdk\" />",
                ("Report.cs", "using Telerik.Windows.Zip; class R { ZipArchive a; }"));
            var callHome = new CallHomeClient();
            var session = new Session();
            // A client of its own, not CallHomeClient.Instance, so Posted starts empty and counts
            // only this tracker's posts.
            var tracker = new ProductUsedTracker(new FolderProjectSearcher(app), "WinForms", session, callHome);

            // The session has not started, so nothing is posted.
            tracker.Track();
            Assert.Empty(callHome.Posted);

            session.Start();
            // Two Track calls in one started session post once.
            tracker.Track();
            tracker.Track();
            Assert.Single(callHome.Posted);

            // Restarting the session lets the same project be reported again, giving two posts in
            // all.
            session.Start();
            tracker.Track();
            Assert.Equal(2, callHome.Posted.Count);
        }

        [Fact]
        public void ProductParsers_AnswerOnlyForProjectsThatReferenceTheirProduct()
        {
            // The same Blazor markup, in a project without the Blazor package reference.
            var app = this.WriteProject("Plain", "<Project Sdk=\"Microsoft.NET.Sdk.Web\"><ItemGroup><PackageReference Include=\"Other.Package\" Version=\"1.0.0\" /></ItemGroup></Project>",
                ("Pages/Index.razor", "<TelerikGrid Data=\"@rows\"></TelerikGrid>"));
            // The session is started, so an empty Posted means the markup was not recognised, not
            // that posting was blocked.
            var callHome = new CallHomeClient();
            var session = new Session();
            session.Start();

            new ProductUsedTracker(new FolderProjectSearcher(app), "WinForms", session, callHome).Track();

            Assert.Empty(callHome.Posted);
        }

        private string WriteProject(string name, string projectXml, params (string Path, string Content)[] files)
        {
            var folder = Path.Combine(this.solutionFolder, name);
            Directory.CreateDirectory(folder);
            var projectFile = Path.Combine(folder, name + ".csproj");
            File.WriteAllText(projectFile, projectXml);
            foreach (var file in files)
            {
                var path = Path.Combine(folder, file.Path);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file.Content);
            }

            // Returns the project file's path, the form FolderProjectSearcher takes.
            return projectFile;
        }

        /// <summary>
        /// The solution's projects, given by their project files, all taken as using the product.
        /// </summary>
        private class FolderProjectSearcher : ProjectSearcher
        {
            private readonly string[] projectFiles;

            public FolderProjectSearcher(params string[] projectFiles)
                : base(null)
            {
                this.projectFiles = projectFiles;
            }

            public override IList<EnvDTE.Project> GetProjectList()
            {
                // Each project is a mock with only FullName set, to the project file's path.
                return this.projectFiles.Select(f => Mock.Of<EnvDTE.Project>(p => p.FullName == f)).ToList();
            }

            protected override IProjectWrapUIComponents GetProjectWrap(EnvDTE.Project project)
            {
                // The wrap's folder is the project file's directory, the folder where the sources
                // written by WriteProject lie.
                return Mock.Of<IProjectWrapUIComponents>(w => w.IsSupportedProject && w.DteProject == project && w.ProjectFolderPath == Path.GetDirectoryName(project.FullName));
            }

            protected override bool CheckIsTelerikEnabled(IProjectWrapUIComponents projectWrap)
            {
                // The mocked wraps all report IsSupportedProject true, so every given project
                // counts as enabled.
                return projectWrap.IsSupportedProject;
            }
        }
    }
}
