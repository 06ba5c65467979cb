using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Tracking
{
    /// <summary>
    /// Reports that a wizard was used, with the outcome of its data collection and of its actions.
    /// </summary>
    public interface IWizardUsedTracker
    {
        void TrackWizardUsed(string productCode, string wizardType, string dataCollectionResult, string actionsExecutionResult);

        void TrackWizardUsed(string productCode, string wizardType, string wizardPage, string dataCollectionResult, string actionsExecutionResult);

        void TrackDistributionUsage(string productCode, string wizardType, PropertyData selectedDistributionVersionData, PropertyData selectedDistributionTypeData, PropertyData shouldAddDistributionToSolutionData);
    }
}
