// Stand-in for Telerik.REST.Client.Models.AccessToken of the vendor's REST client: the token
// answer of a sign-in service, read from its JSON.
using Newtonsoft.Json;

namespace Telerik.REST.Client.Models
{
    public class AccessToken
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
