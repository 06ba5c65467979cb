using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.ProjectConfigurators;
using Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels;
using Telerik.WizardFramework;
using Tests.Package;
using Xunit;

namespace Tests.Wizards
{
    /// <summary>
    /// The wizard jobs, each from where the program starts it to the scenario file it runs and
    /// the actions that change the project, on a copy of data/Wiz in the Visual Studio stand-in: a
    /// WinForms project without the suite (Plain) and one that references an older distribution of it
    /// (Suite), beside two distributions of the suite that this test makes and registers where the
    /// distribution searcher looks. Mono shows no WPF: the wizard window clicks itself through and
    /// each page hands on the data it would collect. Runs in the package's collection, on its host,
    /// which is Visual Studio for the process.
    /// </summary>
    [Collection("Package")]
    public class WizardJobsTests : IDisposable
    {
        private const string InstallKey = @"Software\Telerik\" + Telerik.WinControls.VSX.GlobalConstants.RadControlsForWinFormsProductKeyName;
        private static readonly Version Older = new Version(2023, 3, 1114, 40);
        private static readonly Version Newer = new Version(2024, 2, 514, 40);

        /// <summary>The assemblies of each distribution: the main one, controls and their designers, themes, document processing.</summary>
        private static readonly string[] SuiteAssemblies =
        {
            "Telerik.WinControls", "Telerik.WinControls.UI", "Telerik.WinControls.UI.Design", "TelerikCommon", "Telerik.WinControls.GridView",
            "Telerik.WinControls.RadDock", "Telerik.WinControls.Scheduler", "Telerik.WinControls.Themes.TelerikMetroBlue",
            "Telerik.WinControls.Themes.Fluent", "Telerik.Windows.Documents.Core", "Telerik.Windows.Documents.Fixed", "Telerik.Windows.Zip",
        };

        private readonly PackageHostFixture fixture;
        private readonly string folder;

        public WizardJobsTests(PackageHostFixture fixture)
        {
            this.fixture = fixture;
            this.folder = Path.Combine(Path.GetTempPath(), "wizard-jobs-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(DataFolder(), "Wiz"), this.folder);
            MakeDistribution(this.folder, Older);
            MakeDistribution(this.folder, Newer);
            this.fixture.OnUiThread(() =>
            {
                this.fixture.Host.OpenSolution(Path.Combine(this.folder, "Wiz.sln"));
                return true;
            });
        }

        private IServiceProvider Services => this.fixture.Host.Services;

        private DevEnv.VsShell Shell => (DevEnv.VsShell)this.Services.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsShell));

        private string Bin(Version version) => Path.Combine(this.folder, "dists", version.ToString(3), "Bin40");

        private string Assembly(Version version, string name) => Path.Combine(this.Bin(version), name + ".dll");

        /// <summary>
        /// The project template's wizard collects the choices before the project is made (a
        /// calendar project of the newer release) and, once the template made it, the new-project
        /// scenario gives it the project type's references, the DPI manifest and the stored option.
        /// </summary>
        [Fact]
        public void NewProjectGetsTheChosenProjectTypesReferencesAndManifest()
        {
            var projectType = new CalendarProjectTypeModel();
            var answers = new Answers
            {
                ["Project"] = new PropertyDataDictionary
                {
                    { "MainAssemblyLoadInformation", PropertyData.Create(this.Assembly(Newer, "Telerik.WinControls")) },
                    { "SelectedDistributionVersion", PropertyData.Create(Newer.ToString()) },
                    { "SelectedReferencesNames", PropertyData.Create<IList<string>>(projectType.ReferenceNames.ToList()) },
                    { "ThemeName", PropertyData.Create(projectType.ThemeName) },
                    { "ShouldAddDPIScalingManifest", PropertyData.Create(true) },
                },
            };

            var shown = this.fixture.OnUiThread(() =>
            {
                var configurator = new AnsweringNewProjectConfigurator(this.Services, new Version(4, 8), answers);
                Assert.True(configurator.TryCollectData());
                Assert.True(configurator.TryFinishProjectGeneration(this.Project("Plain")));
                return configurator.Shown;
            });

            Assert.Equal(new[] { "Project" }, shown);
            Assert.Equal(projectType.ReferenceNames.OrderBy(n => n), this.SuiteReferences("Plain").Keys.OrderBy(n => n));
            Assert.All(this.SuiteReferences("Plain").Values, hint => Assert.StartsWith(this.Bin(Newer), hint));
            this.AssertManifestAdded("Plain");
        }

