// Stand-in for the BestHTTP plug-in's WebSocket (not the real plug-in): a real websocket client
// (System.Net.WebSockets) whose events are raised on the main thread, once a frame, as the
// plug-in raises them from its update object.
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketBinaryDelegate OnBinary;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public Uri Uri { get; private set; }
        public bool IsOpen { get { return _socket.State == WebSocketState.Open; } }

        private readonly ClientWebSocket _socket = new ClientWebSocket();
        private readonly ConcurrentQueue<Action> _events = new ConcurrentQueue<Action>();
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

        public WebSocket(Uri uri)
        {
            Uri = uri;
        }

        public void Open()
        {
            var pump = new GameObject("WebSocketUpdateDelegator").AddComponent<Updater>();
            pump.Owner = this;
            GameObject.DontDestroyOnLoad(pump.gameObject);
            Task.Run(Run);
        }

        public void Send(byte[] data)
        {
            Task.Run(async () =>
            {
                await _sendLock.WaitAsync();
                try { await _socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, CancellationToken.None); }
                catch (Exception e) { _events.Enqueue(() => OnError?.Invoke(this, e)); }
                finally { _sendLock.Release(); }
            });
        }

        public void Close()
        {
            Task.Run(async () =>
            {
                try { await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); }
                catch (Exception) { }
            });
        }

        private async Task Run()
        {
            try
            {
                await _socket.ConnectAsync(Uri, CancellationToken.None);
                _events.Enqueue(() => OnOpen?.Invoke(this));
                var buffer = new byte[64 * 1024];
                while (true)
                {
                    var message = new System.IO.MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        message.Write(buffer, 0, result.Count);
                    } while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string text = result.CloseStatusDescription ?? "";
                        _events.Enqueue(() => OnClosed?.Invoke(this, code, text));
                        return;
                    }
                    byte[] data = message.ToArray();
                    if (result.MessageType == WebSocketMessageType.Text)
                        _events.Enqueue(() => OnMessage?.Invoke(this, Encoding.UTF8.GetString(data)));
                    else
                        _events.Enqueue(() => OnBinary?.Invoke(this, data));
                }
            }
            catch (Exception e)
            {
                _events.Enqueue(() => OnError?.Invoke(this, e));
            }
        }

        // Raises the events received since the last frame.
        private class Updater : MonoBehaviour
        {
            public WebSocket Owner;

            void Update()
            {
                while (Owner._events.TryDequeue(out Action raise))
                {
                    raise();
                }
            }
        }
    }
}
