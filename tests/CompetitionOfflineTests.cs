/*
 * Exercises offline-competition features through the game's own UI objects: it runs frames with
 * Engine, clicks buttons, and checks widgets, server requests and dialogs. The constructor resets
 * the shared competition, comment-socket and overlay singletons, so each test starts in a battle
 * room that is neither joined nor watched and has no open comment socket. The comment-overlay
 * tests point DANMAKU_SERVER_URL at a local comment server and post through the overlay's buttons.
 * They then poll with RunUntilBack until the comment appears in the panel, and Sent decodes what
 * that server got. The other tests build one component alone and check its layout or data rules,
 * using the reflection accessor Get imported from CompetitionTests.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;
using Zenvalor;
using Xunit;
using static CompetitionTests;

/// <summary>Offline events: the comment overlay, date items, the race countdown, live entries, gatherings and rooms.</summary>
public class CompetitionOfflineTests : TestWorld
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this reset runs before each one; the
    /// singletons below outlive test instances and would otherwise carry state from the previous
    /// test.
    /// </summary>
    public CompetitionOfflineTests()
    {
        BuildGameManagers();
        OCFastCompetitionManager.GetInstance().RoomState = OCFastCompetitionManager.ERoomState.battle;
        OCFastCompetitionManager.GetInstance().IsJoined = false;
        OCFastCompetitionManager.GetInstance().IsWatchBattle = false;
        OCBattleDanmakuSocketManager.GetInstance().Close();
        // Clearing the instance here means the later NotNull check on it proves the watch flow
        // itself created the overlay.
        OCFastCompetitionDanmakuUI.Instance = null;
    }

    /// <summary>
    /// GetComponentsInChildren without the include-inactive flag returns only active labels, so a
    /// comment counts as shown only while its label is active; the check that "again" was never
    /// shown passes true instead, so it covers hidden labels too.
    /// </summary>
    static string[] Shown(OCFastCompetitionDanmakuUI ui)
    {
        return ui.DanmakuPanel.ObjNormalDanmakuParent.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
    }

    /// <summary>Runs frames while the comment socket's frames go to the comment server and back.</summary>
    static bool RunUntilBack(System.Func<bool> done)
    {
        // Gives up after 500 tries. Each try runs one frame and sleeps 5 ms, because the socket
        // round trip takes real time rather than frames. The last done() call reports the outcome
        // whether the loop ended on success or on the count.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame();
            // Without the sleep, 500 frames could pass in less time than the socket's network
            // round trip.
            System.Threading.Thread.Sleep(5);
        }
        return done();
    }

    static string[] Sent(GameServer.CommentServerStandIn comments)
    {
        // Each received frame is decoded as UTF-8 JSON and only its "content" string is kept, in
        // the order the server got the frames.
        return comments.Received.Select(b => (string)JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(b))["content"]).ToArray();
    }

    [Fact]
    public void HomeScreenWatchOpensTheCompetitionBattleWithTheCommentOverlayAndAPostedCommentComesBackFromTheServer()
    {
        using var server = new GameServer.GameServerStandIn();
        using var comments = new GameServer.CommentServerStandIn();
        // The URL is set before anything opens the comment socket, so the socket connects to this
        // local comment server.
        System.Environment.SetEnvironmentVariable("DANMAKU_SERVER_URL", comments.Url);
        OpenFlagMgr.Set(OpenFlagType.OC_FLAG, true);
        var item = (MyPageItemBattle)MyPageTests.OpenMyPage(server).MenuItems[0];

        // The room card's menu, its offline watch button, the room's ID and the watch button.
        item.CardPanelList[2].GetComponent<UIButton>().OnClick();
        var watchButton = Get<GameObject>(item, "_offlineWatchButton");
        Assert.True(watchButton.activeSelf);
        UIEventListener.Get(watchButton).onClick(watchButton);
        var view = Assert.IsType<OCFastCompetitionWatch>(UIManager.GetInstance().GetUiBaseOfCurrentScene());
        // Clicking watch with the ID field still empty must send no watch request, which the
        // assert after a few frames checks.
        Get<UIButton>(view, "_watchButton").OnClick();
        Engine.RunFrames(5);
        Assert.DoesNotContain(server.Received, r => r.Key == "open_room/watch_room_offline");
        // Writes straight into the private input of the ID field, then clicks watch again.
        Get<UIInput>(view.GetComponentInChildren<IDInput>(), "_input").value = "12345";
        Get<UIButton>(view, "_watchButton").OnClick();
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 120));
        // The body must contain the ID in quotes, so it is sent as a JSON string rather than a
        // number.
        Assert.Contains(server.Received, r => r.Key == "open_room/watch_room_offline" && r.Value.Contains("\"12345\""));
        Assert.False(UIManager.GetInstance().GetUiBaseOfCurrentScene().IsShowFooterMenu);

        // The room server's first watch data opens the battle, and the comment overlay over it.
        GameMgr.GetIns().GetNetworkUserInfoData().SetSelfInfo(new System.Collections.Generic.Dictionary<string, object> { { "viewer_id", 10 } }, false);
        // Feeds a Watch message with an empty playlist straight into the agent, as if the room
        // server had sent it; it is handled at once, since the scene is checked on the next line
        // with no frames run.
        MyPageItemBattle.RoomConnectControllerInstance.NetworkAgent.Receive(new System.Collections.Generic.Dictionary<string, object> { { "uri", "Watch" }, { "playlist", new System.Collections.Generic.List<object>() } });
        Assert.Equal(UIManager.ViewScene.Battle, UIManager.GetInstance().GetCurrentScene());
        Assert.NotNull(OCFastCompetitionDanmakuUI.Instance);
        var ui = OCFastCompetitionDanmakuUI.Instance.GetComponent<OCFastCompetitionDanmakuUI>();
        // The post below is only made once the socket manager reports that it is inside the
        // comment socket.
        Assert.True(RunUntilBack(() => OCBattleDanmakuSocketManager.GetInstance().IsInOCDanmakuSocket()));
        Engine.RunFrames(60); // the first post waits the send limit from the game's start

        UIEventListener.Get(ui.BtnShowInput).onClick(ui.BtnShowInput);
        ui.InputField.value = "hello";
        UIEventListener.Get(ui.BtnSend).onClick(ui.BtnSend);
        Assert.True(RunUntilBack(() => Shown(ui).Contains("hello")));
        // An exact one-element array means the server got exactly one frame for the single post.
        Assert.Equal(new[] { "hello" }, Sent(comments));
    }

    [Fact]
    public void CommentOverlaySendsAPostedCommentToThePanelAndRefusesASecondWithinTheSendLimit()
    {
        // With no comment socket open yet the overlay's post opens it and sends over it.
        using var comments = new GameServer.CommentServerStandIn();
        System.Environment.SetEnvironmentVariable("DANMAKU_SERVER_URL", comments.Url);
        // These frames run before the overlay loads, so the send limit counted from the game's
        // start has passed by the time of the first post.
        Engine.RunFrames(40);
        var ui = OCFastCompetitionDanmakuUI.LoadUI().GetComponent<OCFastCompetitionDanmakuUI>();
        Assert.False(ui.ObjInputArea.activeSelf);
        // The colour grid is filled when the overlay loads, with eight colour items.
        Assert.Equal(8, ui.GridColor.GetComponentsInChildren<OCColorItem>().Length);
        Engine.RunFrames(2);

        UIEventListener.Get(ui.BtnShowInput).onClick(ui.BtnShowInput);
        ui.InputField.value = "hello";
        UIEventListener.Get(ui.BtnSend).onClick(ui.BtnSend);
        // A post that is accepted clears the field and hides the input area.
        Assert.Equal("", ui.InputField.value);
        Assert.False(ui.ObjInputArea.activeSelf);

        ui.InputField.value = "again";
        UIEventListener.Get(ui.BtnSend).onClick(ui.BtnSend);
        // A second post within the send limit keeps its text in the field and raises the
        // Nt_Offline_138 dialog instead of sending.
        Assert.Equal("again", ui.InputField.value);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Text == "Nt_Offline_138");

        Assert.True(RunUntilBack(() => Shown(ui).Contains("hello")));
        Assert.DoesNotContain(ui.DanmakuPanel.ObjNormalDanmakuParent.GetComponentsInChildren<UILabel>(true), l => l.text == "again");
        Assert.Equal(new[] { "hello" }, Sent(comments));
    }

    [Fact]
    public void DateItemScrollsOneCellAClickAndStopsAtTheLastTwoCells()
    {
        var item = new GameObject("Date").AddComponent<OCFastCompetitionDateItem>();
        // With 100-wide cells, each right click moves the grid by -100: 0 to -100 to -200 over the
        // 10 frames after each click.
        item.gridScroll.cellWidth = 100;
        // With 4 cells the grid stops after two clicks, at -200, once the last two cells are in
        // view; the right button then hides.
        item.init("10/1", 4);
        // At the start position there is nothing to the left, so the left button stays hidden
        // until the first scroll.
        Assert.False(item.leftButton.activeSelf);
        UIEventListener.Get(item.rightButton).onClick(item.rightButton);
        Engine.RunFrames(10);
        Assert.Equal(-100f, item.gridScroll.transform.localPosition.x, 3);
        Assert.True(item.leftButton.activeSelf);
        UIEventListener.Get(item.rightButton).onClick(item.rightButton);
        Engine.RunFrames(10);
        Assert.Equal(-200f, item.gridScroll.transform.localPosition.x, 3);
        Assert.False(item.rightButton.activeSelf);
    }

    [Fact]
    public void OfflineRaceCardCountsDownToTheStartEverySecond()
    {
        // The arena tab, whose reply has the race taking entries for an hour.
        using var server = new GameServer.GameServerStandIn();
        var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.Arena);
        var arena = (MyPageItemArena)menu.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
        Engine.RunUntil(() => arena.IsArenaDataLoaded, 120);
        // The same race object the panel reads, so changing its state below changes what the panel
        // shows.
        var race = Data.ArenaData.OfflineRaceData;
        var panel = Get<OfflineRaceCardPanel>(arena, "_offlineRaceCardPanel");
        Engine.RunFrames(2);
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(panel.CType1.activeSelf);
        // The arena reply has the race taking entries for an hour, which shows as 1:00:00.
        Assert.Equal("1:00:00", panel.texTime.text);
        // 480 frames at the engine's 30 frames a second are 16 seconds, so 1:00:00 minus 16 s
        // gives the 0:59:44 checked next.
        Engine.RunFrames(30 * 16);
        Assert.Equal("0:59:44", panel.texTime.text);
        race.RaceState = ArenaOfflineRaceData.eOfflineRaceState.Finish;
        // 31 frames, just over one second, let the next per-second update see the Finish state and
        // switch CType1 for CType2.
        Engine.RunFrames(31);
        Assert.False(panel.CType1.activeSelf);
        Assert.True(panel.CType2.activeSelf);
    }

    [Fact]
    public void LiveRecordShowsOnlyTheOpenedChannelsAndTheBottomForWebChannels()
    {
        // Only the CC channel flag is on among the four.
        foreach (var flag in new[] { OpenFlagType.LIVE_CC_FLAG, OpenFlagType.LIVE_DOUYU_FLAG, OpenFlagType.LIVE_HUYA_FLAG, OpenFlagType.LIVE_PANDA_FLAG })
            OpenFlagMgr.Set(flag, flag == OpenFlagType.LIVE_CC_FLAG);
        var live = new GameObject("Live").AddComponent<LiveRecordDialog>();
        Engine.RunFrames(1);
        Assert.True(Get<UIButton>(live, "m_btnCC").gameObject.activeSelf);
        Assert.False(Get<UIButton>(live, "m_btnDouyu").gameObject.activeSelf);
        // With only CC open, the bottom part stays hidden.
        Assert.False(Get<GameObject>(live, "m_BottomObj").activeSelf);

        // Turning Huya on as well makes the next dialog show its bottom part.
        OpenFlagMgr.Set(OpenFlagType.LIVE_HUYA_FLAG, true);
        var live2 = new GameObject("Live2").AddComponent<LiveRecordDialog>();
        var dialog = UIManager.GetInstance().CreateDialogClose();
        // The dialog is given its base dialog before its first frame runs.
        live2.SetBaseDialog(dialog);
        Engine.RunFrames(1);
        Assert.True(Get<GameObject>(live2, "m_BottomObj").activeSelf);
        // The Douyu button is clicked even though its flag is off, and the web view's last URL
        // must become the key Nt_Url_014.
        Get<UIButton>(live2, "m_btnDouyu").OnClick();
        Assert.Equal("Nt_Url_014", UIManager.GetInstance().WebViewHelper.LastUrl);
    }

    [Fact]
    public void GatheringRuleReadsTheServersRoomAndKeepsItsSettingsForTheNextGathering()
    {
        var data = JsonMapper.ToObject("{\"battle_type\":3,\"deck_format\":4,\"battle_rule\":1,\"join_member_limit\":8,\"is_master_joined\":1,\"watch_type\":2,\"gathering_type\":2}");
        // The second object gives format 2 and is_reset 1; the checks that follow read IsReset
        // from it and the watch setting from watch_type 2.
        var rule = new GatheringRule(data, JsonMapper.ToObject("{\"format\":2,\"is_reset\":1}"));
        Assert.True(rule.IsEntryDeckOnly);
        Assert.True(rule.IsTournament);
        Assert.True(rule.IsReset);
        Assert.Equal(GatheringRule.eWatchSetting.ALL_MEMBER, rule.WatchSetting);

        // A saved crossover gathering outside the crossover period (crossover/info opens none) comes back as rotation.
        rule.SaveToPlayerPrefs();
        var loaded = new GatheringRule();
        loaded.LoadFromPlayerPrefs();
        Assert.Equal(Format.Rotation, loaded.BattleParameterInstance.DeckFormat);
        // join_member_limit 8 survives the save and load as MaxMember.
        Assert.Equal(8, loaded.MaxMember);
        Assert.Equal(GatheringRule.eTournamentType.DOUBLE_ELIMINATION, loaded.TournamentType);
    }

    [Fact]
    public void GatheringUserInfoListsItsArtWithTheRankPaddedAndNoFlagWithoutCountry()
    {
        // The emblem 30 goes into Emblem/S/30, the rank 7 is padded to two digits as
        // RankIcon/S/07, and 2 is kept as is; the empty string argument gives no country texture.
        var info = new GatheringUserInfo(1, "p", 30, "", 7, 2, false, 0);
        Assert.Equal(new[] { "Emblem/S/30", "RankIcon/S/07", "2" }, info.GetUserAssetPathList());
        Assert.Null(info.GetUserCountryTexture());
    }

    [Fact]
    public void RoomRootPutsTheTournamentLayoutUnderAConventionBestOfThreeAndStartsIt()
    {
        // The controller must be set before the scene change, since the room root reads Bo3 and
        // IsConvention from it to pick the tournament prefab.
        RoomBase.ConnectController = new RoomConnectController
        {
            BattleParameterInstance = new BattleParameter(NetworkDefine.ServerBattleType.Room, Format.Rotation, TwoPickFormat.None, RoomConnectController.BattleRule.Bo3),
            IsConvention = true,
        };
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Room);
        var room = RoomBase.GetInstance();
        // Spaces are stripped from the instance name before it is compared with the prefab's clone
        // name.
        Assert.Equal("_roomTournamentPrefab(Clone)", room.name.Replace(" ", ""));
        Assert.True(room.IsInitialized);

        // With no controller, the same scene change creates no room instance and at least one
        // dialog is shown instead.
        RoomBase.ConnectController = null;
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Room);
        Assert.Null(RoomBase.GetInstance());
        Assert.NotEmpty(Object.FindObjectsOfType<DialogBase>());
    }

    [Fact]
    public void RoomResultDeckItemShowsTheMatchAndReportsItsIndexWhenClicked()
    {
        var root = new GameObject("Room").AddComponent<RoomBase>();
        root.InitializeRoot(null);
        // The root's two-pick sleeve id is set before the item is initialized; the item's deck
        // view then reports sleeve 9.
        root.SelfSleeveIdForTwoPick = 9;
        var item = new GameObject("Item").AddComponent<RoomResultDeckListItem>();
        Get<DeckUI>(item, "_prefabDeckUI").gameObject.SetActive(true);
        int clicked = -1;
        // Index 1 and a win: the callback stores the index it is given, so the click below must
        // report 1.
        item.Initialize(1, new RoomTwoPickMultiDeckInfo.DeckResultInfo { _classId = 2, _opponentClassId = 3, _isWin = true, _skinId = 4 }, i => clicked = i);
        Assert.Equal("RoomBattle_0130", Get<UILabel>(item, "_noLabel").text);
        Assert.True(Get<GameObject>(item, "_resultWinObj").activeSelf);
        Assert.False(Get<GameObject>(item, "_resultLoseObj").activeSelf);
        var deckUI = Get<DeckUI>(item, "_deckUI");
        Assert.Equal(9, deckUI.Deck.GetDeckSleeveID());
        UIEventListener.Get(deckUI.gameObject).onClick(deckUI.gameObject);
        Assert.Equal(1, clicked);
    }
}
