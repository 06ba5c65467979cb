/*
 * Base for scenario-driven wizards. Launch builds a ScenarioDefinitionExecutor and runs its
 * scenario. Building the executor first collects predefined data, then creates the wizard UI from
 * the stored title, header, icon and background, and then loads the scenario. The scenario is
 * loaded once per instance: the context is cast to WizardContextUIComponentsBase, its
 * configuration yields a folder through the subclass's GetScenarioPath, and that folder's
 * description file is deserialized.
 */
using System;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardFramework
{
    internal abstract class WizardStyleBase
    {
        IServiceProvider serviceProvider;
        WizardContext context;
        IScenarioDef scenario;
        string wizardIcon;
        string wizardBackground;
        string wizardTitle;
        string wizardHeader;

        protected abstract ProjectManagementScenarioPath GetScenarioPath(ConfigurationBase configuration);

        /// <summary>
        /// Arguments are stored as given and used only later, when the executor is created.
        /// </summary>
        public WizardStyleBase(IServiceProvider serviceProvider, WizardContext context, string wizardTitle, string wizardHeader, string wizardIcon, string wizardBackground)
        {
            this.serviceProvider = serviceProvider;
            this.context = context;
            this.wizardTitle = wizardTitle;
            this.wizardHeader = wizardHeader;

            this.wizardIcon = wizardIcon;
            this.wizardBackground = wizardBackground;
        }

        protected WizardContext Context
        {
            get
            {
                return context;
            }
        }

        /// <summary>
        /// Reading HelpLink also triggers scenario loading if that has not happened yet.
        /// </summary>
        protected string HelpLink
        {
            get
            {
                return this.Scenario.HelpLink;
            }
        }

        protected IScenarioDef Scenario
        {
            get
            {
                if (this.scenario == null)
                {
                    this.scenario = this.GetScenario();
                }
                return this.scenario;
            }
        }

        public void Launch()
        {
            // Create and initialize the ScenarioDefinitionExecutor
            ScenarioDefinitionExecutor scenarioExecutor = this.CreateScenarioDefinitionExecutor();

            // Execute the wizard scenario
            scenarioExecutor.ExecuteScenario();
        }

        protected abstract IWizardUI CreateWizardForm(string title, string header, string icon, string background);

        protected virtual PropertyDataDictionary PopulatePredefinedData()
        {
            return new PropertyDataDictionary();
        }

        /// <summary>
        /// Each call builds fresh predefined data, a fresh UI and a fresh executor, but reuses the
        /// cached scenario.
        /// </summary>
        protected virtual ScenarioDefinitionExecutor CreateScenarioDefinitionExecutor()
        {
            PropertyDataDictionary predefinedData = this.PopulatePredefinedData();

            IWizardUI wizardUI = CreateWizardForm(this.wizardTitle, this.wizardHeader, this.wizardIcon, this.wizardBackground);

            ScenarioDefinitionExecutor scenarioExecutor = new ScenarioDefinitionExecutor(this.Scenario, this.context, wizardUI, predefinedData);

            return scenarioExecutor;
        }

        IScenarioDef GetScenario()
        {
            // Throws InvalidCastException when the context is not a WizardContextUIComponentsBase,
            // which the constructor does not check.
            ProjectManagementScenarioPath scenarioPath = this.GetScenarioPath(((WizardContextUIComponentsBase)this.context).Configuration);

            ScenarioDefinition scenarioData = ScenarioDefinition.Deserialize(scenarioPath.ScenarioDescriptionFile);
            // The definition receives scenarioPath.Folder as its base folder before it is cached
            // and handed to the executor.
            scenarioData.SetBaseFolder(scenarioPath.Folder);

            return scenarioData;
        }
    }
}
