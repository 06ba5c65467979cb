using System.Collections.Generic;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Pages
{
    /// <summary>
    /// Dispatches a wizard whose first page chooses a scenario from a folder: the chosen
    /// scenario's pages and predefined data follow that page, and change with the choice.
    /// </summary>
    public class ScenarioSelectionDispatcher : Dispatcher
    {
        private const string ScenarioSelectorPageTitle = "Select Scenario";

        private readonly IScenarioFolder scenarioFolder;
        private readonly List<IWizardItemDef> scenarioPages = new List<IWizardItemDef>();

        public ScenarioSelectionDispatcher(IScenarioFolder scenarioFolder)
            : base(new List<IWizardItemDef> { new ScenarioSelectorPageDef() })
        {
            this.scenarioFolder = scenarioFolder;
        }

        public IScenarioFolder ScenarioFolder
        {
            get { return this.scenarioFolder; }
        }

        /// <summary>
        /// The page that lists the scenarios; always the first one.
        /// </summary>
        public IWizardPageDef ScenarioSelectorPage
        {
            get { return (IWizardPageDef)this.Pages[0]; }
        }

        /// <summary>
        /// The scenario chosen so far; null until one is chosen.
        /// </summary>
        public IScenarioDef Scenario { get; private set; }

        /// <summary>
        /// Where the chosen scenario is in the folder; set beforehand, it is the one the list starts on.
        /// </summary>
        public SelectedScenario SelectedScenario { get; set; }

        /// <summary>
        /// The given predefined data, with the chosen scenario's predefined data over it.
        /// </summary>
        public override IPropertyDataDictionary PredefinedData
        {
            get
            {
                IPropertyDataDictionary merged = new PropertyDataDictionary();
                MergePropertyData(merged, base.PredefinedData);
                if (this.Scenario != null)
                {
                    foreach (var entry in this.Scenario.PredefinedData)
                    {
                        merged[entry.Key] = entry.PropertyData;
                    }
                }

                return merged;
            }
            set
            {
                base.PredefinedData = value;
            }
        }

        /// <summary>
        /// Puts the scenario's pages after the selector page in place of the previous choice's;
        /// null only removes them.
        /// </summary>
        public void ChooseScenario(IScenarioDef scenario)
        {
            foreach (IWizardItemDef page in this.scenarioPages)
            {
                this.Pages.Remove(page);
            }

            this.scenarioPages.Clear();
            this.Scenario = scenario;

            if (scenario == null)
            {
                this.SelectedScenario = null;
                return;
            }

            this.SelectedScenario = new SelectedScenario(scenario.ScenarioPath, scenario.Name);
            foreach (IWizardItemDef page in scenario.Wizard.Pages)
            {
                this.scenarioPages.Add(page);
                this.Pages.Add(page);
            }
        }

        protected override IWizardItemContainer CreatePageContainer()
        {
            return new WizardItemContainer();
        }

        /// <summary>
        /// The definition of the scenario list page: always valid to pass through once a scenario
        /// is chosen, with no actions of its own.
        /// </summary>
        private class ScenarioSelectorPageDef : IWizardPageDef
        {
            public ScenarioSelectorPageDef()
            {
                this.IsDataValid = true;
            }

            public string Title
            {
                get { return ScenarioSelectorPageTitle; }
            }

            public string Description
            {
                get { return string.Empty; }
            }

            public IWizardItemContainer Container { get; set; }

            public ICondition VisibilityCondition
            {
                get { return null; }
            }

            public IList<IActionDef> Actions
            {
                get { return null; }
            }

            public bool IsDataValid { get; set; }

            public string ErrorString { get; set; }

            public void Init(IPropertyDataDictionary gatheredData)
            {
            }
        }
    }
}
