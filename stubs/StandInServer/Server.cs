// Stand-in for the outside services of the kiosk modules, for runs and tests on this machine only.
// It is not the real admin, ads, games or survey server: it answers their APIs on 127.0.0.1 from
// the files of its data folder and from the request, and serves the media files those answers
// point at, the horoscope and snow feeds and the weather service's answers. In the data files,
// {server} stands for this server's own address. Its translation answer is a stand-in too: it does not translate, it gives the text
// back marked with the language asked for, "[en] text".
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataFolder;
        private Thread _thread;

        public string BaseUrl { get; }

        public Server(int port, string dataFolder)
        {
            _dataFolder = dataFolder;
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                Route(context.Request, segments, body, response);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try
                {
                    WriteText(response, 500, "text/plain", e.Message);
                }
                catch (Exception)
                {
                    // The answer had already been sent.
                }
            }
        }

        private void Route(HttpListenerRequest request, string[] segments, string body, HttpListenerResponse response)
        {
            var path = string.Join("/", segments);
            if (request.HttpMethod == "POST" && segments.Length == 3 && segments[0] == "admin")
                WriteJson(response, 200, Admin(segments[1], long.Parse(segments[2])));
            else if (request.HttpMethod == "POST" && path.StartsWith("api/annonces/"))
                WriteJson(response, 200, Ads(segments[2], JObject.Parse(body).Value<long>("Timestamp")));
            else if (request.HttpMethod == "GET" && path.StartsWith("games/api/get/"))
                Game(response, segments[3]);
            else if (request.HttpMethod == "GET" && path == "expressyon")
                WriteJson(response, 200, Survey(request.Headers["DymKey"]));
            else if (request.HttpMethod == "GET" && segments[0] == "feeds")
                WriteFeed(response, Path.Combine(_dataFolder, "feeds", Path.GetFileName(segments.Last())));
            else if (request.HttpMethod == "GET" && (path == "weather" || path == "forecast/daily"))
                WriteFeed(response, WeatherFile(request.QueryString["q"], path == "weather" ? "" : "-daily"));
            else if (request.HttpMethod == "GET" && path == "translate")
                WriteText(response, 200, "text/plain; charset=utf-8", "[" + request.QueryString["to"] + "] " + request.QueryString["text"]);
            else if (request.HttpMethod == "GET" && segments[0] == "media")
                WriteFile(response, Path.Combine(_dataFolder, "media", Path.GetFileName(segments.Last())));
            else
                WriteText(response, 404, "text/plain", "not found: " + path);
        }

        /// <summary>
        /// The admin API: data/admin holds one update per file, named by its timestamp. checkUpdates
        /// tells whether one is newer than the caller's; updates merges all the newer ones.
        /// </summary>
        private JObject Admin(string action, long timestamp)
        {
            var newer = Newer("admin", timestamp);
            if (action == "checkUpdates")
                return new JObject { ["Success"] = true, ["ErrorNumber"] = 0, ["HasUpdates"] = newer.Length > 0 };
            var merged = new JObject();
            foreach (var update in newer)
                merged.Merge(update.Content, new Newtonsoft.Json.Linq.JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            return new JObject
            {
                ["Success"] = true,
                ["Code"] = 0,
                ["Timestamp"] = newer.Length > 0 ? newer.Last().Timestamp : timestamp,
                ["Updates"] = newer.Length > 0 ? merged : null
            };
        }

        /// <summary>
        /// The ads API: data/ads holds one batch of announcements per file, named by its timestamp.
        /// </summary>
        private JObject Ads(string action, long timestamp)
        {
            var newer = Newer("ads", timestamp);
            if (action == "checkUpdates")
                return new JObject { ["Success"] = true, ["ErrorNumber"] = 0, ["HasUpdates"] = newer.Length > 0 };
            return new JObject
            {
                ["Success"] = true,
                ["Code"] = 0,
                ["Timestamp"] = newer.Length > 0 ? newer.Last().Timestamp : timestamp,
                ["Settings"] = newer.Length > 0 ? newer.Last().Content["Settings"] : null,
                ["Updates"] = new JArray(newer.SelectMany(u => u.Content["Updates"]))
            };
        }

        private void Game(HttpListenerResponse response, string id)
        {
            var file = Path.Combine(_dataFolder, "games", Path.GetFileName(id) + ".json");
            if (File.Exists(file))
                WriteJson(response, 200, new JObject { ["Success"] = true, ["Game"] = Load(file) });
            else
                WriteJson(response, 404, new JObject { ["Success"] = false });
        }

        /// <summary>
        /// The survey API: data/expressyon/surveys.json maps each known DymKey to its Url and HasSurvey.
        /// </summary>
        private JObject Survey(string dymKey)
        {
            var surveys = Load(Path.Combine(_dataFolder, "expressyon", "surveys.json"));
            var survey = dymKey == null ? null : surveys[dymKey] as JObject;
            if (survey == null)
                return new JObject { ["Success"] = false, ["ErrorNumber"] = 403 };
            return new JObject { ["Success"] = true, ["ErrorNumber"] = 0, ["Url"] = survey["Url"], ["HasSurvey"] = survey["HasSurvey"] };
        }

        /// <summary>
        /// The weather service: data/weather holds CITY.xml (current conditions) and CITY-daily.xml
        /// (daily forecast) for each city it knows.
        /// </summary>
        private string WeatherFile(string city, string suffix)
        {
            return Path.Combine(_dataFolder, "weather", Path.GetFileName((city ?? "").ToLowerInvariant() + suffix + ".xml"));
        }

        private (long Timestamp, JObject Content)[] Newer(string folder, long timestamp)
        {
            return Directory.GetFiles(Path.Combine(_dataFolder, folder), "*.json")
                .Select(f => (Timestamp: long.Parse(Path.GetFileNameWithoutExtension(f)), File: f))
                .Where(u => u.Timestamp > timestamp)
                .OrderBy(u => u.Timestamp)
                .Select(u => (u.Timestamp, Load(u.File)))
                .ToArray();
        }

        private JObject Load(string file)
        {
            return JObject.Parse(File.ReadAllText(file).Replace("{server}", BaseUrl));
        }

        private static void WriteJson(HttpListenerResponse response, int status, JObject json)
        {
            WriteText(response, status, "application/json", json.ToString());
        }

        private static void WriteText(HttpListenerResponse response, int status, string contentType, string text)
        {
            Write(response, status, contentType, Encoding.UTF8.GetBytes(text));
        }

        private void WriteFeed(HttpListenerResponse response, string file)
        {
            if (File.Exists(file))
                WriteText(response, 200, "application/xml; charset=utf-8", File.ReadAllText(file).Replace("{server}", BaseUrl));
            else
                WriteText(response, 404, "text/plain", "not found");
        }

        private static void WriteFile(HttpListenerResponse response, string file)
        {
            if (File.Exists(file))
                Write(response, 200, "application/octet-stream", File.ReadAllBytes(file));
            else
                WriteText(response, 404, "text/plain", "not found");
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] bytes)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
