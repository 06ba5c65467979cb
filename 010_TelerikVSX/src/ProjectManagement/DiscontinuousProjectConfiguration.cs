using System;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.WizardFramework;

namespace Telerik.VSX.ProjectManagement
{
	/// <summary>
	/// Base class used to provide support for "autoconfigure" actions for VisualStudio projects. 
	/// The wizard implements two steps: 
	/// 1. A pre-wizard action is executed once the user requests a new project item. 
	/// 2. Once the user finishes project configuring, perform the target actions (i.e. prepage the source code and settings that will support future usage of the Telerik components). 
	/// </summary>
	public abstract class DiscontinuousProjectConfiguration
	{
		private ProjectConfigurator projectConfigurator;
		
		/// <summary>
		/// Gets the project wrap object. The methods invoked for this object during <see cref="TryFinishProjectGeneration"/> must be short 
		/// and quick, because all activities are run in the Visual Studio UI thread.
		/// </summary>
		/// <param name="project"></param>
		/// <returns></returns>
		protected abstract IProjectWrap GetProjectWrap(EnvDTE.Project project);

		/// <summary>
		/// Returns a new <see cref="ProjectConfigurator"/>.
		/// </summary>
		/// <returns></returns>
		protected abstract ProjectConfigurator GetProjectConfigurator();

		/// <summary>
		/// Executes the pre-wizard actions. It invokes the Configuration wizard, which collects information from the user for further usage.
		/// </summary>
		/// <returns>This method is successfull if it returns 'true'</returns>
		public bool TryCollectData()
		{
			// A fresh configurator is created on every call and kept, because GetPropertyData and
			// TryFinishProjectGeneration read the one built here.
			this.projectConfigurator = this.GetProjectConfigurator();

			// Starting from Failed means any exception thrown by CollectData ends in a false
			// result.
			DataCollectionResult result = DataCollectionResult.Failed;
			try
			{
				result = this.projectConfigurator.CollectData();
			}
			catch(Exception ex)
			{
                try
                {
                    // Reporting is best effort: a failure while building or sending the report is
                    // swallowed so that the original error is not replaced by a new one.
                    string productCode = this.projectConfigurator.WizardContext.ProductInfo.ProductCode;
                    string productName = this.projectConfigurator.WizardContext.ProductInfo.ProductName;

                    ErrorReport report = new ErrorReport(ex, productCode, productName, "An error has occured while trying to create a new project.", "");
                    ErrorReporter reporter = new ErrorReporter();
                    reporter.Report(report, true);
                }
                catch
                {
                }
			}

			return result == DataCollectionResult.Succeeded;
		}

        /// <summary>
        /// Provides information about a property from the Configuration wizard.
        /// </summary>
        /// <param name="key">The identification name of the property.</param>
        /// <returns>The name of the requested property</returns>
        public PropertyData GetPropertyData(string key)
        {
            // This only works after TryCollectData has run, because the configurator field is set
            // there.
            return this.projectConfigurator.GetPropertyData(key);
        }

		/// <summary>
		/// Performs the UI thread actions (i.e. execution of actions from the Configuration wizard).
		/// This method must be fast and quick because all code is executed in the UI thread.
		/// </summary>
		/// <param name="project"></param>
		/// <returns></returns>
		public bool TryFinishProjectGeneration(EnvDTE.Project project)
		{
			// This depends on the configurator from TryCollectData; calling it without a prior
			// successful collection leaves nothing to execute.
			IProjectWrap projectWrap = this.GetProjectWrap(project);
			// Reference dependencies are reset before the actions run, so that state from any
			// earlier run does not carry over.
			projectWrap.ResetReferenceDependencies();

			return this.projectConfigurator.ExecuteActions(projectWrap);
		}
	}
}