        /// <summary>
        /// Converting a plain WinForms project copies the chosen (newer) distribution into the
        /// solution, references the assemblies chosen from it, adds the DPI manifest the settings
        /// page asked for and writes the conversion log beside the solution and shows it. The
        /// design assembly that the shipped distribution rules want in the GAC is looked up there,
        /// which Mono can't do: the GAC is read through fusion.dll, which only Windows has.
        /// </summary>
        [Fact]
        public void ConvertReferencesTheChosenDistributionAndAddsTheManifest()
        {
            var activityLog = this.fixture.Host.ActivityLog.Entries.Count;
            var main = this.Assembly(Newer, "Telerik.WinControls");
            var answers = new Answers
            {
                ["Assemblies"] = new PropertyDataDictionary
                {
                    { "MainAssemblyLoadInformation", PropertyData.Create(main) },
                    { "SelectedAssemblyReferences", PropertyData.Create<IList<string>>(new List<string> { main, this.Assembly(Newer, "Telerik.WinControls.UI"), this.Assembly(Newer, "TelerikCommon") }) },
                    { "SelectedDistributionVersion", PropertyData.Create(Newer.ToString()) },
                },
                ["Settings"] = new PropertyDataDictionary { { "ShouldAddDPIScalingManifest", PropertyData.Create(true) } },
            };

            var shown = this.Launch("Plain", answers, selector => selector.Convert);

            Assert.Equal(new[] { "Assemblies", "Settings" }, shown);
            // The solution's folder is short enough, so the release is copied into it and referenced there.
            var references = this.SuiteReferences("Plain");
            Assert.Equal(new[] { "Telerik.WinControls", "Telerik.WinControls.UI", "TelerikCommon" }, references.Keys.OrderBy(n => n));
            Assert.All(references.Values, hint => Assert.StartsWith(Path.Combine(this.folder, "lib", Newer.ToString()), hint));
            Assert.True(File.Exists(Path.Combine(this.folder, "lib", Newer.ToString(), "Telerik.WinControls.Themes.Fluent.dll")));
            this.AssertManifestAdded("Plain");
            var log = Path.Combine(this.folder, "Wiz_Report.htm");
            Assert.Contains("<h1>" + Telerik.WinControls.VSX.GlobalConstants.RadControlsForWinFormsProductName + " Log</h1>", File.ReadAllText(log));
            Assert.Contains(new Uri(log).AbsoluteUri, this.fixture.Host.Dte.StandInItemOperations.Navigated);
            Assert.Contains(this.fixture.Host.ActivityLog.Entries.Skip(activityLog), e => e.Contains("AddDesignAssembliesToGACAction") && e.Contains("Fusion.dll"));
        }

