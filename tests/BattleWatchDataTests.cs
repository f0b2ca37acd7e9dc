using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;
using Xunit;
using URI = NetworkBattleDefine.NetworkBattleURI;

/// <summary>Watch mode: the room's watch data is buffered and replayed in sequence order.</summary>
public class BattleWatchDataTests : BattleWorld
{
    static Dictionary<string, object> Play(int seq, string uri, int vid)
    {
        return new Dictionary<string, object> { { "seq", seq }, { "uri", uri }, { "cat", 0 }, { "vid", vid } };
    }

    [Fact]
    public void WatchDataIsPlayedInSequenceAndStopsAtAGap()
    {
        ToolboxGame.RealTimeNetworkAgent = null;
        var oc = OCFastCompetitionManager.GetInstance();
        oc.IsChooseToWatchRecovery = false;
        oc.IsWatchRecovery = false;
        oc.IsWatchBattle = false;
        var game = GameMgr.GetIns();
        game.IsNetworkBattle = true;
        game.IsWatchBattle = true;
        game.CreateBattleMgr();
        game.GetNetworkUserInfoData().SetSelfInfo(new Dictionary<string, object> { { "viewer_id", 10 } }, false);
        var room = new RoomConnectController(new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.VISITOR,
            new BattleParameter(NetworkDefine.ServerBattleType.None, Format.Rotation, TwoPickFormat.None, RoomConnectController.BattleRule.Bo1), "55"));
        room.InitPlayerController();
        var mgr = (NetworkWatchBattleMgr)BattleManagerBase.GetIns();
        mgr.StartWatch(room, 0f);

        var deal = Play(2, "Deal", 10);
        deal["cards"] = new List<object> {
            new Dictionary<string, object> { { "vid", 10 }, { "idx", 1 }, { "cardId", 100 } },
            new Dictionary<string, object> { { "vid", 20 }, { "idx", 2 }, { "cardId", 200 } },
        };
        room.NetworkAgent.Receive(new Dictionary<string, object> { { "uri", "Watch" }, { "playlist", new List<object> {
            Play(3, "Touch", 20), Play(1, "BattleStart", 10), deal, Play(5, "JudgeResult", 20) } } });
        Engine.RunFrames(6);

        var received = mgr.GetNetworkBattleReceiver().Received;
        Assert.Equal(new[] { URI.BattleStart, URI.Deal, URI.Touch }, received.Select(r => r.Key));
        Assert.Equal(new[] { true, true, false }, received.Select(r => r.Value));
        Assert.Equal(3, mgr.WatchDataHandler.GetCurrentSequenceNumber());
        Assert.Equal(5, mgr.WatchDataHandler.GetWatchSequenceNum());
        Assert.Equal(100, game.GetNetworkUserInfoData().SelfFirstCards.Single().CardId);
        Assert.Equal(200, game.GetNetworkUserInfoData().OppoFirstCards.Single().CardId);
    }
}
