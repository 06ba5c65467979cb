using System;

namespace Telerik.VSX.WebServices.DownloadsService.DataModels
{
    /// <summary>
    /// A file of a release. DownloadUrl is empty until the client asks the service for the file's
    /// download location.
    /// </summary>
    public class DownloadFile
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Hash { get; set; }

        public string DownloadUrl { get; set; }
    }
}
