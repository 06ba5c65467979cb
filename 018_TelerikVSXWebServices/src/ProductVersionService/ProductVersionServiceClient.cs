using System;
using System.Net;
using System.ServiceModel;
using Newtonsoft.Json;
using Telerik.REST.Client;
using Telerik.WebSite.DataContracts;
using Telerik.WebSite.DataContracts.Subscription;

namespace Telerik.VSX.LatesVersionProcessing.ProductVersionService
{
    /// <summary>
    /// Client of the product-version service. A refusal of the service is thrown as
    /// FaultException&lt;string&gt; holding the service's message.
    /// </summary>
    public class ProductVersionServiceClient
    {
        private const string SubscriptionRemaindersPath = "subscriptionremainders";

        private readonly Uri baseUrl;
        private readonly RestClient restClient;

        public ProductVersionServiceClient(Uri baseUrl)
        {
            this.baseUrl = baseUrl;
            this.restClient = new RestClient(new ClientSettings());
        }

        /// <summary>
        /// The user's subscriptions that ended within pastOffset before now or end within
        /// futureOffset after now.
        /// </summary>
        public SubscriptionRemainder[] GetSubscriptionRemainders(UserCredential user, TimeSpan pastOffset, TimeSpan futureOffset)
        {
            var body = JsonConvert.SerializeObject(new
            {
                userName = user.Name,
                password = user.Password,
                pastOffsetDays = pastOffset.TotalDays,
                futureOffsetDays = futureOffset.TotalDays
            });

            try
            {
                WebHeaderCollection headers;
                var json = this.restClient.ExecuteRequest(new Uri(this.baseUrl, SubscriptionRemaindersPath).AbsoluteUri, "POST", out headers, body, true, false, false);
                return JsonConvert.DeserializeObject<SubscriptionRemainder[]>(json) ?? new SubscriptionRemainder[0];
            }
            catch (WebException ex) when (ex.Response != null)
            {
                throw new FaultException<string>(ex.Message, new FaultReason(ex.Message));
            }
        }
    }
}
