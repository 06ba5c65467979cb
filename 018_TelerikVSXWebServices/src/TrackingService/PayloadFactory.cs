using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telerik.VSX.WebServices.TrackingService
{
    /// <summary>
    /// Each payload holds "EventName", "Timestamp" (UTC, round-trip format) and the values it was
    /// built from, under their own names.
    /// </summary>
    public class PayloadFactory : IPayloadFactory
    {
        private const string EventNameKey = "EventName";
        private const string TimestampKey = "Timestamp";

        public IDictionary<string, string> GetApiAnalyzerPayload(string productCode, string startUpType, string arguments)
        {
            return Create("ApiAnalyzerUsed", "ProductCode", productCode, "StartUpType", startUpType, "Arguments", arguments);
        }

        public IDictionary<string, string> GetDownloadFailedPayload(string downloadOptionId, string fileName, string fileId, string downloadUrl, IDictionary<string, string> additionalMetrics)
        {
            var payload = Create("DownloadFailed", "DownloadOptionId", downloadOptionId, "FileName", fileName, "FileId", fileId, "DownloadUrl", downloadUrl);
            return AddMetrics(payload, additionalMetrics);
        }

        public IDictionary<string, string> GetDownloadFinishedPayload(string status, string downloadOptionId, string fileName, string fileId, string downloadUrl, string downloadTime)
        {
            return Create("DownloadFinished", "Status", status, "DownloadOptionId", downloadOptionId, "FileName", fileName, "FileId", fileId, "DownloadUrl", downloadUrl, "DownloadTime", downloadTime);
        }

        public IDictionary<string, string> GetMissingReleaseNotesUrlPayload(string productCode, string version)
        {
            return Create("MissingReleaseNotesUrl", "ProductCode", productCode, "Version", version);
        }

        public IDictionary<string, string> GetPrivacyAgreementConsentCollectedPayload(bool consentProvided)
        {
            return Create("PrivacyAgreementConsentCollected", "ConsentProvided", consentProvided.ToString());
        }

        public IDictionary<string, string> GetErrorMetricsPayload(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName)
        {
            return Create("Error", "ProductCode", productCode, "ClrVersion", clrVersion, "Message", message, "OsInfo", osInfo, "ExceptionType", exceptionType, "MethodName", methodName);
        }

        public IDictionary<string, string> GetErrorDetailsPayload(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName, string exceptionStackTrace)
        {
            var payload = this.GetErrorMetricsPayload(productCode, clrVersion, message, osInfo, exceptionType, methodName);
            payload[EventNameKey] = "ErrorDetails";
            payload["StackTrace"] = exceptionStackTrace;
            return payload;
        }

        public IDictionary<string, string> GetOptionsDialogUsagePayload(string result)
        {
            return Create("OptionsDialogUsed", "Result", result);
        }

        public IDictionary<string, string> GetWizardUsedPayload(string productCode, string wizardType, string dataCollectionResult, string actionsExecutionResult)
        {
            return Create("WizardUsed", "ProductCode", productCode, "WizardType", wizardType, "DataCollectionResult", dataCollectionResult, "ActionsExecutionResult", actionsExecutionResult);
        }

        public IDictionary<string, string> GetWizardUsedPayload(string productCode, string wizardType, string wizardPage, string dataCollectionResult, string actionsExecutionResult)
        {
            var payload = this.GetWizardUsedPayload(productCode, wizardType, dataCollectionResult, actionsExecutionResult);
            payload["WizardPage"] = wizardPage;
            return payload;
        }

        public IDictionary<string, string> GetDistributionUsagePayload(string productCode, string wizardType, string distributionVersion, string distributionType, string shouldAddDistributionToSolution)
        {
            return Create("DistributionUsed", "ProductCode", productCode, "WizardType", wizardType, "DistributionVersion", distributionVersion, "DistributionType", distributionType, "ShouldAddDistributionToSolution", shouldAddDistributionToSolution);
        }

        /// <summary>
        /// The additional metrics are added to the payload under their own names.
        /// </summary>
        public IDictionary<string, string> GetHandledErrorPayload(string productCode, string errorCategory, IDictionary<string, string> additionalMetrics)
        {
            var payload = Create("HandledError", "ProductCode", productCode, "ErrorCategory", errorCategory);
            return AddMetrics(payload, additionalMetrics);
        }

        private static IDictionary<string, string> Create(string eventName, params string[] namesAndValues)
        {
            var payload = new Dictionary<string, string>
            {
                { EventNameKey, eventName },
                { TimestampKey, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture) }
            };

            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                payload[namesAndValues[i]] = namesAndValues[i + 1];
            }

            return payload;
        }

        private static IDictionary<string, string> AddMetrics(IDictionary<string, string> payload, IDictionary<string, string> additionalMetrics)
        {
            if (additionalMetrics != null)
            {
                foreach (var metric in additionalMetrics)
                {
                    payload[metric.Key] = metric.Value;
                }
            }

            return payload;
        }
    }
}
