/*
 * Reports API analyzer usage: TrackUsage has the payload factory build a string dictionary from
 * the product code, startup type and arguments, then hands it to the tracking transport. The
 * parameterless constructor uses the shared transport instance and a new PayloadFactory.
 */
using System.Collections.Generic;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.Tracking
{
    public class ApiAnalyzerTracker : IApiAnalyzerTracker
    {
        private readonly IPayloadFactory payloadFactory;

        private readonly ITrackingTransportService trackingTransportService;

        public ApiAnalyzerTracker()
            : this(TrackingTransportService.Instance, new PayloadFactory())
        {
        }

        internal ApiAnalyzerTracker(ITrackingTransportService trackingTransportService, IPayloadFactory payloadFactory)
        {
            this.trackingTransportService = trackingTransportService;
            this.payloadFactory = payloadFactory;
        }

        public void TrackUsage(string productCode, string startUpType, string arguments)
        {
            IDictionary<string, string> payload = this.payloadFactory.GetApiAnalyzerPayload(productCode, startUpType, arguments);
            // Whatever SendMetricsAsync returns is ignored, so nothing here waits for or checks
            // the send.
            trackingTransportService.SendMetricsAsync(payload);
        }
    }
}
