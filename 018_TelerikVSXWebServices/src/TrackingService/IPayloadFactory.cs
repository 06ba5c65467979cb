using System.Collections.Generic;

namespace Telerik.VSX.WebServices.TrackingService
{
    /// <summary>
    /// Builds the payloads that ITrackingTransportService sends: each names its event and carries
    /// the given values.
    /// </summary>
    public interface IPayloadFactory
    {
        IDictionary<string, string> GetApiAnalyzerPayload(string productCode, string startUpType, string arguments);

        IDictionary<string, string> GetDownloadFailedPayload(string downloadOptionId, string fileName, string fileId, string downloadUrl, IDictionary<string, string> additionalMetrics);

        IDictionary<string, string> GetDownloadFinishedPayload(string status, string downloadOptionId, string fileName, string fileId, string downloadUrl, string downloadTime);

        IDictionary<string, string> GetMissingReleaseNotesUrlPayload(string productCode, string version);

        IDictionary<string, string> GetPrivacyAgreementConsentCollectedPayload(bool consentProvided);

        IDictionary<string, string> GetErrorMetricsPayload(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName);

        IDictionary<string, string> GetErrorDetailsPayload(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName, string exceptionStackTrace);

        IDictionary<string, string> GetOptionsDialogUsagePayload(string result);

        IDictionary<string, string> GetWizardUsedPayload(string productCode, string wizardType, string dataCollectionResult, string actionsExecutionResult);

        IDictionary<string, string> GetWizardUsedPayload(string productCode, string wizardType, string wizardPage, string dataCollectionResult, string actionsExecutionResult);

        IDictionary<string, string> GetDistributionUsagePayload(string productCode, string wizardType, string distributionVersion, string distributionType, string shouldAddDistributionToSolution);
    }
}
