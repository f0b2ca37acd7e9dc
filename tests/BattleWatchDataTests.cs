/*
 * Joins room 55 as a visitor the way the home screen's room watch does, then feeds the room's
 * agent a Watch message whose playlist the watch battle replays. The tests check that messages run
 * in ascending seq order and stop at the first missing number. They also check that leaving the
 * battle stops further data, that touches only show details, and that the turn timer stays at its
 * full time. WatchRoom has to run before a test reads Mgr, Me or Foe, because it replaces them
 * with the battle that the watch opened.
 */
using System.Collections.Generic;
using System.Linq;
using Cute;
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;
using Xunit;
using URI = NetworkBattleDefine.NetworkBattleURI;

/// <summary>Watch mode: a room watched from the home screen opens a watch battle that replays the room's messages in sequence order.</summary>
public class BattleWatchDataTests : BattleWorld
{
    /// <summary>
    /// Builds one playlist entry. Its seq orders the replay, uri names the message and vid is the
    /// viewer it belongs to; cat is 0 in every entry here.
    /// </summary>
    static Dictionary<string, object> Play(int seq, string uri, int vid)
    {
        return new Dictionary<string, object> { { "seq", seq }, { "uri", uri }, { "cat", 0 }, { "vid", vid } };
    }

    /// <summary>Room 55 watched as the home screen's room watch does it; the room server then sends its watch data.</summary>
    private void WatchRoom(params Dictionary<string, object>[] playlist)
    {
        // The real-time agent and the competition manager's three watch flags are cleared before
        // the room is joined.
        ToolboxGame.RealTimeNetworkAgent = null;
        var oc = OCFastCompetitionManager.GetInstance();
        oc.IsChooseToWatchRecovery = false;
        oc.IsWatchRecovery = false;
        oc.IsWatchBattle = false;
        StartServer();
        CustomPreference.SetNodeServerURL(Server.Url);
        GameMgr.GetIns().GetNetworkUserInfoData().SetSelfInfo(new Dictionary<string, object> { { "viewer_id", 10 } }, false);
        var param = new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.VISITOR,
            new BattleParameter(NetworkDefine.ServerBattleType.Free, Format.Max, TwoPickFormat.None, RoomConnectController.BattleRule.None, false), "55");
        // The join coroutine gets up to 120 frames to reach the Room scene before the watch data
        // is sent.
        UIManager.GetInstance().StartCoroutine(MyPageItemBattle.JoinRoomSub(param, false));
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 120));
        var room = MyPageItemBattle.RoomConnectControllerInstance;
        room.NetworkAgent.Receive(new Dictionary<string, object> { { "uri", "Watch" }, { "playlist", playlist.ToList<object>() } });
        // Mgr, Me and Foe are read right after the watch data is received, so they are the watch
        // battle's.
        Mgr = BattleManagerBase.GetIns();
        Me = Mgr.BattlePlayer;
        Foe = Mgr.BattleEnemy;
    }

    [Fact]
    public void WatchDataIsPlayedInSequenceAndStopsAtAGap()
    {
        var deal = Play(2, "Deal", 10);
        deal["cards"] = new List<object> {
            new Dictionary<string, object> { { "vid", 10 }, { "idx", 1 }, { "cardId", 100 } },
            new Dictionary<string, object> { { "vid", 20 }, { "idx", 2 }, { "cardId", 200 } },
        };
        // Seqs 3, 1, 2 and 5 are given out of order. The replay runs 1 BattleStart, 2 Deal and 3
        // Touch, then stops because 4 is absent, leaving the current number at 3 of 5.
        WatchRoom(Play(3, "Touch", 20), Play(1, "BattleStart", 10), deal, Play(5, "JudgeResult", 20));
        Engine.RunFrames(6);

        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.Contains(Server.Received, x => x.Key.Contains("watch"));
        var mgr = (NetworkWatchBattleMgr)Mgr;
        var received = mgr.GetNetworkBattleReceiver().Received;
        Assert.Equal(new[] { URI.BattleStart, URI.Deal, URI.Touch }, received.Select(r => r.Key));
        Assert.Equal(new[] { true, true, false }, received.Select(r => r.Value));
        Assert.Equal(3, mgr.WatchDataHandler.GetCurrentSequenceNumber());
        Assert.Equal(5, mgr.WatchDataHandler.GetWatchSequenceNum());
        var game = GameMgr.GetIns();
        // The Deal card for vid 10, the self viewer, becomes the player's first card, 100. The
        // card for vid 20 becomes the opponent's first card, 200.
        Assert.Equal(100, game.GetNetworkUserInfoData().SelfFirstCards.Single().CardId);
        Assert.Equal(200, game.GetNetworkUserInfoData().OppoFirstCards.Single().CardId);
    }

    [Fact]
    public void AWatchBattleLeftTakesNoMoreOfTheRoomsData()
    {
        WatchRoom(Play(1, "BattleStart", 10));
        Engine.RunFrames(6);
        // The receiver's list is taken before leaving. After BattleEnd returns to MyPage, a later
        // Deal with seq 2 is not added to it.
        var received = ((NetworkWatchBattleMgr)Mgr).GetNetworkBattleReceiver().Received;
        ((BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene()).BattleEnd(UIManager.ViewScene.MyPage, null, null);
        Engine.RunFrames(3);

        MyPageItemBattle.RoomConnectControllerInstance.NetworkAgent.Receive(new Dictionary<string, object> { { "uri", "Watch" }, { "playlist", new List<object> { Play(2, "Deal", 10) } } });
        Engine.RunFrames(6);
        Assert.Equal(new[] { URI.BattleStart }, received.Select(r => r.Key));
    }

    [Fact]
    public void WatcherSeesTheDetailOfAnOpponentsChoiceCardButCannotAct()
    {
        WatchRoom();
        var touch = Assert.IsType<WatchTouchControl>(Mgr.TouchControl);
        var choice = Card(Foe, Foe.PlayerBattleView.SelectCardList);

        // A touch on the collider of a card in the opponent's select list opens that card's detail
        // and processor. CanAttack stays false while notAttackFlag is set.
        touch.Touch(new RaycastHit { collider = choice.BattleCardView.Transform.Find("Collider").GetComponent<BoxCollider>() });

        Assert.Same(choice, touch.DetailCard);
        Assert.Same(choice, touch.CurrentProcessor.Card);
        Assert.False(touch.CanAttack);
        touch.notAttackFlag = false;
        Assert.True(touch.CanAttack);
    }

    [Fact]
    public void WatchTurnTimerNeverRunsOut()
    {
        WatchRoom();
        var timer = Assert.IsType<WatchTurnEndTimeController>(((BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene()).TurnEndTimeController);
        Engine.RunFrames(3);
        // Even an update past the whole turn time leaves RemainTime at TURN_TIME, and the turn is
        // not ended by time.
        timer.Update(TurnEndTimeController.TURN_TIME + 1f);

        Assert.Equal(TurnEndTimeController.TURN_TIME, timer.RemainTime);
        Assert.False(timer.IsTurnEndedByTime);
    }
}
