/*
 * Reports errors that were caught and handled as metrics to the shared TrackingTransportService.
 * The exception overload stores the exception's type name and full text, then hands them to the
 * dictionary overload. That overload builds the payload with a new PayloadFactory on each call.
 */
namespace Telerik.VSX.ErrorReporting.Tracking
{
    using System;
    using System.Collections.Generic;
    using WebServices.TrackingService;

    public class HandledErrorTracker : IHandledErrorTracker
    {
        public void TrackHandledError(Exception e, string productCode, string errorCategory)
        {
            // Requires a non-null exception, since both entries read from it.
            IDictionary<string, string> additionalMetrics = new Dictionary<string, string>
            {
                {"ExceptionName", e.GetType().ToString()},
                {"Exception", e.ToString()}
            };

            this.TrackHandledError(productCode, errorCategory, additionalMetrics);
        }

        public void TrackHandledError(string productCode, string errorCategory, IDictionary<string, string> additionalMetrics)
        {
            PayloadFactory payloadFactory = new PayloadFactory();
            IDictionary<string, string> payload = payloadFactory.GetHandledErrorPayload(productCode, errorCategory, additionalMetrics);

            TrackingTransportService.Instance.SendMetricsAsync(payload);
        }

    }
}
