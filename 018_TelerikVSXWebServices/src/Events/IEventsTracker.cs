using Telerik.VSX.WebServices.DownloadsService.DataModels;

namespace Telerik.VSX.WebServices.Events
{
    /// <summary>
    /// Logs the start and the end of a release file's download with the downloads service.
    /// </summary>
    public interface IEventsTracker
    {
        void TrackDownloadStart(DownloadFile file, Release release);

        /// <summary>
        /// The status tells how the download ended, e.g. "Success", "Failure" or "Canceled".
        /// </summary>
        void TrackDownloadEnd(DownloadFile file, Release release, string status);
    }
}
