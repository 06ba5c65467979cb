using System.Collections.Generic;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.WizardEngine.ScenarioManagement
{
    /// <summary>
    /// What a scenario wizard collected: the data, the scenario chosen and the actions of the
    /// pages passed.
    /// </summary>
    public interface IScenarioManagerCollectedData
    {
        IPropertyDataDictionary Properties { get; }

        ScenarioDefinition SelectedTemplate { get; }

        IList<IActionDef> PageActions { get; }

        bool ContainsKey(string key);
    }
}
