/*
 * Runs a two-stage wizard in which a scenario is chosen from a folder and then its pages are
 * filled in. CollectData builds a fresh ScenarioSelectionDispatcher over the folder and seeds it
 * with the default data and the starting scenario. It then hands the dispatcher to a
 * ScenarioSelectorWizard, with CreatePage as the page factory. CreatePage reads the dispatcher
 * field set by CollectData, so it only works during that call. On success, the gathered data, the
 * chosen scenario and the page actions are returned together; otherwise the result is null.
 */
using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Pages;
using Telerik.VSX.WizardEngine.UI;
using Telerik.VSX.WizardFramework.Pages;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardEngine.ScenarioManagement
{
    /// <summary>
    /// Collects the data of a scenario chosen from a folder of scenarios: the first page lists the
    /// scenarios, the chosen scenario's pages follow.
    /// </summary>
    public class ScenarioWizardDataCollector : IScenarioWizardDataCollectorBase
    {
        private readonly WizardContext wizardContext;
        private readonly IScenarioFolder scenarioFolder;
        private readonly IWizardUI wizardForm;
        /// <summary>
        /// Replaced on every CollectData call and read by CreatePage while the wizard runs.
        /// </summary>
        private ScenarioSelectionDispatcher dispatcher;

        public ScenarioWizardDataCollector(WizardContext wizardContext, IScenarioFolder scenarioFolder, IWizardUI wizardForm)
        {
            this.wizardContext = wizardContext;
            this.scenarioFolder = scenarioFolder;
            this.wizardForm = wizardForm;
        }

        /// <summary>
        /// The folder on disk is listed only when the wizard first asks for its scenarios or
        /// subfolders.
        /// </summary>
        public static ScenarioWizardDataCollector Create(WizardContext wizardContext, string scenariosFolderPath, IWizardUI wizardForm)
        {
            return new ScenarioWizardDataCollector(wizardContext, new FileBasedScenarioFolder(scenariosFolderPath), wizardForm);
        }

        /// <summary>
        /// The selected template, when given, is the scenario the list starts on.
        /// </summary>
        public IScenarioManagerCollectedData CollectData(IPropertyDataDictionary defaultData, SelectedScenario selectedTemplate)
        {
            this.dispatcher = new ScenarioSelectionDispatcher(this.scenarioFolder);
            // A null default becomes an empty dictionary, so the dispatcher always has base data
            // to merge the scenario's predefined data into.
            this.dispatcher.PredefinedData = defaultData ?? new PropertyDataDictionary();
            this.dispatcher.SelectedScenario = selectedTemplate;

            var wizard = new ScenarioSelectorWizard(this.wizardContext, this.dispatcher, this.wizardForm, this.CreatePage);
            if (wizard.CollectData() != DataCollectionResult.Succeeded)
            {
                return null;
            }

            // The chosen scenario is cast to ScenarioDefinition, which is the type
            // FileBasedScenarioFolder creates for each scenario it reads.
            return new CollectedData(this.dispatcher.GetAllGatheredData(), (ScenarioDefinition)this.dispatcher.Scenario, this.dispatcher.PageActions);
        }

        protected virtual IWizardPage CreatePage(IWizardPageDef definition)
        {
            // A reference comparison with the dispatcher's first page, which is the scenario list.
            if (definition == this.dispatcher.ScenarioSelectorPage)
            {
                return new ScenarioSelectorPageController<ScenarioSelectorPreviewPageUI>(this.dispatcher);
            }

            // Pages written in code show their own UI; pages from the scenario file are built from
            // their fields.
            return ScenarioDefinitionExecutor.CreateScenarioPage(definition);
        }

        /// <summary>
        /// Holds the dispatcher's results as given, without copying them.
        /// </summary>
        private class CollectedData : IScenarioManagerCollectedData
        {
            public CollectedData(IPropertyDataDictionary properties, ScenarioDefinition selectedTemplate, IList<IActionDef> pageActions)
            {
                this.Properties = properties;
                this.SelectedTemplate = selectedTemplate;
                this.PageActions = pageActions;
            }

            public IPropertyDataDictionary Properties { get; private set; }

            public ScenarioDefinition SelectedTemplate { get; private set; }

            public IList<IActionDef> PageActions { get; private set; }

            public bool ContainsKey(string key)
            {
                return this.Properties.ContainsKey(key);
            }
        }
    }
}
