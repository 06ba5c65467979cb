using System;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.Privacy;

namespace Telerik.VSX.WebServices.DownloadsService
{
    /// <summary>
    /// Client of the vendor's downloads service. Failures are thrown as they come (WebException for
    /// a service that refuses or cannot be reached).
    /// </summary>
    public interface IDownloadsService
    {
        /// <summary>
        /// When set, events are logged only while it reports consent.
        /// </summary>
        IPrivacyAgreementConsentProvider PrivacyAgreementConsentProvider { get; set; }

        Release GetLatestPublicRelease(string productCode, bool includeInternalBuild, bool includeBeta);

        /// <summary>
        /// The releases the signed-in user holds a licence for.
        /// </summary>
        Release[] GetLicensedReleases(string productCode);

        string GetFileDownloadLocation(string fileName, string fileHash);

        void CreateLicense(Guid releaseId, Guid fileId, Guid sessionId, string source);

        /// <summary>
        /// Signs the user in; the calls that follow are made on the user's behalf.
        /// </summary>
        void SetUser(string username, string password);

        void LogEvent(ILogEventData data, Guid sessionId, string source);
    }
}
