// Stand-in for the telephony provider's call-log web API, which cannot be reached here. It serves
// GET /Basic/v1/account/calllog on a local address, with the accounts and their calls read from a
// JSON data file: {"accounts":[{"x-api-key":"...","Authorization":"...","calls":[{...}]}]}.
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace CallLogApi
{
    public static class CallLogServer
    {
        /// <summary>
        /// Usage: CallLogApi.exe data.json http://127.0.0.1:5080/ ; serves until the process ends.
        /// </summary>
        public static void Main(string[] args)
        {
            Start(args[1], args[0]);
            Console.WriteLine("Call-log stand-in listening on " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering requests under the prefix on a background thread; closing the listener it
        /// returns stops it.
        /// </summary>
        public static HttpListener Start(string prefix, string dataFile)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Answer(context, JObject.Parse(File.ReadAllText(dataFile)));
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, JObject data)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            JToken account = data["accounts"].FirstOrDefault(a =>
                (string)a["x-api-key"] == request.Headers["x-api-key"] && (string)a["Authorization"] == request.Headers["Authorization"]);
            if (request.HttpMethod != "GET" || request.Url.AbsolutePath != "/Basic/v1/account/calllog")
            {
                response.StatusCode = 404;
            }
            else if (account == null)
            {
                response.StatusCode = 403;
            }
            else
            {
                // A '+' in the query arrives as a space: "2026-12-13 14:00:00 5:30".
                DateTimeOffset start = Time(request.QueryString["start_time"]);
                DateTimeOffset end = Time(request.QueryString["end_time"]);
                int limit = int.Parse(request.QueryString["limit"]);
                JArray calls = new JArray(account["calls"]
                    .Where(c => Time((string)c["start_time"]) >= start && Time((string)c["start_time"]) <= end)
                    .Take(limit));
                byte[] body = Encoding.UTF8.GetBytes(new JObject(new JProperty("objects", calls)).ToString());
                response.ContentType = "application/json";
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }

        private static DateTimeOffset Time(string text)
        {
            int space = text.LastIndexOf(' ');
            if (space > 10)
            {
                text = text.Substring(0, space) + "+" + text.Substring(space + 1);
            }
            return DateTimeOffset.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
