namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Represents the currently selected scenario.
    /// </summary>
    public class SelectedScenario
    {
        /// <summary>
        /// A plain mutable holder; neither value is checked for null.
        /// </summary>
        private string scenarioPath;
        private string scenarioName;

        /// <summary>
        /// Create a new instance of the SelectedScenario class.
        /// </summary>
        /// <param name="scenarioPath">The scenario path of the new instance.</param>
        /// <param name="scenarioName">The scenario name of the new instance.</param>
        public SelectedScenario(string scenarioPath, string scenarioName)
        {
            this.scenarioPath = scenarioPath;
            this.scenarioName = scenarioName;
        }

        /// <summary>
        /// Gets or sets the scenario path of this instance.
        /// </summary>
        public string ScenarioPath
        {
            get { return scenarioPath; }
            set { scenarioPath = value; }
        }

        /// <summary>
        /// Gets or sets the name of the current scenario.
        /// </summary>
        public string ScenarioName
        {
            get { return scenarioName; }
            set { scenarioName = value; }
        }
    }
}
