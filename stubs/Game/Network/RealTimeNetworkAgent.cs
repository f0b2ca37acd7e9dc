// Stand-in for the game's real-time battle network (not the real one): the agent component that
// sends battle events to the node server; here only what its callers name.
using UnityEngine;

public class RealTimeNetworkAgent : MonoBehaviour
{
    /// <summary>What an emitted message is counted under.</summary>
    public enum EmitCategory
    {
        Default,
    }
}
