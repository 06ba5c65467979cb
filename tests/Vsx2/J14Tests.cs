using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moq;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectListing;
using Telerik.VSX.Tracking;
using Xunit;
using CallHomeClient = Telerik.CallHome.Shared.CallHome;

namespace Tests.Vsx2
{
    /// <summary>
    /// J14: opening a solution scans the sources of the projects that use the product and posts
    /// the components and features found to the telemetry client.
    /// </summary>
    public class J14ProductUsedTrackingTests : IDisposable
    {
        private readonly string solutionFolder;

        public J14ProductUsedTrackingTests()
        {
            this.solutionFolder = Path.Combine(Path.GetTempPath(), "vsx2-j14-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.solutionFolder);
        }

        public void Dispose()
        {
            Directory.Delete(this.solutionFolder, true);
        }

        [Fact]
        public void SolutionOpened_PostsTheComponentsAndFeaturesItsSourcesUse()
        {
            var winApp = this.WriteProject("WinApp", "<Project Sdk=\"Microsoft.NET.Sdk\"><ItemGroup><Reference Include=\"Telerik.WinControls.UI\" /></ItemGroup></Project>",
                ("MainForm.cs",
                    "using Telerik.WinControls.UI;\n" +
                    "using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;\n" +
                    "using Telerik.Documents.Utilities.Detectors.FileFormat;\n" +
                    "public class MainForm : RadForm\n{\n" +
                    "    void Export() { var provider = new XlsxFormatProvider(); }\n" +
                    "    void Detect() { var detector = new FileFormatDetector(); }\n}\n"),
                ("obj/Generated.cs", "using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx; class G { XlsxFormatProvider p; }"));
            var webApp = this.WriteProject("WebApp", "<Project Sdk=\"Microsoft.NET.Sdk.Web\"><ItemGroup><PackageReference Include=\"Telerik.UI.for.Blazor\" Version=\"6.0.0\" /></ItemGroup></Project>",
                ("Pages/Index.razor", "<TelerikGrid Data=\"@rows\"></TelerikGrid>\n<TelerikButton>Go</TelerikButton>\n<TelerikRootComponent />"));
            var callHome = new CallHomeClient();
            var session = new Session();
            session.Start();

            new ProductUsedTracker(new FolderProjectSearcher(winApp, webApp), "WinForms", session, callHome).Track();

            var components = callHome.Posted.OfType<ComponentUsedArgs>().ToList();
            Assert.Equal(new[] { "XlsxFormatProvider" }, components.Where(c => c.ProductCode == ProductCode.Dpl).Select(c => c.ComponentType));
            Assert.Equal(new[] { "Grid", "Button" }, components.Where(c => c.ProductCode == ProductCode.Blazor).Select(c => c.ComponentType));
            Assert.All(components.Where(c => c.ProductCode == ProductCode.Blazor), c => Assert.Equal(ComponentSuite.Blazor, c.ComponentSuite));
            var feature = Assert.Single(callHome.Posted.OfType<FeatureUsedArgs>());
            Assert.Equal(ProductCode.DocumentProcessingLibrary, feature.ProductCode);
            Assert.IsType<FileFormatDetectionFeatureUsage>(feature);
        }

        [Fact]
        public void Session_ReportsEachProjectOnceAndNothingBeforeItStarts()
        {
            var app = this.WriteProject("App", "<Project Sdk=\"Microsoft.NET.Sdk\" />",
                ("Report.cs", "using Telerik.Windows.Zip; class R { ZipArchive a; }"));
            var callHome = new CallHomeClient();
            var session = new Session();
            var tracker = new ProductUsedTracker(new FolderProjectSearcher(app), "WinForms", session, callHome);

            tracker.Track();
            Assert.Empty(callHome.Posted);

            session.Start();
            tracker.Track();
            tracker.Track();
            Assert.Single(callHome.Posted);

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
                return this.projectFiles.Select(f => Mock.Of<EnvDTE.Project>(p => p.FullName == f)).ToList();
            }

            protected override IProjectWrapUIComponents GetProjectWrap(EnvDTE.Project project)
            {
                return Mock.Of<IProjectWrapUIComponents>(w => w.IsSupportedProject && w.DteProject == project && w.ProjectFolderPath == Path.GetDirectoryName(project.FullName));
            }

            protected override bool CheckIsTelerikEnabled(IProjectWrapUIComponents projectWrap)
            {
                return projectWrap.IsSupportedProject;
            }
        }
    }
}
