/*
 * Builds usage-tracking payloads for wizard runs and distribution choices and sends them through a
 * tracking transport. Each public Track method asks the payload factory for a string dictionary
 * and passes it to SendMetrics. SendMetrics sends synchronously only for wizard types listed in
 * SynchronousTrackedWizards and asynchronously for all others. Distribution properties that are
 * null are reported as "N/A" rather than omitted.
 */
using System.Collections.Generic;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.WizardEngine.Tracking
{
    public class WizardUsedTracker : IWizardUsedTracker
    {
        private const string NotAvailable = "N/A";
        private readonly ITrackingTransportService trackingTransportService;
        
        /// <summary>
        /// Uses the transport's shared Instance together with a fresh PayloadFactory.
        /// </summary>
        public WizardUsedTracker()
            : this(TrackingTransportService.Instance, new PayloadFactory())
        {
        }

        /// <summary>
        /// Lets callers supply both the transport and the payload factory.
        /// </summary>
        public WizardUsedTracker(ITrackingTransportService trackingTransportService, IPayloadFactory payloadFactory)
        {
            this.trackingTransportService = trackingTransportService;
            this.PayloadFactory = payloadFactory;
        }

        protected IPayloadFactory PayloadFactory { get; private set; }

        public void TrackWizardUsed(string productCode, string wizardType, string dataCollectionResult, string actionsExecutionResult)
        {
            var wizardUsedPayload = this.PayloadFactory.GetWizardUsedPayload(productCode, wizardType, dataCollectionResult, actionsExecutionResult);
            this.SendMetrics(wizardType, wizardUsedPayload);
        }

        /// <summary>
        /// Same flow as the overload above, but the payload also records which wizard page was
        /// involved.
        /// </summary>
        public void TrackWizardUsed(string productCode, string wizardType, string wizardPage, string dataCollectionResult, string actionsExecutionResult)
        {
            var wizardUsedPayload = this.PayloadFactory.GetWizardUsedPayload(productCode, wizardType, wizardPage, dataCollectionResult, actionsExecutionResult);
            this.SendMetrics(wizardType, wizardUsedPayload);
        }

        public void TrackDistributionUsage(string productCode, string wizardType, Telerik.WizardFramework.PropertyData selectedDistributionVersionData, Telerik.WizardFramework.PropertyData selectedDistributionTypeData, Telerik.WizardFramework.PropertyData shouldAddDistributionToSolutionData)
        {
            // Each argument is converted on its own, so a null version still leaves type and the
            // add-to-solution flag tracked, for example "N/A", "Trial", "True".
            var distributionVersion = this.GetTrackedPropertyValue(selectedDistributionVersionData);
            var distributionType = this.GetTrackedPropertyValue(selectedDistributionTypeData);
            var shouldAddDistributionToSolution = this.GetTrackedPropertyValue(shouldAddDistributionToSolutionData);

            var distributionUsagePayoad = this.PayloadFactory.GetDistributionUsagePayload(productCode, wizardType, distributionVersion,
                distributionType, shouldAddDistributionToSolution);
            this.SendMetrics(wizardType, distributionUsagePayoad);
        }

        protected void SendMetrics(string wizardType, IDictionary<string, string> payload)
        {
            // Matching is exact and case-sensitive: "Toolbox Configurator" goes through the
            // blocking SendMetrics, while "toolbox configurator" or a null wizardType falls
            // through to SendMetricsAsync.
            if (SynchronousTrackedWizards.Contains(wizardType))
            {
                this.trackingTransportService.SendMetrics(payload);
            }
            else
            {
                this.trackingTransportService.SendMetricsAsync(payload);
            }
        }

        protected string GetTrackedPropertyValue(Telerik.WizardFramework.PropertyData trackedProperty)
        {
            // A present property yields its Value's string form, for example a boolean Value gives
            // "True".
            return trackedProperty != null ? trackedProperty.Value.ToString() : NotAvailable;
        }

        /// <summary>
        /// Internal and static, so the list is shared by every tracker instance in the assembly.
        /// </summary>
        internal static readonly IList<string> SynchronousTrackedWizards = new List<string>
            {
                "Toolbox Configurator"
            };
    }
}
