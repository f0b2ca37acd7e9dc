// Stand-in for the game's websocket server (not the real server): a websocket listener on this
// machine that takes any number of clients, records the frames they send and sends frames a test
// gives it to every client connected.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class WebSocketServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentQueue<byte[]> _received = new ConcurrentQueue<byte[]>();
        // Each client with the lock that keeps its sends one at a time.
        private readonly ConcurrentDictionary<System.Net.WebSockets.WebSocket, SemaphoreSlim> _clients = new ConcurrentDictionary<System.Net.WebSockets.WebSocket, SemaphoreSlim>();

        /// <summary>The ws:// URL, ending in '/', that a client connects to.</summary>
        public string Url { get; private set; }

        public bool IsClientConnected { get { return _clients.Keys.Any(c => c.State == WebSocketState.Open); } }

        public WebSocketServerStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            Url = "ws://localhost:" + port + "/";
            _listener.Start();
            Task.Run(Accept);
        }

        /// <summary>The frames received so far, in order.</summary>
        public IList<byte[]> Received
        {
            get { return new List<byte[]>(_received); }
        }

        /// <summary>Sends a binary frame to every client connected.</summary>
        public void Send(byte[] data)
        {
            SendToAll(data, WebSocketMessageType.Binary).Wait();
        }

        /// <summary>What the server does with a frame a client sent, once it is recorded: nothing here.</summary>
        protected virtual Task OnReceived(byte[] data, WebSocketMessageType type)
        {
            return Task.CompletedTask;
        }

        protected async Task SendToAll(byte[] data, WebSocketMessageType type)
        {
            foreach (var client in _clients)
            {
                await client.Value.WaitAsync();
                try { await client.Key.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None); }
                catch (Exception) { }
                finally { client.Value.Release(); }
            }
        }

        private async Task Accept()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext ctx = await _listener.GetContextAsync();
                    _ = Task.Run(() => Serve(ctx));
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task Serve(HttpListenerContext ctx)
        {
            System.Net.WebSockets.WebSocket socket = null;
            try
            {
                socket = (await ctx.AcceptWebSocketAsync(null)).WebSocket;
                _clients[socket] = new SemaphoreSlim(1, 1);
                var buffer = new byte[64 * 1024];
                while (socket.State == WebSocketState.Open)
                {
                    var message = new System.IO.MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        message.Write(buffer, 0, result.Count);
                    } while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    byte[] data = message.ToArray();
                    _received.Enqueue(data);
                    await OnReceived(data, result.MessageType);
                }
            }
            catch (Exception)
            {
            }
            if (socket != null)
            {
                _clients.TryRemove(socket, out _);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
