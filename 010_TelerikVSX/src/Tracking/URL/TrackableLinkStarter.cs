using System.Collections.Generic;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.Tracking.URL
{
    /// <summary>
    /// Reports the opened address under an event name and product code, then opens it. The report
    /// is sent without waiting, so a failed send never keeps the link from opening.
    /// </summary>
    public class TrackableLinkStarter : ILinkStarter
    {
        private readonly string eventName;
        private readonly string productCode;
        private readonly ILinkStarter linkStarter;
        private readonly ITrackingTransportService trackingTransportService;

        public TrackableLinkStarter(string eventName, string productCode)
            : this(eventName, productCode, new LinkStarter(), TrackingTransportService.Instance)
        {
        }

        public TrackableLinkStarter(string eventName, string productCode, ILinkStarter linkStarter, ITrackingTransportService trackingTransportService)
        {
            this.eventName = eventName;
            this.productCode = productCode;
            this.linkStarter = linkStarter;
            this.trackingTransportService = trackingTransportService;
        }

        public void Start(string url)
        {
            var payload = new Dictionary<string, string>
            {
                { "EventName", this.eventName },
                { "ProductCode", this.productCode },
                { "Url", url },
            };
            this.trackingTransportService.SendMetricsAsync(payload);

            this.linkStarter.Start(url);
        }
    }
}
