// Stand-in for the game's battle engine (not the real engine): the watch battle manager's part that
// takes the watched battle's events. The room's messages go to a WatchDataHandler, which replays
// them here in order; the receiver keeps what it was given and the checkers their state.
using System;
using System.Collections.Generic;
using Wizard.RoomMatch;

public partial class NetworkWatchBattleMgr
{
    public readonly WatcherIntervalChecker watcherDisconnectChecker = new WatcherIntervalChecker();
    public readonly WatcherIntervalChecker watcherLeaveChecker = new WatcherIntervalChecker();
    private readonly NetworkBattleReceiver _receiver = new NetworkBattleReceiver();

    public WatchDataHandler WatchDataHandler { get; private set; }

    /// <summary>Starts watching the room's battle: its messages go to a new WatchDataHandler.</summary>
    public void StartWatch(RoomConnectController room, float waitTime)
    {
        _watchRoom = room;
        WatchDataHandler = new WatchDataHandler(this, room, waitTime);
        room.NetworkAgent.OnReceivedEvent += WatchDataHandler.OnBattleReceived;
    }

    private RoomConnectController _watchRoom;

    /// <summary>Stops watching: the room's messages no longer reach this battle.</summary>
    public void EndWatch()
    {
        if (_watchRoom != null)
        {
            _watchRoom.NetworkAgent.OnReceivedEvent -= WatchDataHandler.OnBattleReceived;
            _watchRoom = null;
        }
    }

    public NetworkBattleReceiver GetNetworkBattleReceiver()
    {
        return _receiver;
    }

    /// <summary>Ends the catch-up at once and calls onEnd.</summary>
    public void OfflineWatchRecoveryEnd(Action onEnd)
    {
        onEnd();
    }

    public void BattleFinishToStopIntervalChecker()
    {
        watcherDisconnectChecker.FinishChecker();
        watcherLeaveChecker.FinishChecker();
    }
}
