// Stand-in for the game's real-time battle connection (not the real one): the agent component that
// sends battle events to the node server; here its message counters and its log of messages. The
// room server's socket is not on this machine: a connection opens when a server URL is set, what is
// emitted is kept in Emitted, and Receive hands a message to the listeners as the server would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class RealTimeNetworkAgent : MonoBehaviour
{
    /// <summary>What an emitted message is counted under.</summary>
    public enum EmitCategory
    {
        Default,
    }

    public int MaxMessageSequenceNumber { get; set; }

    public int StockEmitCount { get; set; }

    public int StockReceiveCount { get; set; }

    public NetworkLogger NetworkLogger { get; } = new NetworkLogger();

    public bool IsConnected { get; private set; }

    /// <summary>The messages sent to the room server: their uri and parameters.</summary>
    public readonly List<KeyValuePair<string, Dictionary<string, object>>> Emitted = new List<KeyValuePair<string, Dictionary<string, object>>>();

    public event Action<Dictionary<string, object>> OnReceivedEvent;

    /// <summary>Opens the connection to the room server at url for the room; onConnect tells whether it opened.</summary>
    public void Connect(string url, string roomId, Action<bool> onConnect)
    {
        IsConnected = !string.IsNullOrEmpty(url);
        onConnect(IsConnected);
    }

    public void Emit(string uri, Dictionary<string, object> param)
    {
        Emitted.Add(new KeyValuePair<string, Dictionary<string, object>>(uri, param));
    }

    /// <summary>A message from the room server.</summary>
    public void Receive(Dictionary<string, object> received)
    {
        OnReceivedEvent?.Invoke(received);
    }

    /// <summary>True while received data may be played: the connection is open.</summary>
    public bool IsPlayReceiveDataOk(object data, bool isCheckOnly)
    {
        return IsConnected;
    }
}
