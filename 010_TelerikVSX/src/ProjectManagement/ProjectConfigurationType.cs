using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.WizardEngine;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.ProjectManagement
{
	/// <summary>
	/// Groups options used by the <see cref="ProjectConfigurator"/> class.
	/// </summary>
    public class ProjectConfigurationType
	{
        /// <summary>
        /// Gets or sets the scenario.
        /// </summary>
        /// <value>The scenario.</value>
        public IScenarioDef Scenario { get; set; }

        /// <summary>
        /// Gets or sets the wizard form.
        /// </summary>
        /// <value>The wizard form.</value>
        public IWizardUI WizardForm { get; set; }

        /// <summary>
        /// Gets or sets the pre-wizard data.
        /// </summary>
        /// <value>The pre-wizard data.</value>
        public IPropertyDataDictionary PreWizardData { get; set; }

        /// <summary>
        /// Gets or sets the wizard context.
        /// </summary>
        /// <value>The wizard context.</value>
        public WizardContext WizardContext { get; set; }
	}
}
