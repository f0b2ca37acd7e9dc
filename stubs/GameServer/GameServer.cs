// Stand-in for the game's server (not the real server): an HTTP listener on this machine that
// answers each API path with the reply a run or a test put in for it, else with the reply file kept
// for it under Replies/ (Replies/load/index.json for "load/index"), else with a plain success and
// empty data; serves the raw files put in or kept under Replies/; and records what was sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class GameServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _replies = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, byte[]> _files = new ConcurrentDictionary<string, byte[]>();
        private readonly ConcurrentQueue<KeyValuePair<string, string>> _received = new ConcurrentQueue<KeyValuePair<string, string>>();

        /// <summary>The reply to a path that has none of its own: success, with empty data.</summary>
        public const string PlainSuccess = "{\"data_headers\":{\"result_code\":1},\"data\":{}}";

        /// <summary>The base URL, ending in '/', that the client's settings point at.</summary>
        public string Url { get; private set; }

        public GameServerStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            LoadReplyFiles();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The reply files kept beside the program: each file's path under Replies/, less ".json", is its API path;
        /// any other file (the resource server's patch manifests) is served as it is at its path.
        /// </summary>
        private void LoadReplyFiles()
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Replies");
            if (!Directory.Exists(root))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string path = Path.GetRelativePath(root, file).Replace('\\', '/');
                if (path.EndsWith(".json"))
                {
                    Put(path.Substring(0, path.Length - ".json".Length), File.ReadAllText(file));
                }
                else
                {
                    PutFile(path, File.ReadAllBytes(file));
                }
            }
        }

        /// <summary>Sets the JSON reply for an API path such as "mail/top".</summary>
        public void Put(string path, string json)
        {
            _replies[path.Trim('/')] = json;
        }

        /// <summary>Sets the raw bytes served for a path, such as a patch archive of the resource server.</summary>
        public void PutFile(string path, byte[] data)
        {
            _files[path.Trim('/')] = data;
        }

        /// <summary>The (path, body) pairs received so far, in order.</summary>
        public IList<KeyValuePair<string, string>> Received
        {
            get { return new List<KeyValuePair<string, string>>(_received); }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                string path = ctx.Request.Url.AbsolutePath.Trim('/');
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                _received.Enqueue(new KeyValuePair<string, string>(path, body));
                string reply;
                byte[] file;
                if (_files.TryGetValue(path, out file))
                {
                    ctx.Response.StatusCode = 200;
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.OutputStream.Write(file, 0, file.Length);
                }
                else if (_replies.TryGetValue(path, out reply))
                {
                    ctx.Response.StatusCode = 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(PlainSuccess);
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
