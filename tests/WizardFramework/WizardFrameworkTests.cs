/*
 * Drives the scenario wizard through scripted clicks using fake page definitions and pages, then
 * checks which pages were shown and what data was gathered. Each fake definition has a title and
 * one no-op action. The page created for it reports a single entry keyed by that title, holding
 * whatever value the test last set, and records the data it was initialized with. A page creator
 * delegate registers every created page, so the script, which runs while CollectData is
 * collecting, can change values between clicks. ScriptedWizardUI turns each shown page into its
 * title through PageName and lists them in Shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;
using Xunit;

namespace Tests.WizardFramework
{
    public class WizardFrameworkTests
    {
        private class Condition : ICondition
        {
            public Func<IPropertyDataDictionary, bool> Test;
            public bool Check(IPropertyDataDictionary data) => Test(data);
        }

        private class Action : IAction
        {
            public void Execute(IWizardContext wizardContext, IPropertyDataDictionary arguments) { }
        }

        private class ActionDef : IActionDef
        {
            public IAction Action { get; } = new Action();
            public IList<IArgument> Input { get; } = new List<IArgument>();
            public bool ContinueOnError => false;
            public IList<ICondition> ExecuteConditions { get; } = new List<ICondition>();
        }

        private class PageDef : IWizardPageDef
        {
            public string Title { get; set; }
            public string Description => Title;
            public string ErrorString => "invalid " + Title;
            public bool IsDataValid { get; set; } = true;
            /// <summary>
            /// One action per definition, so the number of page actions the dispatcher holds tells
            /// how many pages contributed.
            /// </summary>
            public IList<IActionDef> Actions { get; } = new List<IActionDef> { new ActionDef() };
            public IWizardItemContainer Container { get; set; }
            public ICondition VisibilityCondition { get; set; }
            public void Init(IPropertyDataDictionary gatheredData) { }
        }

        private class PageUI : IScenarioPageUI
        {
            public object AsRealUIObject => this;
            public bool Visible { get; set; }
            public void SetTitle(string title) { }
        }

        /// <summary>A page whose data the test sets; it records what Init saw.</summary>
        private class Page : ScenarioPageController<PageUI>
        {
            public string Value;
            public IPropertyDataDictionary SeenOnInit;
            /// <summary>
            /// Starting valid keeps the wizard from refusing Next on any page.
            /// </summary>
            public Page() { IsValid = true; }
            /// <summary>
            /// Lets a test make the page move on by itself, as a page would once it has everything
            /// it needs.
            /// </summary>
            public void GatheringReady() => OnInformationGatheringReady(System.EventArgs.Empty);
            protected override PageUI CreateUI() => new PageUI();
            public override StopProcessingResult StopProcessing(bool force) => StopProcessingResult.OK;
            /// <summary>
            /// Keying the entry by the definition's title lets the asserts and the visibility
            /// condition read a page's value by that title.
            /// </summary>
            public override IPropertyDataDictionary GetData() =>
                new PropertyDataDictionary { { PageDefinition.Title, PropertyData.Create(Value) } };
            public override void Init(IWizardPageDef pageDefinition, IWizardContext context, IPropertyDataDictionary data)
            {
                base.Init(pageDefinition, context, data);
                // Kept after the base call so a test can check which earlier data the page was
                // given.
                SeenOnInit = data;
            }
        }

        private class Wizard : IWizardDef { public IList<IWizardItemDef> Pages { get; } = new List<IWizardItemDef>(); }

        private class Scenario : IScenarioDef
        {
            public string Name => "s";
            public string Description => "";
            public string HelpLink => "";
            public string BaseFolderPath => "";
            public string ScenarioPath => "";
            public IWizardDef Wizard { get; } = new Wizard();
            public IList<IPredefinedDataDef> PredefinedData { get; } = new List<IPredefinedDataDef>();
        }

        /// <summary>
        /// Reads back a page's value as the string a Page stored.
        /// </summary>
        private static string Value(IPropertyDataDictionary data, string key) => (string)data[key].Value;

        [Fact]
        public void ScenarioWizardSkipsHiddenPagesGoesBackAndCollectsAllData()
        {
            var scenario = new Scenario();
            var first = new PageDef { Title = "first" };
            var hidden = new PageDef
            {
                Title = "onlyForB",
                VisibilityCondition = new Condition { Test = d => d.ContainsKey("first") && Value(d, "first") == "b" }
            };
            // The last page sits inside a container, so moving onto it also exercises nested
            // items; group[0] reaches it later.
            var group = new WizardItemContainer { new PageDef { Title = "last" } };
            scenario.Wizard.Pages.Add(first);
            scenario.Wizard.Pages.Add(hidden);
            scenario.Wizard.Pages.Add(group);

            // Predefined data is expected among all gathered data, alongside what the pages give.
            var dispatcher = new ScenarioDispatcher(scenario) { PredefinedData = new PropertyDataDictionary { { "start", PropertyData.Create("x") } } };
            var pages = new Dictionary<IWizardPageDef, Page>();
            var titles = new Dictionary<IWizardPage, string>();
            var ui = new ScriptedWizardUI { PageName = page => titles[page] };
            PageCreator create = def =>
            {
                var page = new Page { Value = "a" };
                pages[def] = page;
                titles[page] = def.Title;
                return page;
            };
            ui.Script = u =>
            {
                u.ClickNext();                      // "a": the hidden page is skipped
                u.ClickBack();
                // The value changes only after going back, so the next Next evaluates the
                // condition against "b".
                pages[first].Value = "b";
                u.ClickNext();                      // "b": now it shows
                Assert.Equal(NavigationPaneDisplayMode.Next, u.Mode);
                pages[hidden].Value = "h";
                u.ClickNext();                      // into the nested group
                // Finish rather than Next, because the nested page is the last one left.
                Assert.Equal(NavigationPaneDisplayMode.Finish, u.Mode);
                pages[group[0] as IWizardPageDef].Value = "z";
                u.ClickFinish();
            };

            var wizard = new ScenarioWizard(null, dispatcher, ui, create);
            Assert.Equal(DataCollectionResult.Successful, wizard.CollectData());

            // Trace: Next from first with "a" skips onlyForB and shows last; Back shows first;
            // Next with "b" shows onlyForB and then last, giving five shown pages.
            Assert.Equal(new[] { "first", "last", "first", "onlyForB", "last" }, ui.Shown);
            var data = dispatcher.GetAllGatheredData();
            Assert.Equal("x", Value(data, "start"));
            Assert.Equal("b", Value(data, "first"));
            Assert.Equal("h", Value(data, "onlyForB"));
            Assert.Equal("z", Value(data, "last"));
            Assert.Equal("b", Value(pages[hidden].SeenOnInit, "first"));
            // Three, one for each page on the finished path (first, onlyForB, last), not five as
            // counting one per visit would give.
            Assert.Equal(3, dispatcher.PageActions.Count);
        }

        /// <summary>
        /// A page that the user came back to and that then moves on by itself moves one page on.
        /// </summary>
        [Fact]
        public void ARevisitedPageThatMovesOnByItselfMovesOnePage()
        {
            var scenario = new Scenario();
            foreach (var title in new[] { "a", "b", "c", "d" })
            {
                scenario.Wizard.Pages.Add(new PageDef { Title = title });
            }
            var dispatcher = new ScenarioDispatcher(scenario) { PredefinedData = new PropertyDataDictionary() };
            var pages = new Dictionary<string, Page>();
            var titles = new Dictionary<IWizardPage, string>();
            var ui = new ScriptedWizardUI { PageName = page => titles[page] };
            ui.Script = u =>
            {
                u.ClickNext();
                u.ClickBack();
                u.ClickNext();
                pages["b"].GatheringReady();
                u.ClickCancel();
            };
            PageCreator create = def => { var p = new Page { Value = "v" }; titles[p] = def.Title; pages[def.Title] = p; return p; };

            new ScenarioWizard(null, dispatcher, ui, create).CollectData();

            // Trace: Next shows b, Back shows a, Next shows b again, and b moving on by itself
            // shows c; d here would mean it had skipped a page.
            Assert.Equal(new[] { "a", "b", "a", "b", "c" }, ui.Shown);
        }

        [Fact]
        public void CancelReportsCancelledAndBackIsRefusedOnTheFirstPage()
        {
            var scenario = new Scenario();
            scenario.Wizard.Pages.Add(new PageDef { Title = "only" });
            var dispatcher = new ScenarioDispatcher(scenario) { PredefinedData = new PropertyDataDictionary() };
            var titles = new Dictionary<IWizardPage, string>();
            var ui = new ScriptedWizardUI { PageName = page => titles[page] };
            ui.Script = u =>
            {
                Assert.False(dispatcher.CanMoveBack());
                // With no earlier page, Back changes nothing, and the only page, which is also the
                // last, keeps Finish shown.
                u.ClickBack();
                Assert.Equal(NavigationPaneDisplayMode.Finish, u.Mode);
                u.ClickCancel();
            };
            PageCreator create = def => { var p = new Page(); titles[p] = def.Title; return p; };

            Assert.Equal(DataCollectionResult.Cancelled, new ScenarioWizard(null, dispatcher, ui, create).CollectData());
        }
    }
}
