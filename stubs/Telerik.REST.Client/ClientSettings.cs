// Stand-in for Telerik.REST.Client.ClientSettings of the vendor's REST client: the addresses and
// the client identity that RestClient works with.
namespace Telerik.REST.Client
{
    public class ClientSettings
    {
        public string DownloadsServicesBaseUrl { get; set; }

        public string UserProfileEndpoint { get; set; }

        /// <summary>
        /// Where RestClient.Authenticate asks for a user's access token.
        /// </summary>
        public string TelerikIssuerTokenEndpoint { get; set; }

        public string EventsTrackingUrl { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
    }
}
