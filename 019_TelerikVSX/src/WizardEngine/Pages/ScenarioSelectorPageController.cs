/*
 * Wizard page controller that lets the user pick a scenario from the dispatcher's scenario folder
 * and reports that choice to the wizard. The UI object comes from CreateUI as a new instance of
 * the generic UI type. Its selection event updates the local SelectedScenario, the shared
 * dispatcher and the page's valid state. GetData then exposes the chosen scenario's base folder as
 * "TemplateFolder".
 */
using System;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardEngine.Pages
{
    internal class ScenarioSelectorPageController<TIScenarioSelectorPageUI> : WizardPageController<IScenarioSelectorPageUI>, IWizardPage
        where TIScenarioSelectorPageUI : IScenarioSelectorPageUI, new()
    {
        public ScenarioSelectorPageController(ScenarioSelectionDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;

            // Handlers are attached only after the list is filled, so any selection event raised
            // while populating reaches neither the dispatcher nor the valid state.
            UI.PopulateScenarios(dispatcher.ScenarioFolder);

            UI.ProceedRequested += UI_ProceedRequested;
            UI.SelectedScenarioChanged += UI_SelectedScenarioChanged;
        }

        private ScenarioSelectionDispatcher dispatcher;

        private IScenarioDef SelectedScenario { get; set; }

        public override void PostAddToControls()
        {
            // Restores a scenario the dispatcher already holds, for example when the user comes
            // back to this page.
            if (dispatcher.SelectedScenario != null)
            {
                UI.SelectScenario(dispatcher.SelectedScenario);
            }
        }

        public override StopProcessingResult StopProcessing(bool force)
        {
            // The page never blocks the wizard from stopping.
            return StopProcessingResult.OK;
        }

        public override IPropertyDataDictionary GetData()
        {
            // With nothing selected the page adds no keys, so later pages find no "TemplateFolder"
            // entry.
            if (SelectedScenario == null)
            {
                return new PropertyDataDictionary();
            }
            else
            {
                return new PropertyDataDictionary{
                    {
                        "TemplateFolder",
                        PropertyData.Create(SelectedScenario.BaseFolderPath)
                    }
                };
            }
        }

        protected override IScenarioSelectorPageUI CreateUI()
        {
            return new TIScenarioSelectorPageUI();
        }

        private void UI_SelectedScenarioChanged(object sender, EventArgs e)
        {
            SelectedScenario = UI.SelectedScenario;

            // The dispatcher is told first, and validity is set from the same value, so a cleared
            // selection (null) also marks the page invalid.
            dispatcher.ChooseScenario(SelectedScenario);

            this.SetValidState(SelectedScenario != null);
        }

        private void UI_ProceedRequested(object sender, EventArgs e)
        {
            // Proceeding is allowed whatever the current selection, because the valid state is not
            // checked here.
            this.OnInformationGatheringReady(EventArgs.Empty);
        }
    }
}
