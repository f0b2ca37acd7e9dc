/*
 * Wraps one BestHTTP WebSocket as a process-wide singleton that exchanges MessagePack-packed
 * strings. Callers take GetInstance, call SetUp with a URL and then Connect, which attaches open,
 * binary, text, error and close handlers before opening the socket. Send packs either a
 * JSON-serialized dictionary or a raw string. Incoming binary frames are unpacked to a string.
 * Keep-alive frames that match the ping/pong pattern are answered with a pong that echoes the
 * nonce, and any other frame is parsed as JSON and handed to OnMessage.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BestHTTP.WebSocket;
using Cute;
using MsgPack;
using LitJson;
using static Wizard.Data;

namespace Gallop
{
    public class PreforkdWsClient
    {
        private static readonly PreforkdWsClient SingleInstance = new PreforkdWsClient();
        private WebSocket _ws = null;
        public Action<LitJson.JsonData> OnMessage;
        private bool _isConnected = false;
        /// <summary>
        /// Matches keep-alive frames such as "#ping123", capturing "ping" or "pong" as protocol and
        /// the rest, "123", as nonce.
        /// </summary>
        private readonly Regex _keepAliveRegex = new Regex(@"^#(?<protocol>p[io]ng)(?<nonce>.*)$");
        private readonly MsgPack.BoxingPacker _msgpack = new MsgPack.BoxingPacker();
        private PreforkdWsClient()
        {
        }

        public static PreforkdWsClient GetInstance()
        {
            return SingleInstance;
        }

        public void SetUp(string url)
        {
            _ws = new WebSocket(new Uri(url));
        }

        /// <summary>
        /// SetUp must run first, since every handler here is attached to the _ws it created.
        /// </summary>
        public void Connect(Action onConnectd = null)
        {
            _ws.OnOpen += (WebSocket sender) => 
            {
                Log("Open");
                _isConnected = true;
                if (onConnectd != null) 
                {
                    onConnectd.Invoke();
                }
            };

            _ws.OnBinary += (WebSocket socket, byte[] data) =>
            {
                ReceivedMessage(data);
            };

            _ws.OnMessage += (WebSocket sender, string e) =>
            {
                // The text payload e is not forwarded; ReceivedMessage is given null instead.
                ReceivedMessage(null);
            };

            _ws.OnError += (WebSocket sender, Exception e) =>
            {
                Log(e.Message);
            };

            _ws.OnClosed += (WebSocket socket, UInt16 code, string message) =>
            {
                Log("Close");
                _isConnected = false;
            };

            _ws.Open();
        }

        public void Close()
        {
            _ws.Close();
        }

        public void Send(Dictionary<string, object> data)
        {
            var json = LitJson.JsonMapper.ToJson(data);
            Log("send message : " + json);
            // The JSON text is packed as a MessagePack string and sent as a binary frame.
            _ws.Send(_msgpack.Pack(json));
        }

        public void Send(string data)
        {
            Log("send message : " + data);
            _ws.Send(_msgpack.Pack(data));
        }

        public bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Every payload is read as a MessagePack string. Any exception from unpacking, the string
        /// cast or JSON parsing is caught and only logged, so OnMessage is not invoked for that
        /// frame.
        /// </summary>
        private void ReceivedMessage(byte[] rowdata)
        {
            try 
            {
                var data = _msgpack.Unpack(rowdata);
                var match = _keepAliveRegex.Match((string)data);
                if (match.Success)
                {
                    // Both "#ping42" and "#pong42" are answered with "#pong42", and the early
                    // return keeps keep-alives away from OnMessage.
                    _ws.Send(_msgpack.Pack("#pong" + match.Groups["nonce"].Value));
                    return;
                }
                Log("received action:" + (string)data);
                if (OnMessage != null) 
                {
                    OnMessage.Invoke(LitJson.JsonMapper.ToObject((string)data));
                }
            }
            catch(Exception e) 
            {
                Log(e);
            }
        }

        /// <summary>
        /// The body is empty, so every Log call in this class does nothing.
        /// </summary>
        private static void Log(object message)
        {
        }
    }
}
