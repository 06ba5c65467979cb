using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.REST.Client;

namespace Telerik.VSX.WebServices.TrackingService
{
    /// <summary>
    /// Posts each payload as a JSON object to the metrics or errors address of the services
    /// configuration.
    /// </summary>
    public class TrackingTransportService : ITrackingTransportService
    {
        private const string ServicesConfigResourceId = "Telerik.VSX.WebServices.DownloadsService.config";
        private const string MetricsEndpointKey = "metrics_tracking_endpoint";
        private const string ErrorsEndpointKey = "errors_tracking_endpoint";

        private static readonly object InstanceLock = new object();
        private static TrackingTransportService instance;

        private readonly RestClient restClient;
        private readonly string metricsUrl;
        private readonly string errorsUrl;

        public TrackingTransportService(string metricsUrl, string errorsUrl)
        {
            this.metricsUrl = metricsUrl;
            this.errorsUrl = errorsUrl;
            this.restClient = new RestClient(new ClientSettings());
        }

        /// <summary>
        /// Created on first access from the services configuration.
        /// </summary>
        public static TrackingTransportService Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (instance == null)
                    {
                        var settings = new ServiceConfigurationReader(ServicesConfigResourceId).LoadConfiguration().AppSettings.Settings;
                        instance = new TrackingTransportService(settings[MetricsEndpointKey].Value, settings[ErrorsEndpointKey].Value);
                    }

                    return instance;
                }
            }
        }

        public void SendMetrics(IDictionary<string, string> payload)
        {
            this.Send(this.metricsUrl, payload);
        }

        public Task SendMetricsAsync(IDictionary<string, string> payload)
        {
            return Task.Run(() => this.Send(this.metricsUrl, payload));
        }

        public Task SendErrorAsync(IDictionary<string, string> payload)
        {
            return Task.Run(() => this.Send(this.errorsUrl, payload));
        }

        private void Send(string url, IDictionary<string, string> payload)
        {
            try
            {
                WebHeaderCollection headers;
                this.restClient.ExecuteRequest(url, "POST", out headers, JsonConvert.SerializeObject(payload), true, false, false);
            }
            catch
            {
                // Tracking is dropped when the service cannot take it.
            }
        }
    }
}
