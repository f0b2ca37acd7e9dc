// Stand-in for the game's real-time battle connection (not the real one): the agent component that
// sends battle events to the node server; here its message counters and its log of messages.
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
}
