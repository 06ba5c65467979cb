/*
 * Sends one error to the tracking service as two payloads built by an IPayloadFactory. The first
 * is a metrics payload without the stack trace; the second is a details payload that also carries
 * it. The parameterless constructor uses the shared TrackingTransportService instance and a new
 * PayloadFactory.
 */
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.ErrorReporting.Tracking
{
    using System.Collections.Generic;

    public class ErrorReportTracker : IErrorReportTracker
    {
        private readonly IPayloadFactory payloadFactory;
        private readonly ITrackingTransportService trackingTransportService;

        public ErrorReportTracker() : this(TrackingTransportService.Instance, new PayloadFactory())
        {
        }

        public ErrorReportTracker(ITrackingTransportService trackingTransportService, IPayloadFactory payloadFactory)
        {
            this.trackingTransportService = trackingTransportService;
            this.payloadFactory = payloadFactory;
        }

        public void Track(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName, string exceptionStackTrace)
        {
            IDictionary<string, string> payload = this.payloadFactory.GetErrorMetricsPayload(productCode, clrVersion, message, osInfo, exceptionType, methodName);
            // The metrics send is issued before the details send. Neither call's return value is
            // awaited or checked here.
            this.trackingTransportService.SendMetricsAsync(payload);

            IDictionary<string, string> detailedError = this.payloadFactory.GetErrorDetailsPayload(productCode, clrVersion, message, osInfo, exceptionType, methodName, exceptionStackTrace);
            this.trackingTransportService.SendErrorAsync(detailedError);
        }
    }
}
