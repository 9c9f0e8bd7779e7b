// Stand-in for the remote platforms (KingDee and DorteDex gateways, YonYou, E3, Jst, Guanyi, Qimen):
// an HTTP server on 127.0.0.1 that appends each request as one JSON line {method, path, query, body}
// to a log file and answers the Nth request with the Nth element of a JSON array of replies.
// Command line: PlatformServer <port|0> <replies.json> <requests.log>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ECApi.PlatformServer
{
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener;
        private readonly JArray replies;
        private readonly string logFile;
        private int count;

        public int Port { get; }

        private Server(HttpListener listener, int port, JArray replies, string logFile)
        {
            this.listener = listener;
            Port = port;
            this.replies = replies;
            this.logFile = logFile;
        }

        /// <summary>Starts serving on 127.0.0.1:<paramref name="port"/>; port 0 picks a free one.</summary>
        public static Server Start(int port, string repliesFile, string logFile)
        {
            JArray replies = JArray.Parse(File.ReadAllText(repliesFile, Encoding.UTF8));
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException) when (port == 0 && attempt < 5)
                {
                    continue; // the free port was taken in between: pick another
                }
                var server = new Server(listener, p, replies, logFile);
                new Thread(server.Serve) { IsBackground = true }.Start();
                return server;
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, new UTF8Encoding(false)))
                body = reader.ReadToEnd();
            var line = new JObject
            {
                ["method"] = ctx.Request.HttpMethod,
                ["path"] = ctx.Request.Url.AbsolutePath,
                ["query"] = ctx.Request.Url.Query.TrimStart('?'),
                ["body"] = body
            };
            File.AppendAllText(logFile, line.ToString(Formatting.None) + "\n", new UTF8Encoding(false));

            // Replies go out by arrival order alone, whatever the method, path or body, unlike the
            // real platforms, which answer according to the request; a string element is sent as
            // its raw text and any other element as compact JSON.
            int n = count++;
            string text;
            if (n < replies.Count)
            {
                JToken reply = replies[n];
                text = reply.Type == JTokenType.String ? (string)reply : reply.ToString(Formatting.None);
            }
            else
            {
                ctx.Response.StatusCode = 500;
                text = new JObject { ["error"] = "no reply left for request " + (n + 1) }.ToString(Formatting.None);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: PlatformServer <port|0> <replies.json> <requests.log>");
                Environment.Exit(2);
            }
            using (Server server = Start(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("listening on http://127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
