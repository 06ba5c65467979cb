/*
 * Runs a scenario read from data/Configure through ScenarioDefinitionExecutor, with test pages
 * that hand on fixed answers and actions that record their arguments or throw. The theory runs
 * once with the Themes page shown and once with it hidden. It checks which pages were shown, the
 * order and arguments of the actions that ran, the one error logged for the failing action, and
 * the result reported to the tracker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.VSX.WizardEngine.Tracking;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using Xunit;

namespace Tests.WizardEngine
{
    /// <summary>Records the arguments it ran with, as "key=value" lines.</summary>
    public class RecordingAction : ActionBase
    {
        /// <summary>
        /// Static, so both theory cases share it; the test clears it before each run.
        /// </summary>
        public static readonly List<string> Runs = new List<string>();

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // Sorting by key keeps the line stable whatever order the dictionary gives, and list
            // values are comma-joined, e.g. ProjectName=App;References=Grid,Themes.
            Runs.Add(string.Join(";", arguments.OrderBy(a => a.Key).Select(a => a.Key + "=" + Text(a.Value.Value))));
        }

        private static string Text(object value) =>
            value is IEnumerable<string> list ? string.Join(",", list) : Convert.ToString(value);
    }

    public class FailingAction : ActionBase
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // The message is expected to reach the log entry's Details unchanged.
            throw new ActionFailedException("The project file is read-only.");
        }
    }

    public class ScenarioDefinitionExecutorTests
    {
        private class Product : ProductInfo
        {
            public Product() : base("Test Product", "TEST", null, null, null) { }
        }

        private class Context : WizardContext
        {
            public Context() : base(null, null) { }
            /// <summary>
            /// Supplies the product code TEST that the tracked string starts with.
            /// </summary>
            public override ProductInfo ProductInfo { get; } = new Product();
        }

        /// <summary>
        /// One object is passed as both trackers, and only the four-argument TrackWizardUsed keeps
        /// anything.
        /// </summary>
        private class Tracker : IWizardUsedTracker, ISystemSettingsTracker
        {
            public string Tracked;
            /// <summary>
            /// Joined with slashes as code/wizard/data result/actions result, so the test can check
            /// the first part and the last part only.
            /// </summary>
            public void TrackWizardUsed(string productCode, string wizardType, string dataCollectionResult, string actionsExecutionResult) =>
                Tracked = string.Join("/", productCode, wizardType, dataCollectionResult, actionsExecutionResult);
            public void TrackWizardUsed(string productCode, string wizardType, string wizardPage, string dataCollectionResult, string actionsExecutionResult) { }
            public void TrackDistributionUsage(string productCode, string wizardType, PropertyData v, PropertyData t, PropertyData s) { }
            public void TrackDisplays() { }
        }

        private class PageUI : IScenarioPageUI
        {
            public object AsRealUIObject => this;
            public bool Visible { get; set; }
            public void SetTitle(string title) { }
        }

        /// <summary>A page that hands on the values the test gives for its page of the scenario.</summary>
        private class Page : ScenarioPageController<PageUI>
        {
            private readonly Dictionary<string, IPropertyDataDictionary> answers;
            public Page(Dictionary<string, IPropertyDataDictionary> answers) { this.answers = answers; IsValid = true; }
            public string Name => ((PageInfo)PageDefinition).Name;
            protected override PageUI CreateUI() => new PageUI();
            public override StopProcessingResult StopProcessing(bool force) => StopProcessingResult.OK;
            /// <summary>
            /// Looks the answers up by page name; a page with no entry throws KeyNotFoundException.
            /// </summary>
            public override IPropertyDataDictionary GetData() => answers[Name];
        }

        private class Executor : ScenarioDefinitionExecutor
        {
            private readonly Dictionary<string, IPropertyDataDictionary> answers;
            public Executor(IScenarioDef scenario, WizardContext context, IWizardUI ui, Tracker tracker, Dictionary<string, IPropertyDataDictionary> answers)
                : base(scenario, context, ui, null, tracker, tracker) { this.answers = answers; }
            /// <summary>
            /// Every page definition of the scenario becomes an answering page sharing the same
            /// answers.
            /// </summary>
            protected override IWizardPage CreatePage(IWizardPageDef definition) => new Page(answers);
        }

        /// <summary>
        /// The caller's source path is filled in at compile time, so the data folder is found
        /// beside this source file, not beside the test binary.
        /// </summary>
        private static string DataFolder([CallerFilePath] string source = "") => Path.Combine(Path.GetDirectoryName(source), "data");

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RunsTheVisiblePagesThenTheirActionsAndLogsTheFailedOne(bool showThemes)
        {
            // Adds the assembly of the condition types to the type resolver before the scenario
            // file is read.
            Telerik.VSX.Internal.TypeResolver.Instance.SafeAddAssembly(typeof(PropertyNotMissingAndMatchCondition).Assembly);
            RecordingAction.Runs.Clear();
            var scenario = ScenarioDefinition.Deserialize(Path.Combine(DataFolder(), "Configure", ScenarioDefinition.DescriptionFileName));
            var context = new Context { LogService = new LogService(null) };
            // Keyed by page name; ShowThemes decides whether the Themes page appears.
            var answers = new Dictionary<string, IPropertyDataDictionary>
            {
                ["Assemblies"] = new PropertyDataDictionary
                {
                    { "SelectedAssemblies", PropertyData.Create<IList<string>>(new[] { "Grid", "Themes" }) },
                    { "ShowThemes", PropertyData.Create(showThemes) },
                },
                ["Themes"] = new PropertyDataDictionary { { "SelectedThemes", PropertyData.Create("Office2010") } },
                ["Summary"] = new PropertyDataDictionary { { "Backup", PropertyData.Create("skip") } },
            };
            // ScriptedWizardUI records each shown page under the name this function gives it.
            var ui = new ScriptedWizardUI { PageName = page => ((Page)page).Name };
            var tracker = new Tracker();

            new Executor(scenario, context, ui, tracker, answers).ExecuteScenario();

            var pages = showThemes ? new[] { "Assemblies", "Themes", "Summary" } : new[] { "Assemblies", "Summary" };
            Assert.Equal(pages, ui.Shown);

            // The scenario's own action first, then the page actions in page order, each with its
            // inputs under their property names; the backup action's condition fails, and the
            // failing action stops the run before the last one.
            var runs = new List<string> { "Project=App", "ProjectName=App;References=Grid,Themes" };
            // With the Themes page hidden, its action is expected not to run.
            if (showThemes)
                runs.Add("SelectedThemes=Office2010");
            Assert.Equal(runs, RecordingAction.Runs);

            // Only the failing action logs; its subtitle is the action's class name.
            var logged = Assert.Single(((LogService)context.LogService).LogItems);
            Assert.Equal(LogItemType.Error, logged.LogItemType);
            Assert.Equal("FailingAction", logged.SubTitle);
            Assert.Equal("The project file is read-only.", logged.Details);
            Assert.StartsWith("TEST/Configure/", tracker.Tracked);
            Assert.EndsWith("/Failed", tracker.Tracked);
        }
    }
}
