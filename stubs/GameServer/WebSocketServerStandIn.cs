// Stand-in for the game's websocket server (not the real server): a websocket listener on this
// machine that records the binary frames a client sends and sends frames a test gives it.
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
    public class WebSocketServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentQueue<byte[]> _received = new ConcurrentQueue<byte[]>();
        private System.Net.WebSockets.WebSocket _client;

        /// <summary>The ws:// URL, ending in '/', that a client connects to.</summary>
        public string Url { get; private set; }

        public bool IsClientConnected { get { return _client != null && _client.State == WebSocketState.Open; } }

        public WebSocketServerStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            Url = "ws://localhost:" + port + "/";
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The binary frames received so far, in order.</summary>
        public IList<byte[]> Received
        {
            get { return new List<byte[]>(_received); }
        }

        /// <summary>Sends a binary frame to the connected client.</summary>
        public void Send(byte[] data)
        {
            _client.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
        }

        private async Task Serve()
        {
            try
            {
                HttpListenerContext ctx = await _listener.GetContextAsync();
                HttpListenerWebSocketContext ws = await ctx.AcceptWebSocketAsync(null);
                _client = ws.WebSocket;
                var buffer = new byte[64 * 1024];
                while (_client.State == WebSocketState.Open)
                {
                    var message = new System.IO.MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        message.Write(buffer, 0, result.Count);
                    } while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await _client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        return;
                    }
                    _received.Enqueue(message.ToArray());
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
