using System;
using System.Net;
using Newtonsoft.Json.Linq;
using Telerik.Common.Serialization;
using Telerik.REST.Client;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.Privacy;

namespace Telerik.VSX.WebServices.DownloadsService
{
    /// <summary>
    /// Calls the downloads service's REST endpoints below the base address, and posts logged events
    /// to the events address.
    /// </summary>
    public class DownloadsService : IDownloadsService
    {
        private const string LatestReleasePathFormat = "products/{0}/releases/latest?includeInternalBuilds={1}&includeBeta={2}";
        private const string LicensedReleasesPathFormat = "products/{0}/releases";
        private const string FileLocationPathFormat = "files/location?name={0}&hash={1}";
        private const string LicensesPath = "licenses";
        private const string LocationKey = "location";

        private readonly RestClient restClient;
        private readonly Uri baseUrl;
        private readonly string eventsTrackingUrl;
        private readonly ISerializationService serializationService;

        public DownloadsService(RestClient restClient, Uri baseUrl, string eventsTrackingUrl)
            : this(restClient, baseUrl, eventsTrackingUrl, new SerializationService())
        {
        }

        public DownloadsService(RestClient restClient, Uri baseUrl, string eventsTrackingUrl, ISerializationService serializationService)
        {
            this.restClient = restClient;
            this.baseUrl = baseUrl;
            this.eventsTrackingUrl = eventsTrackingUrl;
            this.serializationService = serializationService;
        }

        public IPrivacyAgreementConsentProvider PrivacyAgreementConsentProvider { get; set; }

        public Release GetLatestPublicRelease(string productCode, bool includeInternalBuild, bool includeBeta)
        {
            var path = string.Format(LatestReleasePathFormat, Uri.EscapeDataString(productCode), includeInternalBuild.ToString().ToLowerInvariant(), includeBeta.ToString().ToLowerInvariant());
            return this.serializationService.Deserialize<Release>(this.Execute(path, "GET", null, true));
        }

        public Release[] GetLicensedReleases(string productCode)
        {
            var path = string.Format(LicensedReleasesPathFormat, Uri.EscapeDataString(productCode));
            return this.serializationService.Deserialize<Release[]>(this.Execute(path, "GET", null, false)) ?? new Release[0];
        }

        public string GetFileDownloadLocation(string fileName, string fileHash)
        {
            var path = string.Format(FileLocationPathFormat, Uri.EscapeDataString(fileName), Uri.EscapeDataString(fileHash ?? string.Empty));
            return JObject.Parse(this.Execute(path, "GET", null, false)).Value<string>(LocationKey);
        }

        public void CreateLicense(Guid releaseId, Guid fileId, Guid sessionId, string source)
        {
            var body = this.serializationService.Serialize(new { releaseId, fileId, sessionId, source });
            this.Execute(LicensesPath, "POST", body, false);
        }

        public void SetUser(string username, string password)
        {
            this.restClient.Authenticate(username, password);
        }

        public void LogEvent(ILogEventData data, Guid sessionId, string source)
        {
            // Without the user's consent nothing is sent.
            if (this.PrivacyAgreementConsentProvider != null && !this.PrivacyAgreementConsentProvider.ConsentProvided)
            {
                return;
            }

            var body = this.serializationService.Serialize(new { sessionId, source, eventType = data.GetType().Name, data });
            WebHeaderCollection headers;
            this.restClient.ExecuteRequest(this.eventsTrackingUrl, "POST", out headers, body, false, false, false);
        }

        private string Execute(string relativePath, string method, string body, bool anonymous)
        {
            WebHeaderCollection headers;
            var url = new Uri(this.baseUrl, relativePath).AbsoluteUri;
            return this.restClient.ExecuteRequest(url, method, out headers, body, anonymous, false, false);
        }
    }
}
