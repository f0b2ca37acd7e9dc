// Stand-in for the game's comment (danmaku) server of watched competition battles (not the real
// server): a websocket listener on this machine that takes any number of viewers and sends each
// frame one of them sends back to every viewer connected, the sender included.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class CommentServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<System.Net.WebSockets.WebSocket, SemaphoreSlim> _viewers = new ConcurrentDictionary<System.Net.WebSockets.WebSocket, SemaphoreSlim>();
        private readonly ConcurrentQueue<byte[]> _received = new ConcurrentQueue<byte[]>();

        /// <summary>The ws:// URL, ending in '/', that a viewer connects to.</summary>
        public string Url { get; private set; }

        public CommentServerStandIn()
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
                _viewers[socket] = new SemaphoreSlim(1, 1);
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
                    foreach (var viewer in _viewers)
                    {
                        await viewer.Value.WaitAsync();
                        try { await viewer.Key.SendAsync(new ArraySegment<byte>(data), result.MessageType, true, CancellationToken.None); }
                        catch (Exception) { }
                        finally { viewer.Value.Release(); }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (socket != null)
            {
                _viewers.TryRemove(socket, out _);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