        /// <summary>
        /// Configuring the project keeps the main assembly, drops the UI assembly it no longer
        /// wants, adds the grid and a theme assembly from its own (older) distribution.
        /// </summary>
        [Fact]
        public void ConfigureChangesTheReferencesAndThemes()
        {
            var main = this.Assembly(Older, "Telerik.WinControls");
            var chosen = new List<string> { main, this.Assembly(Older, "TelerikCommon"), this.Assembly(Older, "Telerik.WinControls.GridView") };
            var answers = new Answers
            {
                ["Assemblies"] = new PropertyDataDictionary { { "SelectedAssemblyReferences", PropertyData.Create<IList<string>>(chosen) } },
                ["Themes"] = new PropertyDataDictionary { { "SelectedAssemblyReferences", PropertyData.Create<IList<string>>(chosen.Concat(new[] { this.Assembly(Older, "Telerik.WinControls.Themes.Fluent") }).ToList()) } },
                ["Settings"] = new PropertyDataDictionary { { "ShouldAddDPIScalingManifest", PropertyData.Create(false) } },
            };

            var shown = this.Launch("Suite", answers, selector => selector.Configure);

            Assert.Equal(new[] { "Assemblies", "Themes", "Settings" }, shown);
            var references = this.SuiteReferences("Suite");
            Assert.Equal(new[] { "Telerik.WinControls", "Telerik.WinControls.GridView", "Telerik.WinControls.Themes.Fluent", "TelerikCommon" }, references.Keys.OrderBy(n => n));
            Assert.All(references.Values, hint => Assert.StartsWith(this.Bin(Older), hint));
            Assert.False(File.Exists(Path.Combine(this.folder, "Suite", "app.manifest")));
            Assert.Contains("ShouldAddDPIScalingManifest=\"False\"", this.ProjectFile("Suite").ToString());
        }

        /// <summary>
        /// The PDF processing command's wizard (which describes the libraries from the shipped
        /// document-processing metadata) adds the libraries it requires to the project, keeping the
        /// references it had.
        /// </summary>
        [Fact]
        public void PdfProcessingConfigurationAddsItsLibraries()
        {
            var kept = new[] { "Telerik.WinControls", "Telerik.WinControls.UI", "TelerikCommon" }.Select(n => this.Assembly(Older, n));
            var libraries = new[] { "Telerik.Windows.Documents.Core", "Telerik.Windows.Documents.Fixed", "Telerik.Windows.Zip" };
            var answers = new Answers
            {
                ["Assemblies"] = new PropertyDataDictionary
                {
                    { "SelectedAssemblyReferences", PropertyData.Create<IList<string>>(kept.Concat(libraries.Select(n => this.Assembly(Older, n))).ToList()) },
                },
            };

            var shown = this.fixture.OnUiThread(() =>
            {
                this.fixture.Host.SelectProject("Suite");
                var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.Services);
                var context = new WFDplWizardContext(projectWrap, this.Services);
                var selector = new DplConfigurationTypeSelector(context);
                var options = Selectors.Options(selector, context, context.Configuration.ProjectManagementFolders.ConfigureDpl, "GetDplPreWizardData", Telerik.VSX.ConfigurationConstants.PdfProcessingAssemblies);
                Assert.Equal(this.Assembly(Older, "Telerik.WinControls"), options.PreWizardData["MainAssemblyLoadInformation"].Value);
                Assert.Contains(context.DistributionMetadata.AssembliesMetadata, a => a.Name == "Telerik.Windows.Zip");
                new AnsweringConfiguration(this.Services, answers).Launch(options, true);
                return ((ClickThroughUI)options.WizardForm).Shown;
            });

