// Stand-in for the game's real-time battle connection (not the real one): its message counters and its log of messages.
using UnityEngine;

public class RealTimeNetworkAgent : MonoBehaviour
{
    public int MaxMessageSequenceNumber { get; set; }

    public int StockEmitCount { get; set; }

    public int StockReceiveCount { get; set; }

    public NetworkLogger NetworkLogger { get; } = new NetworkLogger();
}
