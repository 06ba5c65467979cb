/*
 * Sends one ItemTemplateUsed metrics event per call through the tracking transport service. The
 * event is a flat string dictionary with the product code, version, language and template name.
 */
using System.Collections.Generic;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// Reports that an item template of a product was added to a project. The send is not
    /// awaited.
    /// </summary>
    public class ItemTemplateUsedTracker
    {
        private readonly ITrackingTransportService trackingTransportService;

        public ItemTemplateUsedTracker()
            : this(TrackingTransportService.Instance)
        {
        }

        public ItemTemplateUsedTracker(ITrackingTransportService trackingTransportService)
        {
            this.trackingTransportService = trackingTransportService;
        }

        public void TrackTemplate(string productCode, string productVersion, string language, string templateName)
        {
            // Keys are fixed; null arguments go in as null values.
            var payload = new Dictionary<string, string>
            {
                { "EventName", "ItemTemplateUsed" },
                { "ProductCode", productCode },
                { "ProductVersion", productVersion },
                { "Language", language },
                { "TemplateName", templateName },
            };
            // The returned task is not awaited, so this method returns before the send finishes.
            this.trackingTransportService.SendMetricsAsync(payload);
        }
    }
}
