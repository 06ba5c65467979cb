using System.IO;

namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// The folder of one project management scenario and the file that describes it.
    /// </summary>
    public class ProjectManagementScenarioPath
    {
        /// <summary>
        /// The name of the scenario description file in every scenario folder.
        /// </summary>
        internal const string ScenarioDescriptionFileName = "Scenario.xml";

        public ProjectManagementScenarioPath(string projectManagementFolder, string scenarioFolderName)
        {
            this.Folder = Path.Combine(projectManagementFolder, scenarioFolderName);
            this.ScenarioDescriptionFile = Path.Combine(this.Folder, ScenarioDescriptionFileName);
        }

        public string Folder { get; private set; }

        public string ScenarioDescriptionFile { get; private set; }
    }
}
