using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Tracking;
using Telerik.VSX.WizardFramework.Pages;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardEngine.ScenarioManagement
{
    /// <summary>
    /// Runs a scenario: its wizard collects the data page by page, then the scenario's custom
    /// actions and the actions of the pages passed run with that data.
    /// </summary>
    public class ScenarioDefinitionExecutor
    {
        private const string ActionsSucceeded = "Successful";
        private const string ActionsFailed = "Failed";
        private const string ActionsNotExecuted = "NotExecuted";

        private readonly IScenarioDef scenario;
        private readonly WizardContext wizardContext;
        private readonly IWizardUI wizardForm;
        private readonly IPropertyDataDictionary preWizardData;
        private readonly IWizardUsedTracker wizardTracker;
        private readonly ISystemSettingsTracker systemSettingsTracker;

        private DataCollectionResult dataCollectionResult = DataCollectionResult.Failed;
        private IPropertyDataDictionary collectedData = new PropertyDataDictionary();
        private IList<IActionDef> collectedActions = new List<IActionDef>();

        public ScenarioDefinitionExecutor(IScenarioDef scenario, WizardContext wizardContext, IWizardUI wizardForm, IPropertyDataDictionary preWizardData)
            : this(scenario, wizardContext, wizardForm, preWizardData, new WizardUsedTracker(), new SystemSettingsTrackerMock())
        {
        }

        public ScenarioDefinitionExecutor(IScenarioDef scenario, WizardContext wizardContext, IWizardUI wizardForm, IPropertyDataDictionary preWizardData,
            IWizardUsedTracker wizardTracker, ISystemSettingsTracker systemSettingsTracker)
        {
            this.scenario = scenario;
            this.wizardContext = wizardContext;
            this.wizardForm = wizardForm;
            this.preWizardData = preWizardData ?? new PropertyDataDictionary();
            this.wizardTracker = wizardTracker;
            this.systemSettingsTracker = systemSettingsTracker;
        }

        public WizardContext WizardContext
        {
            get { return this.wizardContext; }
        }

        protected IScenarioDef Scenario
        {
            get { return this.scenario; }
        }

        /// <summary>
        /// Collects the data and, when the wizard finished, runs the actions.
        /// </summary>
        public void ExecuteScenario()
        {
            if (this.CollectData() == DataCollectionResult.Succeeded)
            {
                this.ExecuteActions();
            }
        }

        /// <summary>
        /// Shows the scenario's wizard. When it finishes, the data of all pages passed and their
        /// actions are kept for <see cref="ExecuteActions()"/>.
        /// </summary>
        public DataCollectionResult CollectData()
        {
            var dispatcher = new ScenarioDispatcher(this.scenario);
            dispatcher.PredefinedData = this.preWizardData;

            var wizard = new ScenarioWizard(this.wizardContext, dispatcher, this.wizardForm, this.CreatePage);
            this.dataCollectionResult = wizard.CollectData();

            if (this.dataCollectionResult == DataCollectionResult.Succeeded)
            {
                this.collectedData = dispatcher.GetAllGatheredData();

                var actions = new List<IActionDef>();
                var scenarioDefinition = this.scenario as ScenarioDefinition;
                if (scenarioDefinition != null)
                {
                    actions.AddRange(scenarioDefinition.CustomActions);
                }
                actions.AddRange(dispatcher.PageActions);
                this.collectedActions = actions;
            }
            else
            {
                this.Track(ActionsNotExecuted);
            }

            return this.dataCollectionResult;
        }

        /// <summary>
        /// Runs the collected actions in order; false when one failed and stopped the run.
        /// </summary>
        public bool ExecuteActions()
        {
            var actionManager = new ActionManager(this.collectedActions, this.collectedData, this.wizardContext);
            bool succeeded = actionManager.ExecActions();
            this.Track(succeeded ? ActionsSucceeded : ActionsFailed);
            return succeeded;
        }

        /// <summary>
        /// A value the wizard collected; null when there is none under that key.
        /// </summary>
        public PropertyData GetPropertyData(string key)
        {
            PropertyData value;
            return this.collectedData.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Creates the page shown for a page definition of the scenario.
        /// </summary>
        protected virtual IWizardPage CreatePage(IWizardPageDef definition)
        {
            return CreateScenarioPage(definition);
        }

        /// <summary>
        /// A page written in code shows its own UI; a page of the scenario file is built from its
        /// fields.
        /// </summary>
        internal static IWizardPage CreateScenarioPage(IWizardPageDef definition)
        {
            var predefinedPage = definition as IPredefinedPageDef;
            if (predefinedPage != null)
            {
                predefinedPage.CreateUI();
                return predefinedPage.UI;
            }

            return new DynamicPageController();
        }

        /// <summary>
        /// Usage tracking never makes the scenario fail.
        /// </summary>
        private void Track(string actionsExecutionResult)
        {
            try
            {
                this.wizardTracker.TrackWizardUsed(this.wizardContext.ProductInfo.ProductCode, this.scenario.Name, this.dataCollectionResult.ToString(), actionsExecutionResult);
                this.systemSettingsTracker.TrackDisplays();
            }
            catch
            {
            }
        }
    }
}
