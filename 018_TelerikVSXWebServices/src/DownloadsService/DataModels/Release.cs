using System;

namespace Telerik.VSX.WebServices.DownloadsService.DataModels
{
    /// <summary>
    /// One release of a product as the downloads service describes it: its version, the download
    /// option it belongs to and the files it offers.
    /// </summary>
    public class Release
    {
        public Guid Id { get; set; }

        public string ProductCode { get; set; }

        /// <summary>
        /// Kept for analytics; the eligible release takes it over from the public release.
        /// </summary>
        public Guid ProductId { get; set; }

        public ReleaseVersion Version { get; set; }

        public Guid DownloadOptionId { get; set; }

        /// <summary>
        /// Among releases of one version, the lowest type is preferred.
        /// </summary>
        public int DownloadType { get; set; }

        public DownloadFile[] Files { get; set; }

        /// <summary>
        /// Filled in on the client, not by the service.
        /// </summary>
        public string LicenseAgreementUrl { get; set; }

        /// <summary>
        /// Filled in on the client, not by the service.
        /// </summary>
        public string ReleaseNotesUrl { get; set; }
    }
}
