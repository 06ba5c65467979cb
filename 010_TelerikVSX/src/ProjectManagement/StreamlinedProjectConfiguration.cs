using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.ProjectManagement
{
	/// <summary>
	/// Base class for streamlined project configuration actions.
	/// </summary>
	public abstract class  StreamlinedProjectConfiguration
	{
		private const string ErrorTitleString = "Telerik VSExtensions";
		
		/// <summary>
		/// Runs the upgrade wizard.
		/// </summary>
		public abstract void StartUpgradeWizard();
        
		/// <summary>
		/// Launches the project configuration wizard.
		/// </summary>
		public void LaunchWizard(ProjectConfigurationType options, PrepareWizardDelegate prepareWizardDelegate, CheckPrerequisitesDelegate checkPrerequisites)
		{
			// The prerequisite check runs first, so a failed check stops the wizard before the
			// options are prepared.
			var canConfigure = checkPrerequisites();
            if(!canConfigure)
            {
                return;
            }
			
			// Preparation has to run before launch because it fills the options that the
			// configurator is built from.
			prepareWizardDelegate(options);

			this.LaunchWizard(options);
		}

		/// <summary>
		/// Launches the project configuration wizard.
		/// </summary>
		public void LaunchWizard(ProjectConfigurationType options, PrepareWizardDelegate prepareWizardDelegate)
		{
			prepareWizardDelegate(options);

			this.LaunchWizard(options);
		}
        
		/// <summary>
		/// Launches the project configuration wizard.
		/// </summary>
		public void LaunchWizard(ProjectConfigurationType options)
		{
			var configurator = this.CreateProjectConfigurator(options);
			// Actions run only when the user finished the wizard successfully; a cancel or a
			// failure leaves the project unchanged.
			DataCollectionResult configResult = configurator.CollectData();
			if (configResult == DataCollectionResult.Succeeded)
			{
				configurator.ExecuteActions();
			}
		}

		/// <summary>
		/// Creates the configurator.
		/// </summary>
		protected virtual ProjectConfigurator CreateProjectConfigurator(ProjectConfigurationType options)
		{
			return new ProjectConfigurator(options);
		}

		/// <summary>
		/// Checks whether the configuration wizard can be launched for the given options.
		/// </summary>
		protected bool CheckConfigurationWizardPrerequisites(ProjectConfigurationType options)
		{
			// The main assembly must be given as a file path; a value in any other form, such as a
			// GAC reference, blocks the wizard.
			var mainAssemblyPath = (string)options.PreWizardData["MainAssemblyLoadInformation"].Value;
			if(AssemblyWrap.IsPath(mainAssemblyPath) == false)
			{
				MessageBox.Show("Your project uses GAC referenced assemblies. \nPlease upgrade your project.", ErrorTitleString);
				return false;
			}

			// Configuration is also refused when the product distribution that matches the project
			// is not installed.
			bool isConfigureWizardSupported = this.CheckConfigurationWizardSupported(options.WizardContext);
			if(!isConfigureWizardSupported)
			{
				MessageBox.Show(@"Configure wizard cannot be launched on the selected project if the selected project's distribution version is not installed on the machine.", ErrorTitleString);
				return false;
			}

			return true;
		}
        
		/// <summary>
		/// Checks whether configuration of the selected project is supported, taken into account product distribution version
		/// </summary>
		protected abstract bool CheckConfigurationWizardSupported(IAdvancedWizardContext context);
        
        /// <summary>
        /// Represents delegate pointing to the method for preparing wizard data.
        /// </summary>
        public delegate void PrepareWizardDelegate(ProjectConfigurationType options);

        /// <summary>
        /// Represents delegate pointing to the method for checking wizard prerequisites.
        /// </summary>
        public delegate bool CheckPrerequisitesDelegate();
	}
}