            Assert.Equal(new[] { "Assemblies" }, shown);
            var references = this.SuiteReferences("Suite");
            Assert.Equal(new[] { "Telerik.WinControls", "Telerik.WinControls.UI", "Telerik.Windows.Documents.Core", "Telerik.Windows.Documents.Fixed", "Telerik.Windows.Zip", "TelerikCommon" }, references.Keys.OrderBy(n => n));
        }

        /// <summary>
        /// Upgrading the solution backs the project up, moves its references to the newer release,
        /// puts the newer release's controls into the toolbox and writes its log into the backup folder.
        /// </summary>
        [Fact]
        public void UpgradeBacksUpMovesTheReferencesAndUpdatesTheToolbox()
        {
            var main = this.Assembly(Newer, "Telerik.WinControls");

            var shown = this.Upgrade(main, "create", "True", true);

            Assert.Equal(new[] { "Projects", "Options" }, shown);
            var backedUp = Path.Combine(Assert.Single(Directory.GetDirectories(Path.Combine(this.folder, "Backup"), "Suite*")), "Suite.csproj");
            Assert.Contains(Older.ToString(), File.ReadAllText(backedUp));
            // The solution's folder is short enough, so the release is copied into it and referenced there.
            var references = this.SuiteReferences("Suite");
            Assert.Equal(new[] { "Telerik.WinControls", "Telerik.WinControls.UI", "TelerikCommon" }, references.Keys.OrderBy(n => n));
            Assert.All(references.Values, hint => Assert.StartsWith(Path.Combine(this.folder, "lib", Newer.ToString()), hint));
            Assert.True(this.ToolboxHolds(main));
            Assert.Contains("Create backup", File.ReadAllText(Path.Combine(this.folder, "Backup", "Wiz_Report.htm")));
        }

        /// <summary>
        /// An upgrade whose options page leaves the backup and the toolbox unticked moves the
        /// references and touches neither.
        /// </summary>
        [Fact]
        public void UpgradeWithoutBackupOrToolboxOnlyMovesTheReferences()
        {
            var main = this.Assembly(Newer, "Telerik.WinControls");

            this.Upgrade(main, string.Empty, "False", false);

            Assert.False(Directory.Exists(Path.Combine(this.folder, "Backup")));
            Assert.All(this.SuiteReferences("Suite").Values, hint => Assert.StartsWith(Path.Combine(this.folder, "lib", Newer.ToString()), hint));
            Assert.False(this.ToolboxHolds(main));
        }

        /// <summary>
        /// The toolbox command's wizard registers the controls of the chosen distribution for the
        /// toolbox and asks Visual Studio to restart, so that it reads them.
        /// </summary>
        [Fact]
        public void ToolboxWizardRegistersTheDistributionsAssemblies()
        {
            var main = this.Assembly(Older, "Telerik.WinControls");
            var answers = new Answers
            {
                ["Toolbox"] = new PropertyDataDictionary { { "MainAssemblyLoadInformation", PropertyData.Create(main) } },
            };

            var restarts = this.Shell.RestartsAsked;
            var shown = this.fixture.OnUiThread(() =>
            {
                var configurator = new AnsweringToolboxConfigurator(this.Services, answers);
                configurator.Launch();
                return configurator.UI.Shown;
            });

            Assert.Equal(new[] { "Toolbox" }, shown);
            Assert.True(this.ToolboxHolds(main));
            Assert.True(this.ToolboxHolds(this.Assembly(Older, "Telerik.WinControls.GridView")));
            Assert.Equal(restarts + 1, this.Shell.RestartsAsked);
        }

        /// <summary>
        /// The item template's scenario, with the data its wizard hands on for a project without
        /// the suite (the newest distribution's main assembly), ensures the suite's references and
        /// unfolds the form from the scenario's template into the project.
        /// </summary>
        [Fact]
        public void ItemScenarioEnsuresReferencesAndUnfoldsTheForm()
        {
            var shown = this.fixture.OnUiThread(() =>
            {
                this.fixture.Host.SelectProject("Plain");
                var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.Services);
                var context = new WFWizardContext(projectWrap, this.Services);
                var manager = new LatestDistributionScenarioManager(context);
                var scenarios = new FileBasedScenarioFolder(context.Configuration.ControlScenariosFolderPath);
                var scenario = new ScenarioFolderNavigator(scenarios).GetScenario("Forms", "RadForm");
                var parameters = new PropertyDataDictionary
                {
                    { "ItemName", PropertyData.Create("MainForm") },
                    { "DteVersion", PropertyData.Create(context.DTE.Version) },
                    { "TemplateFolder", PropertyData.Create(scenario.BaseFolderPath) },
                    { "MainAssemblyLoadInformation", PropertyData.Create(manager.LatestMainAssemblyLoadInfo) },
                    { "IsDistributionSolutionBased", PropertyData.Create(false) },
                };
                Assert.Equal(this.Assembly(Newer, "Telerik.WinControls"), parameters["MainAssemblyLoadInformation"].Value);
                var ui = new ClickThroughUI();
                new AnsweringExecutor(scenario, context, ui, parameters, new Answers()).ExecuteScenario();
                return ui.Shown;
            });

            Assert.Equal(new[] { "Item" }, shown);
            var references = this.SuiteReferences("Plain");
            Assert.Equal(new[] { "Telerik.WinControls", "Telerik.WinControls.UI", "TelerikCommon" }, references.Keys.OrderBy(n => n));
            var form = Path.Combine(this.folder, "Plain", "MainForm.cs");
            Assert.True(File.Exists(form));
            Assert.Contains("class MainForm : Telerik.WinControls.UI.RadForm", File.ReadAllText(form));
            var project = this.ProjectFile("Plain").ToString();
            Assert.Contains("<Compile Include=\"MainForm.cs\" />", project);
            Assert.Single(Regex.Matches(project, "Include=\"System.Drawing\"").Cast<Match>());
        }

        public void Dispose()
        {
            this.fixture.OnUiThread(() =>
            {
                this.fixture.Host.OpenSolution(Path.Combine(this.fixture.Folder, "Jobs.sln"));
                return true;
            });
            foreach (var version in new[] { Older, Newer })
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(InstallKey + @"\" + version.ToString(3), false);
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Telerik.VSX.Helpers.Registry.GetToolboxInstallerKeyPath(this.fixture.Host.Dte.Version), false);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx\" + Telerik.WinControls.VSX.GlobalConstants.RadControlsForWinFormsAssemblyFoldersExKeyName, false);
            try
            {
                Directory.Delete(this.folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Runs the selected project's wizard as its command does, from the options on.</summary>
        private List<string> Launch(string projectName, Answers answers, Func<Telerik.VSX.ConfigurationRelated.ProjectManagementFolders, Telerik.VSX.ProjectConfiguration.ProjectManagementScenarioPath> scenario)
        {
            return this.fixture.OnUiThread(() =>
            {
                this.fixture.Host.SelectProject(projectName);
                var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.Services);
                var context = new WFWizardContext(projectWrap, this.Services);
                var selector = new ProjectConfigurationTypeSelector(context);
                var path = scenario(context.Configuration.ProjectManagementFolders);
                var configure = path == context.Configuration.ProjectManagementFolders.Configure;
                var options = Selectors.Options(selector, context, path, configure ? "GetConfigureProjectPreWizardData" : "GetConvertProjectPreWizardData");
                new AnsweringConfiguration(this.Services, answers).Launch(options, configure);
                return ((ClickThroughUI)options.WizardForm).Shown;
            });
        }

        /// <summary>
        /// Runs the upgrade of the solution, with nothing selected, to the newer release for the
        /// Suite project (a .NET 4.8 one), with the options page's backup, toolbox and log choices.
        /// </summary>
        private List<string> Upgrade(string main, string createBackup, string shouldUpdateToolBox, bool showLog)
        {
            return this.fixture.OnUiThread(() =>
            {
                var suite = ProjectWrapFactory.Instance.GetForProject(this.Project("Suite"));
                var projects = new List<IProjectWrapUIComponents> { suite };
                var answers = new Answers
                {
                    ["Projects"] = new PropertyDataDictionary
                    {
                        { "SelectedDistributionVersion", PropertyData.Create(Newer.ToString()) },
                        { "SelectedProjectsList", PropertyData.Create(projects) },
                        { "Net20MainAssemblyLoadInformation", PropertyData.Create(string.Empty) },
                        { "Net20SelectedProjectsList", PropertyData.Create<IList<IProjectWrapUIComponents>>(new List<IProjectWrapUIComponents>()) },
                        { "Net40MainAssemblyLoadInformation", PropertyData.Create(main) },
                        { "Net40SelectedProjectsList", PropertyData.Create<IList<IProjectWrapUIComponents>>(projects) },
                    },
                    ["Options"] = new PropertyDataDictionary
                    {
                        { "CreateBackup", PropertyData.Create(createBackup) },
                        { "BackupFolder", PropertyData.Create(Path.Combine(this.folder, "Backup")) },
                        { "ShouldUpdateToolBox", PropertyData.Create(shouldUpdateToolBox) },
                        { "ToolBoxMainAssemblyLoadInformation", PropertyData.Create(main) },
                        { "ShowConversionLog", PropertyData.Create(showLog) },
                    },
                };
                this.fixture.Host.SelectProject(null);
                var context = new WFWizardContext(null, this.Services);
                var selector = new ProjectConfigurationTypeSelector(context);
                var options = Selectors.Options(selector, context, context.Configuration.ProjectManagementFolders.Upgrade, "GetProjectUpgradePreWizardData");
                Assert.Equal("True", options.PreWizardData["ShouldShowNet40Page"].Value);
                new AnsweringConfiguration(this.Services, answers).Launch(options, false);
                return ((ClickThroughUI)options.WizardForm).Shown;
            });
        }

        private EnvDTE.Project Project(string name)
        {
            return this.fixture.Host.Dte.StandInSolution.ProjectList.Single(p => p.Name == name);
        }

        private XDocument ProjectFile(string name)
        {
            return XDocument.Load(Path.Combine(this.folder, name, name + ".csproj"));
        }

        /// <summary>The suite's references of a project file, by name, with their hint paths made full.</summary>
        private Dictionary<string, string> SuiteReferences(string projectName)
        {
            var project = this.ProjectFile(projectName);
            var ns = project.Root.Name.Namespace;
            return project.Descendants(ns + "Reference")
                .Select(r => new { Name = r.Attribute("Include").Value.Split(',')[0].Trim(), Hint = r.Element(ns + "HintPath") })
                .Where(r => r.Name.StartsWith("Telerik"))
                .ToDictionary(r => r.Name, r => r.Hint == null ? string.Empty : Path.GetFullPath(Path.Combine(this.folder, projectName, r.Hint.Value.Replace('\\', Path.DirectorySeparatorChar))));
        }

        private void AssertManifestAdded(string projectName)
        {
            Assert.True(File.Exists(Path.Combine(this.folder, projectName, "app.manifest")));
            var text = this.ProjectFile(projectName).ToString();
            Assert.Contains("<ApplicationManifest>app.manifest</ApplicationManifest>", text);
            Assert.Contains("ShouldAddDPIScalingManifest=\"True\"", text);
        }

        /// <summary>
        /// Whether the toolbox installer's registry key names the assembly. Mono's registry gives the
        /// names of keys in lower case, so they are compared ignoring case.
        /// </summary>
        private bool ToolboxHolds(string assemblyPath)
        {
            var keyPath = Telerik.VSX.Helpers.Registry.GetToolboxInstallerKeyPath(this.fixture.Host.Dte.Version);
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                var name = AssemblyName.GetAssemblyName(assemblyPath).FullName;
                return key != null && key.GetSubKeyNames().Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// A distribution of the suite as it is installed: its assemblies in Bin40 with the release's
        /// version (file version too), the DPI manifest beside them, its folder registered.
        /// </summary>
        private static void MakeDistribution(string root, Version version)
        {
            var installFolder = Path.Combine(root, "dists", version.ToString(3));
            var binFolder = Path.Combine(installFolder, "Bin40");
            Directory.CreateDirectory(binFolder);
            foreach (var name in SuiteAssemblies)
            {
                var assemblyName = new AssemblyName(name) { Version = version };
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, binFolder);
                assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { version.ToString() }));
                var module = assembly.DefineDynamicModule(name, name + ".dll");
                module.DefineType(name + ".Marker", TypeAttributes.Public).CreateType();
                assembly.DefineVersionInfoResource();
                assembly.Save(name + ".dll");
            }
            File.WriteAllText(Path.Combine(binFolder, "app.manifest"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<assembly manifestVersion=\"1.0\" xmlns=\"urn:schemas-microsoft-com:asm.v1\" />\n");

            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(InstallKey + @"\" + version.ToString(3)))
            {
                key.SetValue("InstallDir", installFolder + Path.DirectorySeparatorChar);
            }
        }

        private static string DataFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "Wizards", "data")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "Wizards", "data");
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            foreach (var directory in Directory.GetDirectories(source))
            {
                CopyFolder(directory, Path.Combine(target, Path.GetFileName(directory)));
            }
        }
    }
}
