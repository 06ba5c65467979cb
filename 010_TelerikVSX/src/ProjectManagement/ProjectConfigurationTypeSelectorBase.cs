using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.ProjectManagement
{
    /// <summary>
    /// Base of the classes that put together a project management wizard: reads the scenario of
    /// a project management folder.
    /// </summary>
    public abstract class ProjectConfigurationTypeSelectorBase
    {
        /// <summary>
        /// Reads the scenario described in the folder; paths in the description are relative to
        /// that folder.
        /// </summary>
        protected virtual IScenarioDef GetScenario(ProjectManagementScenarioPath scenarioPath)
        {
            ScenarioDefinition scenario = ScenarioDefinition.Deserialize(scenarioPath.ScenarioDescriptionFile);
            scenario.SetBaseFolder(scenarioPath.Folder);
            return scenario;
        }
    }
}
