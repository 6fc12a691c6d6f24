// Stand-in for the PPM Express service: the REST API that the Project Publisher calls, over HttpListener on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PpmExpressApi
{
    /// <summary>
    /// Serves a small JSON HTTP API on a loopback port from an in-memory Tenant. Start runs a
    /// background loop that hands each request to Answer on its own task. Answer reads the body,
    /// then under one lock either uses up one of the counts set by ThrottleNextRequests and answers
    /// 429, or routes the request, so requests reach the Tenant while holding that lock. Route
    /// checks the region, the tenant segment and the bearer token, and Dispatch then matches a
    /// "METHOD resource/{id}/tail" pattern. An ApiError becomes its status code with an
    /// errorMessage body, and a string reply is sent as HTML.
    /// </summary>
    public class PpmExpressServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private int _throttledRequests;

        public PpmExpressServer(int port)
        {
            Port = port;
            Token = Guid.NewGuid().ToString("N");
            Tenant = new Tenant(TenantName);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public int Port { get; }

        public string WebUrl => $"http://127.0.0.1:{Port}";

        public string Region => "local";

        public string TenantName => "demo";

        public string Token { get; }

        public Tenant Tenant { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Start()
        {
            _listener.Start();
            System.Threading.Tasks.Task.Run(Listen);
        }

        public void EnableMppFileIntegration()
        {
            lock (_lock)
            {
                Tenant.MppFileEnabled = true;
            }
        }

        public void ThrottleNextRequests(int count)
        {
            lock (_lock)
            {
                _throttledRequests = count;
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async System.Threading.Tasks.Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }

                _ = System.Threading.Tasks.Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status;
            JToken reply;

            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                lock (_lock)
                {
                    if (_throttledRequests > 0)
                    {
                        _throttledRequests--;
                        throw new ApiError(429, "Too many requests, try again later");
                    }

                    (status, reply) = Route(context.Request, string.IsNullOrEmpty(body) ? null : JToken.Parse(body));
                }
            }
            catch (ApiError error)
            {
                (status, reply) = (error.StatusCode, new JObject { ["errorMessage"] = error.Message });
            }
            catch (JsonException error)
            {
                (status, reply) = (400, new JObject { ["errorMessage"] = "The request body is not valid JSON: " + error.Message });
            }

            var page = reply?.Type == JTokenType.String;
            var bytes = reply == null ? new byte[0] : Encoding.UTF8.GetBytes(page ? (string)reply : reply.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = page ? "text/html; charset=utf-8" : "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private (int, JToken) Route(HttpListenerRequest request, JToken body)
        {
            var method = request.HttpMethod.ToUpperInvariant();
            var path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();

            if (path.Length == 3 && Is(path[1], "api") && Is(path[2], "instances") && method == "GET")
            {
                if (!Is(path[0], Region))
                {
                    throw new ApiError(404, $"Region {path[0]} could not be found");
                }

                return (200, new JObject { ["apiUrl"] = WebUrl + "/api", ["oDataUrl"] = WebUrl + "/odata" });
            }

            if (path.Length == 4 && Is(path[0], Region) && Is(path[1], "@" + TenantName) && Is(path[2], "projects") && method == "GET")
            {
                return (200, Tenant.ProjectPage(path[3]));
            }

            if (path.Length < 4 || !Is(path[0], "api") || !Is(path[2], "v1.0"))
            {
                throw new ApiError(404, $"{request.Url.AbsolutePath} could not be found");
            }

            if (!Is(path[1], "@" + TenantName))
            {
                throw new ApiError(404, $"Tenant {path[1]} could not be found");
            }

            if (request.Headers["Authorization"] != "Bearer " + Token)
            {
                throw new ApiError(401, "The API token is not valid");
            }

            var route = path.Skip(3).ToArray();

            if (route.Any(s => Is(s, "mppFile")) && !Tenant.MppFileEnabled)
            {
                throw new ApiError(403, "Publish as linked project is available in the Enterprise plan");
            }

            return Dispatch(method, route, body);
        }

        private (int, JToken) Dispatch(string method, string[] route, JToken body)
        {
            var linked = route.Length > 2 && Is(route[2], "mppFile");
            var tail = string.Join("/", route.Skip(linked ? 3 : 2)).ToLowerInvariant();
            var resource = route[0].ToLowerInvariant();
            var id = route.Length > 1 ? route[1] : null;

            switch ($"{method} {resource}{(route.Length > 1 ? "/{id}" : string.Empty)}{(tail.Length > 0 ? "/" + tail : string.Empty)}")
            {
                case "GET me":
                    return Data(Tenant.User);
                case "GET settings":
                    return Data(Tenant.Settings());
                case "GET fields/{id}" when Is(id, "Task"):
                    return Data(Tenant.Fields);
                case "GET projects":
                    return Data(new JArray(Tenant.Projects));
                case "POST projects":
                    return Data(Tenant.CreateProject(body as JObject));
                case "GET projects/{id}":
                    return Data(Tenant.GetProject(id));
                case "PATCH projects/{id}":
                    return Data(Tenant.UpdateProject(id, body as JObject));
                case "POST projects/{id}/link" when linked:
                    Tenant.LinkProject(id, body as JObject);
                    return (200, null);
                case "DELETE projects/{id}/link" when linked:
                    Tenant.UnlinkProject(id);
                    return (200, null);
                case "GET resources":
                    return Data(new JArray(Tenant.Resources));
                case "POST resources":
                    return Data(Tenant.CreateResource(body as JObject));
                case "POST resources/{id}/link" when linked:
                    Tenant.LinkResource(id, body as JObject);
                    return (200, null);
                case "DELETE resources/{id}/link" when linked:
                    Tenant.UnlinkResource(id);
                    return (200, null);
                case "GET projects/{id}/tasks" when !linked:
                    return Data(new JArray(Tenant.GetTasks(id).Select(t => new JObject
                    {
                        ["id"] = t["id"],
                        ["attributes"] = t["attributes"],
                        ["sourceType"] = t["sourceType"],
                        ["externalId"] = t["externalId"]
                    })));
                case "DELETE projects/{id}/tasks":
                    Tenant.DeleteTasks(id, linked);
                    return (200, null);
                case "POST projects/{id}/tasks/bulk/create":
                    return (200, Tenant.CreateTasks(id, body as JArray, linked));
                case "POST projects/{id}/tasks/calculate":
                    Tenant.Calculate(id, body as JObject, linked);
                    return (200, null);
                case "PATCH projects/{id}/tasks/bulk/baseline" when !linked:
                    return (200, Tenant.SetBaselines(id, body as JArray));
                case "PATCH projects/{id}/tasks/bulk/predecessors" when linked:
                    return (200, Tenant.SetLinkedPredecessors(id, body as JArray));
                case "POST projects/{id}/keydates" when !linked:
                    return (200, Tenant.CreateKeyDate(id, body as JObject));
            }

            if (method == "PATCH" && !linked && route.Length == 4 && Is(route[0], "projects") && Is(route[2], "tasks"))
            {
                return (200, Tenant.UpdateTask(id, route[3], body as JObject));
            }

            throw new ApiError(404, $"{method} {string.Join("/", route)} is not a PPM Express API route");
        }

        private static (int, JToken) Data(JToken data)
        {
            return (200, new JObject { ["data"] = data });
        }

        private static bool Is(string segment, string name)
        {
            return string.Equals(segment, name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
