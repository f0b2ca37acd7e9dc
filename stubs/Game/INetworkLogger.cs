// Stand-in for the game's real-time battle connection (not the real one): the log of its messages, oldest first.
using System.Collections.Generic;

public interface INetworkLogger<T> : IEnumerable<T>
{
    void Add(T log);
}
