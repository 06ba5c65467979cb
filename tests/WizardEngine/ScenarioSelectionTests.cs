/*
 * Builds a temporary folder tree of scenario files and runs the scenario selector wizard over it.
 * A scripted user picks one scenario, steps into it, goes back, picks another and finishes. The
 * test checks the page order, the chosen scenario, and that only the final scenario's data and
 * template folder are gathered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Pages;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using Xunit;

namespace Tests.WizardEngine
{
    /// <summary>
    /// The item-template wizard: a folder of scenarios on disk, a first page that chooses one, and
    /// the chosen scenario's pages after it.
    /// </summary>
    public class ScenarioSelectionTests
    {
        private class SelectorUI : IScenarioSelectorPageUI
        {
            /// <summary>
            /// The test raises only SelectedScenarioChanged, from Choose.
            /// </summary>
            public event EventHandler SelectedScenarioChanged, ProceedRequested;
            public System.ComponentModel.EventHandlerList Events { get; } = new System.ComponentModel.EventHandlerList();
            public object AsRealUIObject => this;
            public IScenarioFolder Root;
            public IScenarioDef SelectedScenario { get; private set; }
            public void PopulateScenarios(IScenarioFolder root) => Root = root;
            public void SelectScenario(SelectedScenario selectedScenario) { }
            /// <summary>
            /// Single throws if the folder or scenario name is missing or appears twice; raising
            /// the event afterwards lets the selector page controller pick up the new
            /// SelectedScenario.
            /// </summary>
            public void Choose(string folder, string name)
            {
                SelectedScenario = Root.SubFolders.Single(f => f.Name == folder).Scenarios.Single(s => s.Name == name);
                SelectedScenarioChanged(this, EventArgs.Empty);
            }
        }

        private class PageUI : IScenarioPageUI
        {
            public object AsRealUIObject => this;
            public bool Visible { get; set; }
            public void SetTitle(string title) { }
        }

        private class Page : ScenarioPageController<PageUI>
        {
            public Page() { IsValid = true; }
            public string Name => ((PageInfo)PageDefinition).Name;
            protected override PageUI CreateUI() => new PageUI();
            public override StopProcessingResult StopProcessing(bool force) => StopProcessingResult.OK;
            /// <summary>
            /// Each page hands on its own name mapped to "done", so the gathered data shows which
            /// pages' data survived.
            /// </summary>
            public override IPropertyDataDictionary GetData() => new PropertyDataDictionary { { Name, PropertyData.Create("done") } };
        }

        private static void WriteScenario(string root, string folder, string name, params string[] pages)
        {
            // The folder drops spaces from the scenario name, e.g. Basic Grid goes in
            // Grid/BasicGrid, which TemplateFolder is later expected to equal.
            string path = Path.Combine(root, folder, name.Replace(" ", ""));
            Directory.CreateDirectory(path);
            // The XML is built by string concatenation, so names and page titles must not contain
            // quotes or angle brackets.
            File.WriteAllText(Path.Combine(path, ScenarioDefinition.DescriptionFileName),
                "<Scenario Name=\"" + name + "\"><Wizard>" +
                string.Concat(pages.Select(p => "<Page Name=\"" + p + "\" Title=\"" + p + "\" />")) +
                "</Wizard></Scenario>");
        }

        [Fact]
        public void TheChosenScenarioBringsItsPagesAndTemplateFolder()
        {
            // A fresh root per run keeps runs apart; the finally block deletes it even when an
            // assertion fails.
            string root = Path.Combine(Path.GetTempPath(), "engine-scenarios-" + Guid.NewGuid().ToString("N"));
            try
            {
                WriteScenario(root, "Grid", "Hierarchy", "Levels", "Columns");
                WriteScenario(root, "Grid", "Basic Grid", "Columns");
                WriteScenario(root, "Charts", "Bar Chart", "Series");
                var folder = new FileBasedScenarioFolder(root);
                // Subfolders come back as Charts then Grid although Grid was written first, and
                // the root holds no scenarios of its own.
                Assert.Equal(new[] { "Charts", "Grid" }, folder.SubFolders.Select(f => f.Name));
                Assert.Empty(folder.Scenarios);

                var dispatcher = new ScenarioSelectionDispatcher(folder) { PredefinedData = new PropertyDataDictionary() };
                SelectorUI selector = null;
                // The dispatcher's selector page gets the real selector controller, whose UI is
                // captured so the script can choose through it; every other definition becomes a
                // test Page.
                PageCreator create = def =>
                {
                    if (def != dispatcher.ScenarioSelectorPage)
                        return new Page();
                    var list = new ScenarioSelectorPageController<SelectorUI>(dispatcher);
                    selector = (SelectorUI)list.UI;
                    return list;
                };
                var ui = new ScriptedWizardUI { PageName = page => page is Page ? ((Page)page).Name : "list" };
                // Hierarchy then Next shows Levels, Back returns to the list, Basic Grid then Next
                // shows Columns, and Finish ends the wizard.
                ui.Script = u =>
                {
                    selector.Choose("Grid", "Hierarchy");
                    u.ClickNext();
                    u.ClickBack();
                    selector.Choose("Grid", "Basic Grid");
                    u.ClickNext();
                    u.ClickFinish();
                };

                var result = new ScenarioSelectorWizard(null, dispatcher, ui, create).CollectData();

                Assert.Equal(DataCollectionResult.Succeeded, result);
                // The list appears twice because Back returned to it before the second choice.
                Assert.Equal(new[] { "list", "Levels", "list", "Columns" }, ui.Shown);
                Assert.Equal("Basic Grid", dispatcher.Scenario.Name);
                Assert.Equal("Grid", dispatcher.SelectedScenario.ScenarioPath);
                // Two matches the list page plus Basic Grid's single page, not the three that the
                // list and Hierarchy would give.
                Assert.Equal(2, dispatcher.Pages.Count);
                var data = dispatcher.GetAllGatheredData();
                Assert.Equal(Path.Combine(root, "Grid", "BasicGrid"), (string)data["TemplateFolder"].Value);
                Assert.Equal("done", data["Columns"].Value);
                // Levels was shown, but it belonged to the abandoned scenario, so its data is
                // expected to be gone.
                Assert.False(data.ContainsKey("Levels"));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
