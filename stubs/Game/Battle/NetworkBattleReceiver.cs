// Stand-in for the game's battle engine (not the real engine): what takes the network battle's events;
// here it keeps the events it was given.
using System.Collections.Generic;
using Wizard.RoomMatch;

/// <summary>Takes the battle events played; keeps their uri and side in order.</summary>
public class NetworkBattleReceiver
{
    public readonly List<KeyValuePair<NetworkBattleDefine.NetworkBattleURI, bool>> Received = new List<KeyValuePair<NetworkBattleDefine.NetworkBattleURI, bool>>();

    public void ReceivedMessage(NetworkBattleDefine.NetworkBattleURI uri, bool isWatch, Dictionary<string, object> data, bool isPlayer, WatchDataHandler handler)
    {
        Received.Add(new KeyValuePair<NetworkBattleDefine.NetworkBattleURI, bool>(uri, isPlayer));
    }

    public void ReceivedTouchData(NetworkBattleDefine.NetworkBattleURI uri, bool isWatch, Dictionary<string, object> data, bool isPlayer, WatchDataHandler handler)
    {
        Received.Add(new KeyValuePair<NetworkBattleDefine.NetworkBattleURI, bool>(uri, isPlayer));
    }
}
