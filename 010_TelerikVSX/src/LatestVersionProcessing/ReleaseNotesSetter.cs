/*
 * Fills a release's ReleaseNotesUrl from a fixed table keyed by product code. When the code has no
 * entry, the URL is left unchanged and a missing-release-notes metric, built by the payload
 * factory, is sent through the tracking transport service. Failures while reporting are ignored,
 * so only the lookup itself can throw.
 */
using System.Collections.Generic;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.LatestVersionProcessing
{
    public class ReleaseNotesSetter
    {
        private readonly ITrackingTransportService trackingTransportService;
        private readonly IPayloadFactory payloadFactory;

        /// <summary>
        /// Defaults to the shared tracking transport instance and a new payload factory.
        /// </summary>
        public ReleaseNotesSetter()
            : this(TrackingTransportService.Instance, new PayloadFactory())
        {
        }

        private readonly Dictionary<string, string> productCodesToReleaseNotesUrlMapping = new Dictionary<string, string>
        {
            {"RCWF", "http://www.vendor.example/support/whats-new/winforms/release-history"},
            {"RCAJAX", "http://www.vendor.example/support/whats-new/aspnet-ajax/release-history"},
            {"RCWPF", "http://www.vendor.example/support/whats-new/wpf/release-history"},
            {"UIXAM", "http://www.vendor.example/support/whats-new/xamarin-ui/release-history"},
            {"UIASPCORE", "http://www.vendor.example/support/whats-new/aspnet-core-ui/release-history"},
            {"KENDOUIMVC", "http://www.vendor.example/support/whats-new/aspnet-mvc/release-history"},
            {"KENDOUICOMPLETE", "http://www.vendor.example/support/whats-new/kendo-ui/release-history"}
        };

        public ReleaseNotesSetter(ITrackingTransportService trackingTransportService, IPayloadFactory payloadFactory)
        {
            this.trackingTransportService = trackingTransportService;
            this.payloadFactory = payloadFactory;
        }

        public void TrySetReleaseNotesUrl(Release release)
        {
            // ContainsKey throws ArgumentNullException for a null ProductCode, and that exception
            // reaches the caller.
            if (this.productCodesToReleaseNotesUrlMapping.ContainsKey(release.ProductCode))
            {
                release.ReleaseNotesUrl = this.productCodesToReleaseNotesUrlMapping[release.ProductCode];
            }
            else
            {
                // A release without version data is reported as "n/a" instead of failing on
                // Version.Title.
                var version = release.Version == null
                    ? "n/a"
                    : release.Version.Title;

                this.ReportMissingReleaseNotesUrl(release.ProductCode, version);
            }
        }

        /// <summary>
        /// Only exceptions raised while building the payload or starting the send are caught here.
        /// </summary>
        private void ReportMissingReleaseNotesUrl(string productCode, string version)
        {
            try
            {
                var payload = this.payloadFactory.GetMissingReleaseNotesUrlPayload(productCode, version);
                this.trackingTransportService.SendMetricsAsync(payload);
            }
            catch
            {
                //Tracking errors will be ignored
            }
        }
    }
}
