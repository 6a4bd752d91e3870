// Stand-in for the network's servers, which can't be reached from here. It serves a network-state
// folder over HTTP on 127.0.0.1:
//   GET /                  the status document: { "data": [feed url], "metar": url, "member_stats": url },
//                          all pointing back at this server; a query given here is passed on to
//                          the feed address (so "/?stale=1" names a stale feed)
//   GET /feed.json         network.json of the folder with "update_time" set to now (UTC) and
//                          every other "..._time" moved by as much; ?stale=1 keeps the file's times
//   GET /metar?id=CODES    the lines of metar.txt whose station is one of CODES (separated by spaces
//                          or commas), as plain text, one report per line
//   GET /members?id=CID    plain text: the callsigns and names the member is connected as
//   GET /<relative path>   any other file of the folder
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NetworkStandIn
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mFolder;

        public string BaseUrl { get; }

        public StandInServer(int port, string folder)
        {
            mFolder = Path.GetFullPath(folder);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            mListener.Prefixes.Add(BaseUrl);
        }

        public void Start()
        {
            mListener.Start();
            mListener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = mListener.EndGetContext(result);
                mListener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                // closed
                return;
            }

            try
            {
                Handle(context);
            }
            catch (Exception ex)
            {
                try
                {
                    context.Response.StatusCode = 500;
                    Reply(context, "text/plain", ex.Message);
                }
                catch (Exception)
                {
                    // the client has gone
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            var id = request.QueryString["id"] ?? "";
            if (path == "/")
            {
                Reply(context, "application/json", JsonConvert.SerializeObject(new
                {
                    data = new[] { BaseUrl + "feed.json" + request.Url.Query },
                    metar = BaseUrl + "metar",
                    member_stats = BaseUrl + "members"
                }));
            }
            else if (path == "/feed.json")
            {
                var feed = ReadState();
                if (request.QueryString["stale"] == null)
                {
                    // every time of the state moves with the update time, so logons stay as long ago
                    var offset = DateTime.UtcNow - (DateTime)feed["update_time"];
                    foreach (var time in feed.Descendants().OfType<JProperty>().Where(p => p.Name.EndsWith("_time")).ToList())
                    {
                        time.Value = (DateTime)time.Value + offset;
                    }
                }
                Reply(context, "application/json", feed.ToString());
            }
            else if (path == "/metar")
            {
                var codes = id.ToUpperInvariant().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                var reports = File.ReadAllLines(Path.Combine(mFolder, "metar.txt"))
                    .Where(line => codes.Contains(line.Split(' ')[0].ToUpperInvariant()));
                Reply(context, "text/plain", string.Join("\n", reports));
            }
            else if (path == "/members")
            {
                var state = ReadState();
                var connections = new[] { "pilots", "controllers" }.SelectMany(list => state[list])
                    .Where(client => (string)client["cid"] == id)
                    .Select(client => client["callsign"] + " " + client["name"]);
                Reply(context, "text/plain", "Member " + id + "\n" + string.Join("\n", connections));
            }
            else
            {
                var file = Path.Combine(mFolder, Uri.UnescapeDataString(path.TrimStart('/')));
                if (File.Exists(file))
                {
                    Reply(context, "application/octet-stream", File.ReadAllBytes(file));
                }
                else
                {
                    context.Response.StatusCode = 404;
                    Reply(context, "text/plain", "Not found: " + path);
                }
            }
        }

        private JObject ReadState()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(mFolder, "network.json")));
        }

        private static void Reply(HttpListenerContext context, string contentType, string text)
        {
            Reply(context, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
