/*
 * Wraps remote calls for downloads, licensing, release versions and the user's profile behind one
 * shared, lazily created instance. The constructor installs a certificate check for the whole
 * process, reads endpoint settings from a configuration resource and builds one RestClient. The
 * downloads client and the profile lookup both use that RestClient. Most public methods route
 * their call through ExecuteWebServiceCall, so callers see any failure as
 * ProductsServiceException. Event logging instead runs on the thread pool and discards its errors.
 * The downloads and version clients are created on first use, so configuration errors appear in
 * the constructor, while client creation errors appear on the first call.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Telerik.REST.Client;
using Telerik.VSX.WebServices.DownloadsService;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.Events;
using Telerik.WebSite.DataContracts;
using Telerik.WebSite.DataContracts.Subscription;
using Newtonsoft.Json.Linq;
using System.Net;
using Telerik.VSX.LatesVersionProcessing.ProductVersionService;

namespace Telerik.VSX.WebServices
{
    public class ProductsService : IUserInfoService
    {
        #region Constants

        /// <summary>
        /// Tag passed with license creation and event logging to identify the calling client.
        /// </summary>
        private const string Source = "VSExtensions";
        private const string DownloadsServiceConfigResourceId = "Telerik.VSX.WebServices.DownloadsService.config";
        /// <summary>
        /// Name of the JSON property read from the profile response in GetUserCountry.
        /// </summary>
        private const string CountryIdKey = "countryId";

        #endregion

        #region Fields

        /// <summary>
        /// Holds the shared instance; it can be replaced through the internal setter on Instance,
        /// for example to inject a test double.
        /// </summary>
        private static ProductsService instance;

        private readonly RestClient restClient;
        private readonly ClientSettings clientSettings;
        private readonly ICountryService countryService;

        /// <summary>
        /// Stays null until ProductVersionService is first read, unless a value is assigned through
        /// its setter.
        /// </summary>
        private ProductVersionServiceClient productVersionService;
        private IDownloadsService downloadsService;

        #endregion

        #region Constructor

        private ProductsService()
        {
            // This assignment is process-wide: every HTTPS connection made through
            // ServicePointManager afterwards accepts a server certificate only when no SSL policy
            // errors are reported.
            ServicePointManager.ServerCertificateValidationCallback = Certificates.ValidateRemoteCertificate;

            // Settings must be loaded before the RestClient is built, because the client takes
            // them and they also supply the downloads and profile URLs used later.
            this.clientSettings = GetDownloadsServiceSettings();
            this.restClient = new RestClient(this.clientSettings);

            this.countryService = new CountryService();
        }

        #endregion

        #region Properties

        public static ProductsService Instance
        {
            get
            {
                // Created on first access; because the constructor loads configuration, a missing
                // setting fails here.
                if (instance == null)
                {
                    instance = new ProductsService();
                }
                return instance;
            }
            internal set
            {
                instance = value;
            }
        }

        public Privacy.IPrivacyAgreementConsentProvider PrivacyAgreementConsentProvider
        {
            // Reading or writing this forces creation of the downloads client outside the
            // exception wrapping used by the other members.
            get { return this.DownloadsService.PrivacyAgreementConsentProvider; }
            set { this.DownloadsService.PrivacyAgreementConsentProvider = value; }
        }

        protected virtual ProductVersionServiceClient ProductVersionService
        {
            get
            {
                if (this.productVersionService == null)
                {
                    this.productVersionService = CreateProductVersionServiceClient();
                }
                return this.productVersionService;
            }
            set
            {
                this.productVersionService = value;
            }
        }

        protected virtual IDownloadsService DownloadsService
        {
            get
            {
                if (this.downloadsService == null)
                {
                    // Built once from the shared RestClient and the configured base and event
                    // tracking URLs; the property has no setter, so subclasses replace the client
                    // by overriding it.
                    this.downloadsService = new Telerik.VSX.WebServices.DownloadsService.DownloadsService(this.restClient, new Uri(this.clientSettings.DownloadsServicesBaseUrl), this.clientSettings.EventsTrackingUrl);
                }
                return this.downloadsService;
            }
        }

        #endregion

        #region Public methods

        public virtual Release GetLatestVersion(string productCode, bool includeInternalBuild, bool includeBeta)
        {
            // Any failure reaches the caller as ProductsServiceException, including the lazy
            // creation of the downloads client inside the lambda.
            return this.GetExecuteWebServiceCallResult( () => { return this.DownloadsService.GetLatestPublicRelease(productCode, includeInternalBuild, includeBeta); });
        }

        public virtual void SetCurrentUser(string username, string password)
        {
            ExecuteWebServiceCall( () => this.DownloadsService.SetUser(username, password) );
        }

        public virtual Release[] GetReleases(string productCode)
        {
            return this.GetExecuteWebServiceCallResult(() => { return this.DownloadsService.GetLicensedReleases(productCode); });
        }

        public virtual string GetFileDownloadLocation(string fileName, string fileHash)
        {
            return this.GetExecuteWebServiceCallResult( () => { return this.DownloadsService.GetFileDownloadLocation(fileName, fileHash); });
        }

        public void CreateLicense(Guid releaseId, Guid fileId, Guid sessionId)
        {
            ExecuteWebServiceCall( () => this.DownloadsService.CreateLicense(releaseId, fileId, sessionId, Source) );
        }

        public virtual SubscriptionRemainder[] GetSubscriptionRemainders(UserCredential user, TimeSpan passOffset, TimeSpan futureOffset)
        {
            return this.GetExecuteWebServiceCallResult(() => { return ProductVersionService.GetSubscriptionRemainders(user, passOffset, futureOffset); });
        }

        public void LogEvent(ILogEventData data, Guid sessionId)
        {
            // we don't care about the log result
            SafelyExecuteWebServiceCallAsync(() => this.DownloadsService.LogEvent(data, sessionId, Source) ); 
        }

        public string GetUserCountry()
        {
            WebHeaderCollection webHeaderCollection;
            // Goes directly to the profile endpoint, not through ExecuteWebServiceCall, so errors
            // here propagate unwrapped.
            var jsonResult = this.restClient.ExecuteRequest(this.clientSettings.UserProfileEndpoint, "GET", out webHeaderCollection, null, false, false, false);

            var searchResult = JObject.Parse(jsonResult).Property(CountryIdKey).Value.ToString();
            int countryId = 0;
            // If countryId is not an integer, for example "abc", the result is an empty string;
            // otherwise the number is used as a key into the country service's table.
            var country = int.TryParse(searchResult, out countryId) ? this.countryService.Countries[countryId] : string.Empty;

            return country;
        }

        #endregion

        #region Private methods

        private static ProductVersionServiceClient CreateProductVersionServiceClient()
        {
            return ProductVersionServiceBuilder.CreateProductVersionServiceClient();
        }

        private void SafelyExecuteWebServiceCallAsync(Action action)
        {
            // No reference to the work item is kept, so callers cannot wait for it or observe its
            // completion.
            ThreadPool.QueueUserWorkItem(state => 
                {
                    try
                    {
                        action();
                    }
                    catch
                    {
                        //This parameterless catch is here by design. We don't want lack of connectivity to throw exceptions while we are sending user statistics.
                    }
                });
        }

        private T GetExecuteWebServiceCallResult<T>(Func<T> webServiceCall)
        {
            // The lambda below writes into this captured variable; it is returned only after the
            // call completes, because any exception is rethrown before the return.
            T result = default(T);
            this.ExecuteWebServiceCall( () => 
                {
                    result = webServiceCall();
                });
            return result;
        }

        /// <summary>
        /// Every failure is rethrown as ProductsServiceException; the typed catches differ only in
        /// which message and inner exception are kept.
        /// </summary>
        private void ExecuteWebServiceCall(Action webServiceCall)
        {
            try
            {
                webServiceCall();
            }
            catch (FaultException<string> ex)
            {
                throw new ProductsServiceException(ex.Detail);
            }
            catch (FaultException ex)
            {
                throw new ProductsServiceException(ex.Message, ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new ProductsServiceException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new ProductsServiceException(ex.Message, ex);
            }
        }

        private ClientSettings GetDownloadsServiceSettings()
        {
            var serviceConfigReader = new ServiceConfigurationReader(DownloadsServiceConfigResourceId);
            var configuration = serviceConfigReader.LoadConfiguration();

            // Every key must be present: the indexer returns null for a missing key, so reading
            // Value would throw a NullReferenceException and construction fails.
            var settingsObject = new ClientSettings
            {
                DownloadsServicesBaseUrl = configuration.AppSettings.Settings["downloads_service_base_endpoint"].Value,
                UserProfileEndpoint = configuration.AppSettings.Settings["profile_service_endpoint"].Value,
                TelerikIssuerTokenEndpoint = configuration.AppSettings.Settings["telerik_token_endpoint"].Value,
                EventsTrackingUrl = configuration.AppSettings.Settings["events_tracking_endpoint"].Value,
                ClientId = configuration.AppSettings.Settings["client_id"].Value,
                ClientSecret = configuration.AppSettings.Settings["client_secret"].Value
            };

            return settingsObject;
        }

        private class Certificates
        {
            public static bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
            {
                // Accepts a certificate only when chain and name validation reported no error.
                return policyErrors == SslPolicyErrors.None;
            }
        }

        #endregion
    }
}
