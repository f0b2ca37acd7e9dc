// Stand-in for the game's real-time battle network (not the real one): the agent of this client;
// a ping statistic is kept in PingStats instead of being sent to the node server.
using System.Collections.Generic;

public class ZenvalorNetworkAgent : RealTimeNetworkAgent
{
    /// <summary>The ping statistics emitted so far, with the time each was sent.</summary>
    public readonly List<KeyValuePair<float, EmitCategory>> PingStats = new List<KeyValuePair<float, EmitCategory>>();

    public void EmitPingStat(EmitCategory category)
    {
        PingStats.Add(new KeyValuePair<float, EmitCategory>(UnityEngine.Time.time, category));
    }
}
