/*
 * Reports whether the options dialog was submitted or canceled by turning the flag into a result
 * label, building a payload from it and handing that payload to the tracking service.
 */
namespace Telerik.VSX.UserSettings.Tracking
{
    using Telerik.VSX.WebServices.TrackingService;

    public class OptionsDialogTracker
    {
        private readonly ITrackingTransportService trackingService;
        private readonly IPayloadFactory payloadFactory;

        /// <summary>
        /// The parameterless constructor uses the shared transport instance and a new payload
        /// factory, while the other constructor accepts replacements for both.
        /// </summary>
        public OptionsDialogTracker() : this(TrackingTransportService.Instance, new PayloadFactory())
        {
        }

        public OptionsDialogTracker(ITrackingTransportService trackingService, IPayloadFactory payloadFactory)
        {
            this.trackingService = trackingService;
            this.payloadFactory = payloadFactory;
        }

        public void Track(bool submitted)
        {
            var result = submitted ? "Submitted" : "Canceled";

            var payload = this.payloadFactory.GetOptionsDialogUsagePayload(result);
            this.trackingService.SendMetricsAsync(payload);
        }
    }
}
