/*
 * Finds a scenario definition by walking a relative folder path down from a root scenario folder,
 * then matching the scenario by name. The path is split on both slash kinds. Each segment selects
 * the first subfolder with exactly that name. A missing folder or scenario yields null rather than
 * an exception.
 */
namespace Telerik.VSX.Helpers
{
    using System;
    using Telerik.WizardFramework.ScenarioDriven;

    public class ScenarioFolderNavigator
    {
        private readonly IScenarioFolder folder;

        public ScenarioFolderNavigator(IScenarioFolder folder)
        {
            // The root is required; every lookup starts from it.
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            this.folder = folder;
        }

        public IScenarioDef GetScenario(string scenarioRelativePath, string scenarioName)
        {
            IScenarioFolder scenarioFolder = this.GetSubFolder(scenarioRelativePath, this.folder);
            if (scenarioFolder == null)
            {
                return null;
            }

            foreach (IScenarioDef scenario in scenarioFolder.Scenarios)
            {
                // Names are compared ordinally and case-sensitively, and the first match wins.
                if (scenario.Name == scenarioName)
                {
                    return scenario;
                }
            }

            return null;
        }

        private IScenarioFolder GetSubFolder(string scenarioRelativePath, IScenarioFolder folder)
        {
            // Example: "Web/Forms" or "Web\Forms" gives ["Web", "Forms"]. A leading or trailing
            // slash adds an empty segment, which must then match a folder with an empty name.
            string[] scenarioFolders = this.GetScenarioFolders(scenarioRelativePath, new char[] { '/', '\\' });

            IScenarioFolder result = folder;
            foreach (string scenarioFolderName in scenarioFolders)
            {
                // Each step descends from the folder found in the previous step.
                result = this.GetImmediateSubFolder(scenarioFolderName, result);
                if (result == null)
                {
                    return null;
                }
            }

            return result;
        }

        private IScenarioFolder GetImmediateSubFolder(string scenarioFolderName, IScenarioFolder folder)
        {
            IScenarioFolder scenarioFolder = null;
            foreach (IScenarioFolder subFolder in folder.SubFolders)
            {
                if (subFolder.Name != scenarioFolderName)
                {
                    continue;
                }

                scenarioFolder = subFolder;
                break;
            }

            return scenarioFolder;
        }

        private string[] GetScenarioFolders(string scenarioRelativePath, char[] separators)
        {
            string[] scenarioFolders = scenarioRelativePath.Split(separators);
            return scenarioFolders;
        }
    }
}
