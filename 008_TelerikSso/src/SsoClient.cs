/*
 * Runs an authorization-code sign-in for a desktop client. It opens the identity login page in a
 * browser, waits on a loopback HTTP listener for the redirect, and reads its "code" and optional
 * "fed" query values. It then posts the code to a token endpoint and deserializes the reply into
 * an AccessToken. SetEnvironment picks the login and token endpoints from environment variables,
 * arguments or named environments, and production is the default. The synchronous path binds a
 * listener kept in a shared field before launching the browser. The async path reserves a free
 * port, launches the browser, then binds, and the state parameter carries that port.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using Telerik.Common.Serialization;
using Telerik.REST.Client.Models;
using Telerik.Sso.Browser;

namespace Telerik.Sso
{
	public interface ISsoClientConfig
	{
		/// <summary>
		/// Returns the full client so configuration and token calls can be chained.
		/// </summary>
		ISsoClient SetEnvironment(string identityLoginAddress = null, string identityTokenAddress = null, string fedTokenAddress = null);
	}

	public interface ISsoClient : ISsoClientConfig
	{
		AccessToken GetAccessToken(string productCode = null);
		AccessToken GetAccessToken(string appProtocol, string appName, string productCode = null);
		/// <summary>
		/// Exchanges a code already present in a redirect URL, so no browser or listener is
		/// involved.
		/// </summary>
		AccessToken GetAccessTokenFromUrl(string authorizationRedirectUrl);
		Task<AccessToken> GetAccessTokenAsync(string productCode = null);
		Task<AccessToken> GetAccessTokenAsync(string appProtocol, string appName, string productCode = null);
		/// <summary>
		/// Builds the login URL without starting anything; the state carries port 0 because no
		/// listener exists.
		/// </summary>
		string GetAuthorizationRequestUrl(string appProtocol, string appName, string productCode);
	}

	public class SsoClient : ISsoClient, IDisposable
	{
		/// <summary>
		/// Built-in endpoints for the named environments; SetEnvironment maps SIT, UAT and
		/// PRODUCTION onto these, and the constructor starts on the production ones.
		/// </summary>
		private const string TELERIK_IDENTITY_WEBLOGIN_ADDRESS_SIT = "https://sitidentity.example/login";
		private const string TELERIK_IDENTITY_WEBLOGIN_ADDRESS_UAT = "https://uatidentity.example/login";
		private const string TELERIK_IDENTITY_WEBLOGIN_ADDRESS_PRODUCTION = "https://identity.example/login";

		private const string TELERIK_IDENTITY_TOKEN_ADDRESS_SIT = "https://sitidentity.example/v2/oauth/telerik/token";
		private const string TELERIK_IDENTITY_TOKEN_ADDRESS_UAT = "https://uatidentity.example/v2/oauth/telerik/token";
		private const string TELERIK_IDENTITY_TOKEN_ADDRESS_PRODUCTION = "https://identity.example/v2/oauth/telerik/token";

		/// <summary>
		/// Federated token endpoints, used only when the redirect carried a non-empty "fed" value
		/// other than the literal "null".
		/// </summary>
		private const string FED_IDENTITY_TOKEN_ADDRESS_SIT = "https://sitidentity.example/v2/fed/telerik/token";
		private const string FED_IDENTITY_TOKEN_ADDRESS_UAT = "https://uatidentity.example/v2/fed/telerik/token";
		private const string FED_IDENTITY_TOKEN_ADDRESS_PRODUCTION = "https://identity.example/v2/fed/telerik/token";
		private const string CODE_QUERY_STRING_KEY = "code";
		private const string FED_QUERY_STRING_KEY = "fed";
		private const string ERROR_QUERY_STRING_KEY = "error";
		/// <summary>
		/// A value equal to "null" in any letter case counts as missing in CheckIsNullOrEmpty.
		/// </summary>
		private const string NULL_VALUE_STRING = "null";
		private const string REDIRECT_URL_BASE_FORMAT = "http://{0}:{1}/";
		/// <summary>
		/// Port 50123, protocol "myapp" and name "Demo" give the state "50123--myapp--Demo".
		/// </summary>
		private const string STATE_FORMAT = "{0}--{1}--{2}";
		/// <summary>
		/// Port 0 asks the OS to choose a port when binding, and it is also the placeholder port in
		/// a state built without a listener.
		/// </summary>
		private const int DEFAULT_PORT_NUMBER = 0;
		/// <summary>
		/// Random listener ports come from the dynamic/private range, and at most MAX_RETRY_COUNT
		/// attempts are made before giving up.
		/// </summary>
		private const int MIN_PORT_NUMBER = 49152;
		private const int MAX_PORT_NUMBER = 65535;
		private const int MAX_RETRY_COUNT = 200;

		private const string PortAllocationError = "Not able to find free port.";

		private readonly string clientAppID;
		private readonly string redirectUri;
		private readonly IBrowserLauncher browserLauncher;
		private readonly ISerializationService serializationService;
		private readonly HttpListenerTimeoutManagerSettings timeoutManagerSettings;

		private static readonly TimeSpan defaultTimeout = TimeSpan.FromSeconds(180); // Telerik Identity site will reject the code and provider in less then 180 seconds 

		private string loginAddress;
		private string telerikTokenAddress;
		private string fedTokenAddress;
		/// <summary>
		/// Set only by the synchronous path; GetQueryParams reads from it and Dispose releases it,
		/// so it must be started before either is used.
		/// </summary>
		private HttpListener httpListener;

		/// <summary>
		/// Each address is resolved on its own, and a matching environment variable overrides the
		/// argument. A null argument with no variable resets that address to production, even if an
		/// earlier call set something else.
		/// </summary>
		public ISsoClient SetEnvironment(string loginAddress = null, string telerikTokenAddress = null, string fedTokenAddress = null)
		{
			SetLoginAddress(loginAddress);
			SetTelerikTokenAddress(telerikTokenAddress);
			SetFedTokenAddress(fedTokenAddress);

			return this;
		}

		/// <summary>
		/// An empty result falls back to production. A value matching an environment name in any
		/// case, such as "uat", maps to that environment's built-in address, and anything else is
		/// used verbatim as the URL.
		/// </summary>
		private void SetLoginAddress(string identityLoginAddress)
		{
			var loginAddress = string.Empty;
			try
			{
				// Reading environment variables can throw when access is denied; the catch then
				// uses the argument alone.
				var envLoginAddress = Environment.GetEnvironmentVariable(EnvironmentConstants.TELERIK_IDENTITY_WEBLOGIN_ADDRESS_ENVVAR);
				loginAddress = !string.IsNullOrEmpty(envLoginAddress) ? envLoginAddress : identityLoginAddress;
			}
			catch
			{
				loginAddress = identityLoginAddress;
			}

			if (!string.IsNullOrEmpty(loginAddress))
			{
				if (loginAddress.ToUpperInvariant() == EnvironmentConstants.SIT_ENVIRONMENT)
				{
					this.loginAddress = TELERIK_IDENTITY_WEBLOGIN_ADDRESS_SIT;
				}
				else if (loginAddress.ToUpperInvariant() == EnvironmentConstants.UAT_ENVIRONMENT)
				{
					this.loginAddress = TELERIK_IDENTITY_WEBLOGIN_ADDRESS_UAT;
				}
				else if (loginAddress.ToUpperInvariant() == EnvironmentConstants.PRODUCTION_ENVIRONMENT)
				{
					this.loginAddress = TELERIK_IDENTITY_WEBLOGIN_ADDRESS_PRODUCTION;
				}
				else
				{
					this.loginAddress = loginAddress;
				}
			}
			else
			{
				this.loginAddress = TELERIK_IDENTITY_WEBLOGIN_ADDRESS_PRODUCTION;
			}
		}

		/// <summary>
		/// Same precedence and mapping as the login address, applied to the non-federated token
		/// endpoint.
		/// </summary>
		private void SetTelerikTokenAddress(string telerikTokenAddress)
		{
			var tokenAddress = string.Empty;
			try
			{
				var envTelerikTokenAddress = Environment.GetEnvironmentVariable(EnvironmentConstants.TELERIK_IDENTITY_TOKEN_ADDRESS_ENVVAR);
				tokenAddress = !string.IsNullOrEmpty(envTelerikTokenAddress) ? envTelerikTokenAddress : telerikTokenAddress;
			}
			catch
			{
				tokenAddress = telerikTokenAddress;
			}

			if (!string.IsNullOrEmpty(tokenAddress))
			{
				if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.SIT_ENVIRONMENT)
				{
					this.telerikTokenAddress = TELERIK_IDENTITY_TOKEN_ADDRESS_SIT;
				}
				else if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.UAT_ENVIRONMENT)
				{
					this.telerikTokenAddress = TELERIK_IDENTITY_TOKEN_ADDRESS_UAT;
				}
				else if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.PRODUCTION_ENVIRONMENT)
				{
					this.telerikTokenAddress = TELERIK_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
				}
				else
				{
					this.telerikTokenAddress = tokenAddress;
				}
			}
			else
			{
				this.telerikTokenAddress = TELERIK_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
			}
		}

		/// <summary>
		/// Same precedence and mapping again, applied to the federated token endpoint chosen when a
		/// provider is present.
		/// </summary>
		private void SetFedTokenAddress(string fedTokenAddress)
		{
			var tokenAddress = string.Empty;
			try
			{
				var envFedTokenAddress = Environment.GetEnvironmentVariable(EnvironmentConstants.FED_IDENTITY_TOKEN_ADDRESS_ENVVAR);
				tokenAddress = !string.IsNullOrEmpty(envFedTokenAddress) ? envFedTokenAddress : fedTokenAddress;
			}
			catch
			{
				tokenAddress = fedTokenAddress;
			}

			if (!string.IsNullOrEmpty(tokenAddress))
			{
				if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.SIT_ENVIRONMENT)
				{
					this.fedTokenAddress = FED_IDENTITY_TOKEN_ADDRESS_SIT;
				}
				else if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.UAT_ENVIRONMENT)
				{
					this.fedTokenAddress = FED_IDENTITY_TOKEN_ADDRESS_UAT;
				}
				else if (tokenAddress.ToUpperInvariant() == EnvironmentConstants.PRODUCTION_ENVIRONMENT)
				{
					this.fedTokenAddress = FED_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
				}
				else
				{
					this.fedTokenAddress = tokenAddress;
				}
			}
			else
			{
				this.fedTokenAddress = FED_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
			}
		}

		/// <summary>
		/// The convenience constructors chain down to the internal one, filling in a default
		/// browser launcher, serializer and timeouts.
		/// </summary>
		public SsoClient(string clientAppID, string redirectUrl)
			: this(clientAppID, redirectUrl, new DefaultBrowserLauncher())
		{
		}

		public SsoClient(string clientAppID, string redirectUrl, IBrowserLauncher browserLauncher)
			: this(clientAppID, redirectUrl, browserLauncher, new SerializationService())
		{
		}

		public SsoClient(string clientAppID, string redirectUri, IBrowserLauncher browserLauncher,
			ISerializationService serializationService)
			: this(clientAppID, redirectUri, browserLauncher, serializationService,
				new HttpListenerTimeoutManagerSettings(defaultTimeout))
		{
		}
		
		/// <summary>
		/// Lets callers set each listener timeout; the watchdog abort waits for the idle-connection
		/// value.
		/// </summary>
		public SsoClient(string clientAppID, string redirectUri, IBrowserLauncher browserLauncher,
			ISerializationService serializationService, TimeSpan entityBodyTimeout, TimeSpan drainEntityBodyTimeout,
			TimeSpan requestQueueTimeout, TimeSpan idleConnectionTimeout, TimeSpan headerWaitTimeout) : this(clientAppID,
			redirectUri, browserLauncher, serializationService,
			new HttpListenerTimeoutManagerSettings(entityBodyTimeout, drainEntityBodyTimeout, requestQueueTimeout,
				idleConnectionTimeout, headerWaitTimeout))
		{
		}

		/// <summary>
		/// The endpoints start at production so the client works even if SetEnvironment is never
		/// called.
		/// </summary>
		internal SsoClient(string clientAppID, string redirectUri, IBrowserLauncher browserLauncher,
			ISerializationService serializationService, HttpListenerTimeoutManagerSettings timeoutManagerSettings)
		{
			this.clientAppID = clientAppID;
			this.redirectUri = redirectUri;
			this.browserLauncher = browserLauncher;
			this.serializationService = serializationService;
			this.timeoutManagerSettings = timeoutManagerSettings;
			loginAddress = TELERIK_IDENTITY_WEBLOGIN_ADDRESS_PRODUCTION;
			telerikTokenAddress = TELERIK_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
			fedTokenAddress = FED_IDENTITY_TOKEN_ADDRESS_PRODUCTION;
		}

		/// <summary>
		/// The listener is bound before the browser opens so the redirect always finds it.
		/// GetQueryParams then blocks until a request arrives or the watchdog aborts the listener.
		/// </summary>
		public AccessToken GetAccessToken(string productCode = null)
		{
			var port = StartHttpListener();

			MakeAuthorizationRequestInBrowser(port, productCode);

			var queryParams = GetQueryParams();
			return GetAccessToken(queryParams);
		}

		/// <summary>
		/// Same flow as above, but the state also carries the app protocol and name.
		/// </summary>
		public AccessToken GetAccessToken(string appProtocol, string appName, string productCode = null)
		{
			var port = StartHttpListener();

			MakeAuthorizationRequestInBrowser(port, appProtocol, appName, productCode);

			var queryParams = GetQueryParams();
			return GetAccessToken(queryParams);
		}

		/// <summary>
		/// Parses the given URL directly; an "error" query value still throws before any token
		/// request.
		/// </summary>
		public AccessToken GetAccessTokenFromUrl(string authorizationRedirectUrl)
		{
			var queryParams = GetQueryParams(authorizationRedirectUrl);
			return GetAccessToken(queryParams);
		}

		/// <summary>
		/// The OS picks the port and the probe socket is closed again, so the browser is launched
		/// before the listener binds that port.
		/// </summary>
		public async Task<AccessToken> GetAccessTokenAsync(string productCode)
		{
			var port = GetAvailablePort();

			MakeAuthorizationRequestInBrowser(port, productCode);

			var queryParams = await StartHttpListenerAsync(port);
			return await GetAccessTokenAsync(queryParams);
		}

		public async Task<AccessToken> GetAccessTokenAsync(string appProtocol, string appName, string productCode)
		{
			var port = GetAvailablePort();

			MakeAuthorizationRequestInBrowser(port, appProtocol, appName, productCode);

			var queryParams = await StartHttpListenerAsync(port);

			// Code and provider are read inline here, which gives the same checks as
			// GetAccessTokenAsync(queryParams).
			var authorizationCode = GetQueryStringParam(CODE_QUERY_STRING_KEY, queryParams);

			var provider = GetQueryStringParam(FED_QUERY_STRING_KEY, queryParams);

			return await GetAccessTokenAsync(authorizationCode, provider);
		}

		public string GetAuthorizationRequestUrl(string appProtocol, string appName, string productCode)
		{
			var state = GetState(DEFAULT_PORT_NUMBER, appProtocol, appName);
			return GetAuthorizationRequestUrl(state, productCode);
		}

		/// <summary>
		/// Each attempt creates a fresh listener on a random port in the range. Ports that already
		/// failed are skipped, and failed listeners are disposed through Dispose because the field
		/// holds them. When attempts run out, the last Start exception is rethrown, or
		/// InvalidOperationException if the last pick was a repeat.
		/// </summary>
		private int StartHttpListener()
		{
			var triedPorts = new List<int>();
			var random = new Random();

			var retryCount = MAX_RETRY_COUNT;
			int port;

			while (true)
			{
				httpListener = new HttpListener();

				retryCount--;
				port = random.Next(MIN_PORT_NUMBER, MAX_PORT_NUMBER);

				if (triedPorts.Contains(port))
				{
					Dispose();

					if (retryCount == 0)
					{
						throw new InvalidOperationException(PortAllocationError);
					}

					continue;
				}

				try
				{
					StartHttpListener(httpListener, port);
				}
				catch
				{
					triedPorts.Add(port);
					Dispose();

					if (retryCount == 0)
					{
						throw;
					}

					continue;
				}

				//If port is found then break
				break;
			}

			// Start a thread to abort the listener if it waits too long for a response 
			var _ = Task.Run(async () =>
			{
				// After the idle-connection timeout the listener is aborted, so a blocked
				// GetContext in GetQueryParams stops waiting instead of hanging forever.
				await Task.Delay(httpListener.TimeoutManager.IdleConnection);
				httpListener.Abort();
				return;
			});

			return port;
		}

		/// <summary>
		/// The listener lives only for one request: the first request's query string is returned
		/// and the using block disposes the listener.
		/// </summary>
		private async Task<NameValueCollection> StartHttpListenerAsync(int port)
		{
			using (var httpListener = new HttpListener())
			{
				StartHttpListener(httpListener, port);

				// Start a thread to abort the listener if it waits too long for a response 
				var _ = Task.Run(async () =>
				{
					await Task.Delay(httpListener.TimeoutManager.IdleConnection);
					httpListener.Abort();
				});

				// Whatever first request hits the prefix is taken as the redirect.
				var context = await httpListener.GetContextAsync();

				// Return request query string 
				var queryString = context.Request.QueryString;

				return queryString;
			}
		}

		/// <summary>
		/// Timeouts are applied before Start. The prefix ends in a slash because HttpListener
		/// requires it.
		/// </summary>
		private void StartHttpListener(HttpListener httpListener, int port)
		{
			var redirectUrl = string.Format(REDIRECT_URL_BASE_FORMAT, IPAddress.Loopback, port);

			timeoutManagerSettings.ApplySettings(httpListener.TimeoutManager);

			httpListener.Prefixes.Add(redirectUrl);
			httpListener.Start();
		}

		private void MakeAuthorizationRequestInBrowser(int port, string productCode)
		{
			// Here the state is only the port number, for example "50123".
			var state = port.ToString();
			var authorizationRequestUrl = GetAuthorizationRequestUrl(state, productCode);
			browserLauncher.Launch(authorizationRequestUrl);
		}

		private void MakeAuthorizationRequestInBrowser(int port, string appProtocol, string appName, string productCode)
		{
			var state = GetState(port, appProtocol, appName);
			var authorizationRequestUrl = GetAuthorizationRequestUrl(state, productCode);
			browserLauncher.Launch(authorizationRequestUrl);
		}

		private string GetState(int port, string appProtocol, string appNam)
		{
			return string.Format(STATE_FORMAT, port, appProtocol, appNam);
		}

		/// <summary>
		/// The "error" key is checked on every lookup, so an error redirect throws WebException
		/// even when asking for "code". A missing parameter comes back as null.
		/// </summary>
		private string GetQueryStringParam(string param, NameValueCollection paramCollection)
		{
			var isError = paramCollection.Get(ERROR_QUERY_STRING_KEY);

			if (!CheckIsNullOrEmpty(isError))
			{
				throw new WebException($"Authorization error: {isError}.");
			}

			return paramCollection.Get(param);
		}

		private NameValueCollection GetQueryParams(string url)
		{
			var uri = new Uri(url);
			return HttpUtility.ParseQueryString(uri.Query);
		}

		/// <summary>
		/// Blocks on the shared listener, which StartHttpListener() must have started. Answering
		/// 200 lets the browser tab finish loading.
		/// </summary>
		private NameValueCollection GetQueryParams()
		{
			// Constructs and returns a request context based on the incoming the HTTP request.
			var context = httpListener.GetContext();
			var queryParams = context.Request.QueryString;

			// Respond to the request with OK to avoid the browser receiving Connection timed out
			// This will also close the page immediately instead of keeping it open waiting for the timeout
			// OK = 200
			context.Response.StatusCode = (int)HttpStatusCode.OK;
			context.Response.Close();

			return queryParams;
		}

		/// <summary>
		/// The provider value only decides which token endpoint is used.
		/// </summary>
		private AccessToken GetAccessToken(NameValueCollection queryParams)
		{
			var authorizationCode = GetQueryStringParam(CODE_QUERY_STRING_KEY, queryParams);
			var provider = GetQueryStringParam(FED_QUERY_STRING_KEY, queryParams);
			return GetAccessToken(authorizationCode, provider);
		}

		/// <summary>
		/// The POST has an empty body, with every parameter in the query string. GetResponse throws
		/// WebException on an error status, so only successful replies reach the deserializer.
		/// </summary>
		private AccessToken GetAccessToken(string authorizationCode, string provider)
		{
			var tokenRequestUrl = GetTokenRequestUrl(authorizationCode, provider);

			var httpWebRequest = (HttpWebRequest)WebRequest.Create(tokenRequestUrl);
			httpWebRequest.Method = "POST";
			httpWebRequest.ContentLength = 0;

			using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
			using (var responseStream = httpResponse.GetResponseStream())
			using (var stream = new StreamReader(responseStream))
			{
				var responseResult = stream.ReadToEnd();
				return serializationService.Deserialize<AccessToken>(responseResult);
			}
		}

		private async Task<AccessToken> GetAccessTokenAsync(NameValueCollection queryParams)
		{
			var authorizationCode = GetQueryStringParam(CODE_QUERY_STRING_KEY, queryParams);
			var provider = GetQueryStringParam(FED_QUERY_STRING_KEY, queryParams);

			return await GetAccessTokenAsync(authorizationCode, provider);
		}

		/// <summary>
		/// The response body is read and deserialized whatever its status code, because PostAsync
		/// itself does not throw on error statuses.
		/// </summary>
		private async Task<AccessToken> GetAccessTokenAsync(string authorizationCode, string provider)
		{
			var tokenRequestUrl = GetTokenRequestUrl(authorizationCode, provider);

			var httpClient = new HttpClient();
			var response = await httpClient.PostAsync(tokenRequestUrl, null);
			var responseResult = await response.Content.ReadAsStringAsync();
			return serializationService.Deserialize<AccessToken>(responseResult);
		}

		/// <summary>
		/// Produces
		/// login?client_id=…&amp;redirect_uri=…&amp;response_type=code&amp;state=…&amp;product=…,
		/// with the redirect URI, product name and state percent-escaped.
		/// </summary>
		private string GetAuthorizationRequestUrl(string state, string productCode)
		{
			var redirectUri = Uri.EscapeDataString(this.redirectUri); // This URL GETs PARTIALLY encoded in the browser, meaning "http%3" is the start of the scheme
			var productName = Uri.EscapeDataString(GetProductNameParameter(productCode)); // This URL GETs FULLY encoded in the browser, meaning "http%253A" is the start of the scheme. We need bot endcode and decode, otherwise URL is broken.
			// State is escaped because the app protocol and name may contain reserved characters.
			var stateParam = Uri.EscapeDataString(state);

			var uriPath = $"client_id={clientAppID}&redirect_uri={redirectUri}&response_type={CODE_QUERY_STRING_KEY}&state={stateParam}&product={productName}";
			return $"{loginAddress}?{uriPath}";
		}

		private string GetTokenRequestUrl(string authorizationCode, string provider)
		{
			// Escaped the same way as in the authorization URL, because OAuth requires the
			// redirect_uri in the token request to match the one sent earlier.
			var redirectUri = Uri.EscapeDataString(this.redirectUri);

			var qs = $"grant_type=authorization_code&code={authorizationCode}&redirect_uri={redirectUri}&client_id={clientAppID}";

			// An empty or "null" provider selects the non-federated endpoint, and any other value
			// selects the federated one.
			var requestAddress = CheckIsNullOrEmpty(provider) ? telerikTokenAddress : fedTokenAddress;

			return $"{requestAddress}?{qs}";
		}

		/// <summary>
		/// The lookup uses the dictionary's default case-sensitive comparer, so "BLAZOR" maps but
		/// "blazor" gets the generic parameter, as do null and empty codes.
		/// </summary>
		private string GetProductNameParameter(string productCode)
		{
			if (!string.IsNullOrEmpty(productCode))
			{
				if (!EnvironmentConstants.PRODUCTCODEPROUCTNAMEMAPPINGS.ContainsKey(productCode))
				{
					return EnvironmentConstants.GENERICPRODUCTNAMEPARAMETER;
				}

				return EnvironmentConstants.PRODUCTCODEPROUCTNAMEMAPPINGS[productCode];
			}

			return EnvironmentConstants.GENERICPRODUCTNAMEPARAMETER;
		}

		/// <summary>
		/// Binding to port 0 makes the OS assign a free loopback port. The socket closes on return,
		/// so the port is only likely, not guaranteed, to stay free.
		/// </summary>
		private int GetAvailablePort()
		{
			using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
			{
				var loopbackEndPoint = new IPEndPoint(IPAddress.Loopback, DEFAULT_PORT_NUMBER); // 0 means choose port automatically 
				socket.Bind(loopbackEndPoint);
				var endPoint = (IPEndPoint)socket.LocalEndPoint;
				return endPoint.Port;
			}
		}

		private bool CheckIsNullOrEmpty(string value)
		{
			// "" and "NULL" both return true; "abc" returns false.
			return string.IsNullOrEmpty(value) || string.Compare(value, NULL_VALUE_STRING, true) == 0;
		}

		/// <summary>
		/// Releases only the listener held by the synchronous path, and does nothing if none was
		/// created.
		/// </summary>
		public void Dispose()
		{
			((IDisposable)httpListener)?.Dispose();
		}
	}

	/// <summary>
	/// Environment names are uppercase because the setters compare them with ToUpperInvariant
	/// input. The ENVVAR names are the variables that override SetEnvironment arguments.
	/// </summary>
	public static class EnvironmentConstants
	{
		public const string TELERIK_IDENTITY_WEBLOGIN_ADDRESS_ENVVAR = "TELERIK_IDENTITY_WEBLOGIN_ADDRESS";
		public const string TELERIK_IDENTITY_TOKEN_ADDRESS_ENVVAR = "TELERIK_IDENTITY_TOKEN_ADDRESS";
		public const string FED_IDENTITY_TOKEN_ADDRESS_ENVVAR = "FED_IDENTITY_TOKEN_ADDRESS";
		public const string SIT_ENVIRONMENT = "SIT";
		public const string UAT_ENVIRONMENT = "UAT";
		public const string PRODUCTION_ENVIRONMENT = "PRODUCTION";

		internal const string GENERICPRODUCTNAMEPARAMETER = "telerik";

		/// <summary>
		/// Maps product codes to the product parameter of the login URL. Several codes may share a
		/// name, and unknown codes use GENERICPRODUCTNAMEPARAMETER.
		/// </summary>
		internal static readonly Dictionary<string, string> PRODUCTCODEPROUCTNAMEMAPPINGS =
			new Dictionary<string, string>()
			{
				{ "RCAJAX", "ui-for-asp.net-ajax-v2" },
				{ "RCAJAX SP", "web-parts-for-sharepoint-2013" },
				{ "KENDOUIMVC", "ui-for-asp.net-mvc-v2" },
				{ "KENDOUIPHP", "ui-for-php" },
				{ "KENDOUICOMPLETE", "kendo-ui" },
				{ "KENDOUIREACT", "kendo-react-ui" },
				{ "KENDOUIVUE", "kendo-vue-ui" },
				{ "KENDOUIANGULAR", "kendo-angular-ui" },
				{ "KENDOUIJSP", "ui-for-jsp" },
				{ "UIASPCORE", "aspnet-core-ui" },
				{ "BLAZOR", "ui-for-blazor" },
				{ "RCWPF", "ui-for-wpf-v2" },
				{ "RCWF", "ui-for-winforms-v2" },
				{ "WINUI", "ui-for-winui" },
				{ "UIXAM","ui-for-xamarin-v2" },
				{ "MAUI", "ui-for-maui" },
				{ "REPORTING", "reporting-v2" },
				{ "REPSERVER", "report-server-v2" },
				{ "JM", "justmock-v2" },
				{ "JD", "justdecompile" },
				{ "JC", "justcode-v2" },
				{ "JUSTASSEMBLY", "justassembly" },
				{ "TESTSTUDIO", "test-studio-dev-edition" },
				{ "TESTSTUDIOULTIMATE", "test-studio-ultimate" },
				{ "TESTSTUDIOAPI", "teststudio-apis" },
				{ "TESTSTUDIOLOAD", "test-studio-load" },
				{ "TESTSTUDIOFWK", "telerik-testing-framework" },
				{ "WPF", "ui-for-wpf-v2" },
				{ "RCSL", "ui-for-silverlight-v2" },
			};
	}
}
