// Stand-in for the vendor's web services: answers on 127.0.0.1 the calls that the own client code
// (018: ProductsService, DownloadsService, the product-version client, the tracking transport)
// makes. Licensing calls always refuse (no licensed releases, no licence created); sign-in hands a token to any non-empty name and password.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace ServicesServer
{
    public sealed class Server : IDisposable
    {
        private const string LicensingRefusal = "Licensing is not available from this service: no licence can be looked up or created.";

        private readonly ReleaseFolder releases;
        private readonly int? countryId;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<JObject> received = new List<JObject>();

        /// <param name="releasesFolder">Folder laid out as ReleaseFolder describes.</param>
        /// <param name="port">0 picks a free port.</param>
        /// <param name="countryId">The country the profile gives (ISO 3166-1 numeric); null for none.</param>
        public Server(string releasesFolder, int port, int? countryId)
        {
            this.releases = new ReleaseFolder(releasesFolder);
            this.countryId = countryId;
            this.BaseUrl = new Uri(string.Format("http://127.0.0.1:{0}/", port == 0 ? GetFreePort() : port));
            this.listener.Prefixes.Add(this.BaseUrl.AbsoluteUri);
        }

        public Uri BaseUrl { get; private set; }

        /// <summary>
        /// Writes one line per request when set.
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// The events and tracking payloads posted so far, as {"path": ..., "body": ...}.
        /// </summary>
        public IList<JObject> Received
        {
            get
            {
                lock (this.received)
                {
                    return this.received.ToArray();
                }
            }
        }

        public void Start()
        {
            this.listener.Start();
            var thread = new Thread(this.Listen) { IsBackground = true, Name = "ServicesServer" };
            thread.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private static int GetFreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private void Listen()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(state => this.Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimEnd('/');
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            try
            {
                this.Answer(context, request.HttpMethod, path, request.QueryString, body);
            }
            catch (Exception ex)
            {
                try
                {
                    Reply(context, 500, Message(ex.Message));
                }
                catch (Exception)
                {
                    // The listener has already answered (e.g. 411 for a POST without a length).
                }
            }

            var log = this.Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.PathAndQuery, context.Response.StatusCode);
                    log.Flush();
                }
            }
        }

        private void Answer(HttpListenerContext context, string method, string path, NameValueCollection query, string body)
        {
            var segments = path.Trim('/').Split('/');

            if (method == "POST" && path == "/token")
            {
                var form = HttpUtility.ParseQueryString(body);
                if (string.IsNullOrEmpty(form["username"]) || string.IsNullOrEmpty(form["password"]))
                {
                    Reply(context, 400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." });
                    return;
                }

                Reply(context, 200, new JObject { ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "bearer", ["expires_in"] = 3600 });
            }
            else if (method == "GET" && path == "/profile")
            {
                Reply(context, 200, new JObject { ["countryId"] = this.countryId });
            }
            else if (method == "GET" && segments.Length == 5 && segments[0] == "downloads" && segments[1] == "products" && segments[3] == "releases" && segments[4] == "latest")
            {
                var release = this.releases.GetLatestRelease(segments[2], query["includeInternalBuilds"] == "true", query["includeBeta"] == "true");
                Reply(context, release == null ? 404 : 200, release ?? Message("No release of product " + segments[2] + "."));
            }
            else if (method == "GET" && segments.Length == 4 && segments[0] == "downloads" && segments[1] == "products" && segments[3] == "releases")
            {
                // No user holds a licence here: the licensed releases are always none, so a client
                // falls back on the public release.
                Reply(context, 200, new JArray());
            }
            else if ((method == "POST" && path == "/downloads/licenses")
                || (method == "POST" && path == "/productversion/subscriptionremainders"))
            {
                Reply(context, 403, Message(LicensingRefusal));
            }
            else if (method == "GET" && path == "/downloads/files/location")
            {
                var location = new Uri(this.BaseUrl, "files/" + Uri.EscapeDataString(query["name"] ?? string.Empty));
                Reply(context, 200, new JObject { ["location"] = location.AbsoluteUri });
            }
            else if (method == "GET" && segments.Length == 2 && segments[0] == "files")
            {
                this.SendFile(context, Uri.UnescapeDataString(segments[1]));
            }
            else if (method == "POST" && (path == "/events" || path == "/tracking/metrics" || path == "/tracking/errors"))
            {
                lock (this.received)
                {
                    this.received.Add(new JObject { ["path"] = path, ["body"] = body });
                }

                Reply(context, 200, new JObject());
            }
            else if (method == "GET" && path == "/received")
            {
                Reply(context, 200, new JArray(this.Received));
            }
            else
            {
                Reply(context, 404, Message("No such service: " + method + " " + path));
            }
        }

        private void SendFile(HttpListenerContext context, string fileName)
        {
            var file = this.releases.FindFile(fileName);
            if (file == null)
            {
                Reply(context, 404, Message("No file " + fileName + "."));
                return;
            }

            var response = context.Response;
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = new FileInfo(file).Length;
            using (var stream = File.OpenRead(file))
            {
                stream.CopyTo(response.OutputStream);
            }

            response.Close();
        }

        private static JObject Message(string message)
        {
            return new JObject { ["message"] = message };
        }

        private static void Reply(HttpListenerContext context, int status, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString());
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
