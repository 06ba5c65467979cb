using System;
using Telerik.VSX.WebServices.DownloadsService.DataModels;

namespace Telerik.VSX.WebServices.Events
{
    /// <summary>
    /// Logs download events through ProductsService.LogEvent, which sends them in the background
    /// and ignores failures; all events of one instance carry the same session id.
    /// </summary>
    public class EventsTracker : IEventsTracker
    {
        private const string DownloadStartedEventName = "DownloadStarted";
        private const string DownloadFinishedEventName = "DownloadFinished";

        private readonly ProductsService productsService;
        private readonly Guid sessionId;

        public EventsTracker(Guid sessionId)
            : this(ProductsService.Instance, sessionId)
        {
        }

        public EventsTracker(ProductsService productsService, Guid sessionId)
        {
            this.productsService = productsService;
            this.sessionId = sessionId;
        }

        public void TrackDownloadStart(DownloadFile file, Release release)
        {
            this.productsService.LogEvent(CreateEventData(DownloadStartedEventName, file, release, null), this.sessionId);
        }

        public void TrackDownloadEnd(DownloadFile file, Release release, string status)
        {
            this.productsService.LogEvent(CreateEventData(DownloadFinishedEventName, file, release, status), this.sessionId);
        }

        private static DownloadEventData CreateEventData(string eventName, DownloadFile file, Release release, string status)
        {
            return new DownloadEventData
            {
                EventName = eventName,
                ProductCode = release.ProductCode,
                Version = release.Version == null ? null : release.Version.SemanticVersion,
                ReleaseId = release.Id,
                DownloadOptionId = release.DownloadOptionId,
                FileId = file.Id,
                FileName = file.Name,
                Status = status
            };
        }
    }
}
