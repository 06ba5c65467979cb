using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Tracking;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.VSX.WizardFramework.Pages;
using Telerik.WizardFramework.UI;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework;



namespace Telerik.VSX.ProjectManagement
{
	/// <summary>
	/// Runs a Project Configurator.
	/// </summary>
	public class ProjectConfigurator: ScenarioDefinitionExecutor
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ProjectConfigurator"/> class.
		/// </summary>
		/// <param name="options">the options of the configurator</param>
		public ProjectConfigurator(ProjectConfigurationType options)
			: base(options.Scenario, options.WizardContext, options.WizardForm, options.PreWizardData)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ProjectConfigurator"/> class.
		/// </summary>
		/// <param name="options">the options of the configurator</param>
		/// <param name="wizardTracker">The Wizard Tracker.</param>
		/// <param name="systemSettingsTracker">The System Settings Tracker.</param>
		public ProjectConfigurator(ProjectConfigurationType options, IWizardUsedTracker wizardTracker, ISystemSettingsTracker systemSettingsTracker)
			: this(options.Scenario, options.WizardContext, options.WizardForm, options.PreWizardData, wizardTracker, systemSettingsTracker)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ProjectConfigurator"/> class.
		/// </summary>
		public ProjectConfigurator(IScenarioDef scenario, WizardEngine.WizardContext wizardContext, IWizardUI wizardForm, IPropertyDataDictionary preWizardData,
			IWizardUsedTracker wizardTracker, ISystemSettingsTracker systemSettingsTracker)
			: base(scenario, wizardContext, wizardForm, preWizardData, wizardTracker, systemSettingsTracker)
		{
		}

		/// <summary>
		/// Executes the actions in the project configurator.
		/// </summary>
		public bool ExecuteActions(IProjectWrap project)
		{
			// The context is re-bound to the project wrap before running, because the actions work
			// against the project as it is at this point and not as it was when data was
			// collected.
			this.WizardContext.Reinitialize(project);

			return this.ExecuteActions();
		}

		/// <summary>
		/// Creates the appropriate wizard page (from an instance of <see cref="IWizardPageDef"/>).
		/// </summary>
		/// <param name="definition">The page definition used to create the page.</param>
		protected override IWizardPage CreatePage(IWizardPageDef definition)
		{
			// Every page definition gets the same dynamic controller; the definition is not used
			// to choose a page type.
			return new DynamicPageController();
		}
	}
}
