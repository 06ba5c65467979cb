using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.ScenarioManagement
{
    /// <summary>
    /// Runs a wizard in which the user first chooses a scenario and then goes through its pages.
    /// </summary>
    public interface IScenarioWizardDataCollectorBase
    {
        /// <summary>
        /// Returns null when the wizard did not finish.
        /// </summary>
        IScenarioManagerCollectedData CollectData(IPropertyDataDictionary defaultData, SelectedScenario selectedTemplate);
    }
}
