// Stand-in for the game's real-time battle connection (not the real one): a list of messages.
using System.Collections;
using System.Collections.Generic;

public class NetworkLogger : INetworkLogger<NetworkLog>
{
    readonly List<NetworkLog> logs = new List<NetworkLog>();

    public void Add(NetworkLog log)
    {
        logs.Add(log);
    }

    public IEnumerator<NetworkLog> GetEnumerator()
    {
        return logs.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
