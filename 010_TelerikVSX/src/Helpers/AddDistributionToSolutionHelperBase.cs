/*
 * Abstract base for helpers that update pre-wizard property data about adding a distribution to a
 * solution. It keeps the wizard context passed at construction. Subclasses can combine its checks:
 * an empty solution directory, a directory longer than a limit, and the Visual Studio option for
 * saving new projects.
 */
using EnvDTE;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    public abstract class AddDistributionToSolutionHelperBase
    {
        public AddDistributionToSolutionHelperBase(WizardContextUIComponentsBase context)
        {
            WizardContext = context;
        }

        #region Public

        public abstract void UpdatePrewizardData(IPropertyDataDictionary preWizardData, string solutionDirectory, int maxAllowedSolutionDirectoryLength, string supressDistributionKind = "SuppressSolutionDistributionReason");

        public abstract void UpdatePrewizardData(IPropertyDataDictionary preWizardData);

        #endregion

        #region Protected

        protected WizardContextUIComponentsBase WizardContext { get; private set; }

        protected bool IsSolutionDirectortyEmpty(string solutionDirectory)
        {
            return string.IsNullOrEmpty(solutionDirectory);
        }

        protected bool IsSolutionDirectoryLongerThanMaxLength(string solutionDirectory, int maxAllowedSolutionDirectoryLength)
        {
            // A null directory throws here, so check IsSolutionDirectortyEmpty first. The
            // comparison is strict, so a length equal to the limit passes.
            return solutionDirectory.Length > maxAllowedSolutionDirectoryLength;
        }

        protected bool CheckIsSaveNewProjectsOptionSelected()
        {
            try
            {
                // Reads SaveNewProjects from the Environment/ProjectsAndSolution options page. Any
                // failure, such as a missing property or a non-bool value, is reported as false.
                var environmentOptions = WizardContext.DTE.Properties["Environment", "ProjectsAndSolution"];
                var saveNewProjectsProperty = environmentOptions.Item("SaveNewProjects");
                return (bool)saveNewProjectsProperty.Value;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
