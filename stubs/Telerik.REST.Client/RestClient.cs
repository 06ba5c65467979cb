// Stand-in for Telerik.REST.Client.RestClient of the vendor's REST client: HTTP requests through
// the framework's HttpWebRequest, with the signed-in user's bearer token.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.REST.Client.Models;

namespace Telerik.REST.Client
{
    public class RestClient
    {
        private const string JsonContentType = "application/json";
        private const string FormContentType = "application/x-www-form-urlencoded";

        private readonly ClientSettings settings;
        private AccessToken accessToken;

        public RestClient(ClientSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// True once Authenticate has obtained a token.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return this.accessToken != null; }
        }

        /// <summary>
        /// Asks the token endpoint for a token with the user's name and password (password grant)
        /// and keeps it for the requests that follow. A refused sign-in throws WebException and
        /// drops any earlier token.
        /// </summary>
        public void Authenticate(string userName, string password)
        {
            this.accessToken = null;
            var body = string.Format(
                "grant_type=password&username={0}&password={1}&client_id={2}&client_secret={3}",
                Uri.EscapeDataString(userName ?? string.Empty),
                Uri.EscapeDataString(password ?? string.Empty),
                Uri.EscapeDataString(this.settings.ClientId ?? string.Empty),
                Uri.EscapeDataString(this.settings.ClientSecret ?? string.Empty));

            WebHeaderCollection headers;
            var json = this.ExecuteRequest(this.settings.TelerikIssuerTokenEndpoint, "POST", out headers, body, true, true, false);
            var token = JsonConvert.DeserializeObject<AccessToken>(json);
            if (token == null || string.IsNullOrEmpty(token.Token))
            {
                throw new WebException("The sign-in service returned no access token.");
            }

            this.accessToken = token;
        }

        /// <summary>
        /// Sends one request and returns the response body as text.
        /// </summary>
        /// <param name="url">Absolute address.</param>
        /// <param name="method">HTTP verb.</param>
        /// <param name="responseHeaders">The headers of the answer.</param>
        /// <param name="body">Request body, or null for none.</param>
        /// <param name="anonymous">When true no bearer token is sent.</param>
        /// <param name="formUrlEncoded">When true the body is sent as form data, else as JSON.</param>
        /// <param name="useClientCredentials">When true the client id and secret are sent as basic authentication instead of the user's token.</param>
        /// <exception cref="WebException">The service could not be reached or answered with an error; the message is the service's own when it sent one.</exception>
        public string ExecuteRequest(string url, string method, out WebHeaderCollection responseHeaders, string body, bool anonymous, bool formUrlEncoded, bool useClientCredentials)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = JsonContentType;

            if (useClientCredentials)
            {
                var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(this.settings.ClientId + ":" + this.settings.ClientSecret));
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
            }
            else if (!anonymous && this.accessToken != null)
            {
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + this.accessToken.Token;
            }

            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = formUrlEncoded ? FormContentType : JsonContentType;
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    responseHeaders = response.Headers;
                    return ReadBody(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                var errorResponse = (HttpWebResponse)ex.Response;
                var message = GetErrorMessage(ReadBody(errorResponse));
                throw new WebException(string.IsNullOrEmpty(message) ? ex.Message : message, ex, ex.Status, ex.Response);
            }
        }

        private static string ReadBody(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static string GetErrorMessage(string body)
        {
            // Services answer errors as {"message": "..."}; any other body is used as it is.
            try
            {
                var json = JObject.Parse(body);
                var message = json.Value<string>("message") ?? json.Value<string>("error_description");
                if (message != null)
                {
                    return message;
                }
            }
            catch (JsonException)
            {
            }

            return body;
        }
    }
}
