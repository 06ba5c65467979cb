using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Telerik.UserSettings;
using Telerik.UserSettings.Information;
using Xunit;

namespace Tests.Package
{
    /// <summary>
    /// The jobs that start at the WinForms package's menu commands, through the package as the host
    /// example loads it in the Visual Studio stand-in.
    /// </summary>
    [Collection("Package")]
    public class PackageJobsTests
    {
        private const string Shown = "visible, enabled";
        private const string ShownDisabled = "visible, disabled";
        private const string Hidden = "hidden, disabled";

        private readonly PackageHostFixture fixture;

        public PackageJobsTests(PackageHostFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A WinForms project without the suite offers conversion, one with it offers
        /// configuration, upgrade, scenarios, the document-processing libraries and the style builder;
        /// with nothing selected a new project and the upgrade of the solution are offered.
        /// </summary>
        [Fact]
        public void MenuStateFollowsTheSelectedProject()
        {
            var plain = this.fixture.StatesFor("Plain");
            Assert.Equal(Shown, plain["ConvertMain"]);
            Assert.Equal(Hidden, plain["ConfigureMain"]);
            Assert.Equal(Hidden, plain["UpgradeMain"]);
            Assert.Equal(Hidden, plain["CreateNewMain"]);
            Assert.Equal(ShownDisabled, plain["CreateScenarioMain"]);
            Assert.Equal(Hidden, plain["ConfigureDplMain"]);
            Assert.Equal(Hidden, plain["LaunchStyleBuilder"]);
            Assert.Equal(Shown, plain["ConfigureToolbox"]);

            var suite = this.fixture.StatesFor("Suite");
            Assert.Equal(Hidden, suite["ConvertMain"]);
            Assert.Equal(Shown, suite["ConfigureMain"]);
            Assert.Equal(Shown, suite["UpgradeMain"]);
            Assert.Equal(Shown, suite["CreateScenarioMain"]);
            Assert.Equal(Shown, suite["ConfigureDplMain"]);
            Assert.Equal(Shown, suite["ConfigurePdfProcessing"]);
            Assert.Equal(Shown, suite["LaunchStyleBuilder"]);

            var nothing = this.fixture.StatesFor(null);
            Assert.Equal(Shown, nothing["CreateNewMain"]);
            Assert.Equal(Shown, nothing["UpgradeMain"]);
            Assert.Equal(Hidden, nothing["ConvertMain"]);
            Assert.Equal(Hidden, nothing["ConfigureMain"]);
        }

        /// <summary>
        /// Context menus: their commands show on a project's own node, by the same rules as
        /// the main menu's, and not for an item of the project.
        /// </summary>
        [Fact]
        public void ContextMenuCommandsShowOnTheProjectNode()
        {
            var plainNode = this.fixture.StatesFor("Plain");
            Assert.Equal(Shown, plainNode["ConvertContext"]);
            Assert.Equal(Hidden, plainNode["ConfigureContext"]);

            var suiteNode = this.fixture.StatesFor("Suite");
            Assert.Equal(Hidden, suiteNode["ConvertContext"]);
            Assert.Equal(Shown, suiteNode["ConfigureContext"]);
            Assert.Equal(Shown, suiteNode["UpgradeContext"]);
            Assert.Equal(Shown, suiteNode["CreateScenarioContext"]);

            var suiteItem = this.fixture.StatesFor("Suite", "Form1.cs");
            Assert.Equal(Hidden, suiteItem["ConfigureContext"]);
            Assert.Equal(Hidden, suiteItem["UpgradeContext"]);
        }

        /// <summary>
        /// The style builder of the distribution the project references is started.
        /// </summary>
        [Fact]
        public void StyleBuilderCommandStartsTheDistributionsStyleBuilder()
        {
            Assert.Equal(0, this.fixture.Execute("Suite", "LaunchStyleBuilder"));

            var watch = Stopwatch.StartNew();
            while (!File.Exists(this.fixture.StyleBuilderMarker) && watch.Elapsed.TotalSeconds < 20)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(this.fixture.StyleBuilderMarker));
        }

        /// <summary>
        /// The options the package provides read back as the WinForms settings with their defaults.
        /// </summary>
        [Fact]
        public void OptionsReadBackAsTheWinFormsSettings()
        {
            var xml = this.fixture.Package.ProvideOptions();

            UserSettingsInfo info;
            using (var reader = new StringReader(xml))
            {
                info = UserSettingsSerializer<UserSettingsInfo>.Deserialize(reader);
            }
            var group = info.UserSettingsGroups.Single(g => g.Name == "WinForms");
            var setting = group.UserSettings.Single(s => s.Id == "WinControlsShouldCheckForOnlineUpdates");
            Assert.Equal(true, setting.DefaultValue);
            Assert.Equal("Notifications", setting.SubGroup);
        }
    }
}
