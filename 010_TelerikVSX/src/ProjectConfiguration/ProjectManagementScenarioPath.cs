using System.IO;
using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// The folder of one project management scenario and the file that describes it.
    /// </summary>
    public class ProjectManagementScenarioPath
    {
        public ProjectManagementScenarioPath(string projectManagementFolder, string scenarioFolderName)
        {
            this.Folder = Path.Combine(projectManagementFolder, scenarioFolderName);
            this.ScenarioDescriptionFile = Path.Combine(this.Folder, ScenarioDefinition.DescriptionFileName);
        }

        public string Folder { get; private set; }

        public string ScenarioDescriptionFile { get; private set; }
    }
}
