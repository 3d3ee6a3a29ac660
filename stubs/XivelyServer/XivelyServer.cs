// Stand-in for the Xively cloud (id, blueprint and time-series APIs), which is gone: not part of WorkBench.
// An HTTP server on 127.0.0.1 at the given port that answers the calls Define.Xively.XivelyAPI makes, under
// /id/api/v1/, /blueprint/api/v1/ and /timeseries/api/v4/ (point the appSettings XivelyIdPath, XivelyBlueprintPath
// and XivelyTimeSeriesPath there). It keeps what it is sent while it runs: accounts, sessions, device templates with
// their custom fields and channels, devices and their MQTT secrets. A time series holds the samples stored for a
// device (none until some are added). Login needs an account given at the start; any other call needs the bearer
// token login gave. Start: mono XivelyServer.exe PORT ACCOUNTID EMAIL PASSWORD
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class XivelyServer
    {
        class Account { public string id, email, password; }

        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        public readonly List<JObject> templates = new List<JObject>();
        public readonly List<JObject> devices = new List<JObject>();
        public readonly Dictionary<string, JArray> timeSeries = new Dictionary<string, JArray>();
        HttpListener listener = new HttpListener();

        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: XivelyServer.exe PORT ACCOUNTID EMAIL PASSWORD");
                return 2;
            }
            XivelyServer server = new XivelyServer();
            server.AddAccount(args[1], args[2], args[3]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("XivelyServer listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void AddAccount(string accountId, string email, string password)
        {
            lock (this) accounts.Add(new Account { id = accountId, email = email, password = password });
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                JObject reply;
                lock (this) reply = Answer(ctx.Request, ref status);
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        JObject Answer(HttpListenerRequest req, ref int status)
        {
            string path = req.Url.AbsolutePath;
            JObject body = new JObject();
            if (req.HasEntityBody)
            {
                // XivelyAPI sends its JSON encoded as UTF-8.
                using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
                    body = JObject.Parse(sr.ReadToEnd());
            }

            if (req.HttpMethod == "POST" && path == "/id/api/v1/auth/login-user")
            {
                Account acc = accounts.FirstOrDefault(a => a.id == (string)body["accountId"] &&
                    a.email == (string)body["emailAddress"] && a.password == (string)body["password"]);
                if (acc == null)
                    return Error(ref status, 401, "Invalid credentials");
                string jwt = Guid.NewGuid().ToString("N");
                sessions[jwt] = acc;
                return new JObject(new JProperty("jwt", jwt));
            }

            string auth = req.Headers["authorization"] ?? "";
            Account account;
            if (!auth.StartsWith("Bearer ") || !sessions.TryGetValue(auth.Substring(7), out account))
                return Error(ref status, 401, "Not authorized");

            if (path.StartsWith("/timeseries/api/v4/data/") && path.EndsWith("/latest"))
            {
                string[] parts = path.Split('/');
                string deviceId = parts[parts.Length - 3];
                JArray samples;
                return new JObject(new JProperty("result", timeSeries.TryGetValue(deviceId, out samples) ? samples : new JArray()));
            }

            string accountId = req.HttpMethod == "GET" ? req.QueryString["accountId"] : (string)body["accountId"];
            if (accountId != account.id)
                return Error(ref status, 403, "Wrong account");

            string route = req.HttpMethod + " " + path.Substring(path.StartsWith("/blueprint/api/v1/") ? "/blueprint/api/v1/".Length : 0);
            switch (route)
            {
                case "GET devices/templates":
                    return Results("deviceTemplates", templates.Where(t => (string)t["accountId"] == accountId));
                case "POST devices/templates":
                    {
                        JObject template = new JObject(new JProperty("id", Guid.NewGuid().ToString()), new JProperty("accountId", accountId),
                            new JProperty("name", body["name"]), new JProperty("customFields", new JArray()), new JProperty("channels", new JArray()));
                        templates.Add(template);
                        status = 201;
                        return new JObject(new JProperty("deviceTemplate", template));
                    }
                case "POST devices/custom-fields":
                case "POST channels/templates":
                    {
                        string templateId = (string)(body["deviceTemplateId"] ?? body["entityId"]);
                        JObject template = templates.FirstOrDefault(t => (string)t["id"] == templateId);
                        if (template == null)
                            return Error(ref status, 404, "No such template");
                        ((JArray)template[route.EndsWith("custom-fields") ? "customFields" : "channels"]).Add(body);
                        status = 201;
                        return body;
                    }
                case "GET devices":
                    return Results("devices", devices.Where(d => (string)d["accountId"] == accountId));
                case "POST devices":
                    {
                        if (!templates.Any(t => (string)t["id"] == (string)body["deviceTemplateId"]))
                            return Error(ref status, 404, "No such template");
                        JObject device = (JObject)body.DeepClone();
                        device["id"] = Guid.NewGuid().ToString();
                        device["created"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                        device["version"] = "1";
                        devices.Add(device);
                        status = 201;
                        return new JObject(new JProperty("device", device));
                    }
                case "POST access/mqtt-credentials":
                    {
                        JObject device = devices.FirstOrDefault(d => (string)d["id"] == (string)body["entityId"]);
                        if (device == null)
                            return Error(ref status, 404, "No such device");
                        device["mqttSecret"] = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                        status = 201;
                        return new JObject(new JProperty("mqttCredential", new JObject(new JProperty("entityId", device["id"]), new JProperty("secret", device["mqttSecret"]))));
                    }
            }
            return Error(ref status, 404, "Unknown endpoint " + route);
        }

        static JObject Results(string name, IEnumerable<JObject> items)
        {
            return new JObject(new JProperty(name, new JObject(new JProperty("results", new JArray(items)))));
        }

        static JObject Error(ref int status, int code, string message)
        {
            status = code;
            return new JObject(new JProperty("message", message));
        }
    }
}
