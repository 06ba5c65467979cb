using System;

namespace Telerik.VSX.WebServices.DownloadsService.DataModels
{
    /// <summary>
    /// The start or the end of a file's download.
    /// </summary>
    public class DownloadEventData : ILogEventData
    {
        public string EventName { get; set; }

        public string ProductCode { get; set; }

        public string Version { get; set; }

        public Guid ReleaseId { get; set; }

        public Guid DownloadOptionId { get; set; }

        public Guid FileId { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// How the download ended; null for its start.
        /// </summary>
        public string Status { get; set; }
    }
}
