/*
 * Decides whether the wizard should add a distribution to the solution and stores the decision in
 * the pre-wizard data under "ShouldAddDistributionToSolution". Each UpdatePrewizardData overload
 * computes its own precondition and passes it to AddShouldAddDistributionToSolutionKey. That
 * method ANDs the precondition with the user setting, so the key is true only when both hold.
 */
using Telerik.VSX.UserSettings;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    public class AddDistributionToSolutionHelper : AddDistributionToSolutionHelperBase
    {
        public AddDistributionToSolutionHelper(WizardContextUIComponentsBase context)
            : base(context)
        {
        }

        public override void UpdatePrewizardData(IPropertyDataDictionary preWizardData, string solutionDirectory, int maxAllowedSolutionDirectoryLength, string supressDistributionKind = "SuppressSolutionDistributionReason")
        {
            // Both base-class directory checks must pass. If either fails, the key is written as
            // false whatever the user setting says.
            bool predicate = !this.IsSolutionDirectortyEmpty(solutionDirectory) &&
                         !this.IsSolutionDirectoryLongerThanMaxLength(solutionDirectory, maxAllowedSolutionDirectoryLength);

            this.AddShouldAddDistributionToSolutionKey(preWizardData, predicate);
        }

        public override void UpdatePrewizardData(IPropertyDataDictionary preWizardData)
        {
            // In this overload, the only precondition is whether the save-new-projects option is
            // selected.
            bool isSaveNewProjectsOptionSelected = this.CheckIsSaveNewProjectsOptionSelected();

            this.AddShouldAddDistributionToSolutionKey(preWizardData, isSaveNewProjectsOptionSelected);
        }

        private void AddShouldAddDistributionToSolutionKey(IPropertyDataDictionary preWizardData, bool predicate)
        {
            var shouldAddDistributionToSolution = predicate
                && this.WizardContext.Configuration.UserSettings.ShouldAddDistributionToSolution;

            // The key is written in every case, false included, so later readers of the pre-wizard
            // data find a value.
            preWizardData["ShouldAddDistributionToSolution"] = PropertyData.Create(shouldAddDistributionToSolution);
        }
    }
}
