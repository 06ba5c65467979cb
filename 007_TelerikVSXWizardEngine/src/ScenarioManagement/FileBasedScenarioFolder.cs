using System.Collections.Generic;
using System.IO;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.ScenarioManagement
{
    /// <summary>
    /// A folder of scenarios on disk. A subfolder that holds a scenario description file
    /// (<see cref="ScenarioDefinition.DescriptionFileName"/>) is a scenario; any other subfolder
    /// is a folder of its own. Folders and scenarios are listed by name.
    /// </summary>
    public class FileBasedScenarioFolder : IScenarioFolder
    {
        private readonly string folderPath;
        private readonly string scenarioPath;
        private IList<IScenarioFolder> subFolders;
        private IList<IScenarioDef> scenarios;

        public FileBasedScenarioFolder(string folderPath)
            : this(folderPath, string.Empty)
        {
        }

        /// <param name="scenarioPath">The names of the folders from the root down to this one,
        /// joined with a backslash; empty for the root.</param>
        private FileBasedScenarioFolder(string folderPath, string scenarioPath)
        {
            this.folderPath = folderPath;
            this.scenarioPath = scenarioPath;
        }

        public string Name
        {
            get { return Path.GetFileName(this.folderPath.TrimEnd('\\', '/')); }
        }

        public IList<IScenarioFolder> SubFolders
        {
            get
            {
                this.EnsureRead();
                return this.subFolders;
            }
        }

        public IList<IScenarioDef> Scenarios
        {
            get
            {
                this.EnsureRead();
                return this.scenarios;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        private void EnsureRead()
        {
            if (this.subFolders != null)
            {
                return;
            }

            var folders = new List<IScenarioFolder>();
            var definitions = new List<IScenarioDef>();
            var directories = Directory.GetDirectories(this.folderPath);
            System.Array.Sort(directories, System.StringComparer.OrdinalIgnoreCase);

            foreach (string directory in directories)
            {
                string descriptionFile = Path.Combine(directory, ScenarioDefinition.DescriptionFileName);
                if (File.Exists(descriptionFile))
                {
                    ScenarioDefinition scenario = ScenarioDefinition.Deserialize(descriptionFile);
                    scenario.ScenarioPath = this.scenarioPath;
                    definitions.Add(scenario);
                }
                else
                {
                    string name = Path.GetFileName(directory);
                    string subPath = string.IsNullOrEmpty(this.scenarioPath) ? name : this.scenarioPath + "\\" + name;
                    folders.Add(new FileBasedScenarioFolder(directory, subPath));
                }
            }

            this.scenarios = definitions;
            this.subFolders = folders;
        }
    }
}
