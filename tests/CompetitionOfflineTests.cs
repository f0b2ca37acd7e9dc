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
    public CompetitionOfflineTests()
    {
        BuildGameManagers();
        OCFastCompetitionManager.GetInstance().RoomState = OCFastCompetitionManager.ERoomState.battle;
        OCFastCompetitionManager.GetInstance().IsJoined = false;
        OCFastCompetitionManager.GetInstance().IsWatchBattle = false;
        OCBattleDanmakuSocketManager.GetInstance().IsConnected = false;
        OCFastCompetitionDanmakuUI.Instance = null;
    }

    [Fact]
    public void CommentOverlaySendsAPostedCommentToThePanelAndRefusesASecondWithinTheSendLimit()
    {
        Engine.RunFrames(40);
        var ui = OCFastCompetitionDanmakuUI.LoadUI().GetComponent<OCFastCompetitionDanmakuUI>();
        Assert.False(ui.ObjInputArea.activeSelf);
        Assert.Equal(8, ui.GridColor.GetComponentsInChildren<OCColorItem>().Length);
        Engine.RunFrames(2);

        UIEventListener.Get(ui.BtnShowInput).onClick(ui.BtnShowInput);
        ui.InputField.value = "hello";
        UIEventListener.Get(ui.BtnSend).onClick(ui.BtnSend);
        Assert.Equal("", ui.InputField.value);
        Assert.False(ui.ObjInputArea.activeSelf);

        ui.InputField.value = "again";
        UIEventListener.Get(ui.BtnSend).onClick(ui.BtnSend);
        Assert.Equal("again", ui.InputField.value);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Text == "Nt_Offline_138");

        // A comment waits up to its random delay before it runs across.
        Engine.RunUntil(() => ui.DanmakuPanel.ObjNormalDanmakuParent.GetComponentsInChildren<UILabel>().Any(l => l.text == "hello"), 300);
        Assert.Contains(ui.DanmakuPanel.ObjNormalDanmakuParent.GetComponentsInChildren<UILabel>(), l => l.text == "hello");
        Assert.DoesNotContain(ui.DanmakuPanel.ObjNormalDanmakuParent.GetComponentsInChildren<UILabel>(true), l => l.text == "again");
    }

    [Fact]
    public void DateItemScrollsOneCellAClickAndStopsAtTheLastTwoCells()
    {
        var item = new GameObject("Date").AddComponent<OCFastCompetitionDateItem>();
        item.gridScroll.cellWidth = 100;
        item.init("10/1", 4);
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
        var race = Data.ArenaData.OfflineRaceData;
        var panel = Get<OfflineRaceCardPanel>(arena, "_offlineRaceCardPanel");
        Engine.RunFrames(2);
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(panel.CType1.activeSelf);
        Assert.Equal("1:00:00", panel.texTime.text);
        Engine.RunFrames(30 * 16);
        Assert.Equal("0:59:44", panel.texTime.text);
        race.RaceState = ArenaOfflineRaceData.eOfflineRaceState.Finish;
        Engine.RunFrames(31);
        Assert.False(panel.CType1.activeSelf);
        Assert.True(panel.CType2.activeSelf);
    }

    [Fact]
    public void LiveRecordShowsOnlyTheOpenedChannelsAndTheBottomForWebChannels()
    {
        foreach (var flag in new[] { OpenFlagType.LIVE_CC_FLAG, OpenFlagType.LIVE_DOUYU_FLAG, OpenFlagType.LIVE_HUYA_FLAG, OpenFlagType.LIVE_PANDA_FLAG })
            OpenFlagMgr.Set(flag, flag == OpenFlagType.LIVE_CC_FLAG);
        var live = new GameObject("Live").AddComponent<LiveRecordDialog>();
        Engine.RunFrames(1);
        Assert.True(Get<UIButton>(live, "m_btnCC").gameObject.activeSelf);
        Assert.False(Get<UIButton>(live, "m_btnDouyu").gameObject.activeSelf);
        Assert.False(Get<GameObject>(live, "m_BottomObj").activeSelf);

        OpenFlagMgr.Set(OpenFlagType.LIVE_HUYA_FLAG, true);
        var live2 = new GameObject("Live2").AddComponent<LiveRecordDialog>();
        var dialog = UIManager.GetInstance().CreateDialogClose();
        live2.SetBaseDialog(dialog);
        Engine.RunFrames(1);
        Assert.True(Get<GameObject>(live2, "m_BottomObj").activeSelf);
        Get<UIButton>(live2, "m_btnDouyu").OnClick();
        Assert.Equal("Nt_Url_014", UIManager.GetInstance().WebViewHelper.LastUrl);
    }

    [Fact]
    public void GatheringRuleReadsTheServersRoomAndKeepsItsSettingsForTheNextGathering()
    {
        var data = JsonMapper.ToObject("{\"battle_type\":3,\"deck_format\":4,\"battle_rule\":1,\"join_member_limit\":8,\"is_master_joined\":1,\"watch_type\":2,\"gathering_type\":2}");
        var rule = new GatheringRule(data, JsonMapper.ToObject("{\"format\":2,\"is_reset\":1}"));
        Assert.True(rule.IsEntryDeckOnly);
        Assert.True(rule.IsTournament);
        Assert.True(rule.IsReset);
        Assert.Equal(GatheringRule.eWatchSetting.ALL_MEMBER, rule.WatchSetting);

        // A saved crossover gathering outside the crossover period comes back as rotation.
        Data.Crossover.IsWithinGatheringPeriod = false;
        rule.SaveToPlayerPrefs();
        var loaded = new GatheringRule();
        loaded.LoadFromPlayerPrefs();
        Assert.Equal(Format.Rotation, loaded.BattleParameterInstance.DeckFormat);
        Assert.Equal(8, loaded.MaxMember);
        Assert.Equal(GatheringRule.eTournamentType.DOUBLE_ELIMINATION, loaded.TournamentType);
    }

    [Fact]
    public void GatheringUserInfoListsItsArtWithTheRankPaddedAndNoFlagWithoutCountry()
    {
        var info = new GatheringUserInfo(1, "p", 30, "", 7, 2, false, 0);
        Assert.Equal(new[] { "Emblem/S/30", "RankIcon/S/07", "2" }, info.GetUserAssetPathList());
        Assert.Null(info.GetUserCountryTexture());
    }

    [Fact]
    public void RoomRootPutsTheTournamentLayoutUnderAConventionBestOfThreeAndStartsIt()
    {
        RoomBase.ConnectController = new RoomConnectController
        {
            BattleParameterInstance = new BattleParameter(NetworkDefine.ServerBattleType.Room, Format.Rotation, TwoPickFormat.None, RoomConnectController.BattleRule.Bo3),
            IsConvention = true,
        };
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Room);
        var room = RoomBase.GetInstance();
        Assert.Equal("_roomTournamentPrefab(Clone)", room.name.Replace(" ", ""));
        Assert.True(room.IsInitialized);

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
        root.SelfSleeveIdForTwoPick = 9;
        var item = new GameObject("Item").AddComponent<RoomResultDeckListItem>();
        Get<DeckUI>(item, "_prefabDeckUI").gameObject.SetActive(true);
        int clicked = -1;
        item.Initialize(1, new RoomTwoPickMultiDeckInfo.DeckResultInfo { _classId = 2, _opponentClassId = 3, _isWin = true, _skinId = 4 }, i => clicked = i);
        Assert.Equal("RoomBattle_0130", Get<UILabel>(item, "_noLabel").text);
        Assert.True(Get<GameObject>(item, "_resultWinObj").activeSelf);
        Assert.False(Get<GameObject>(item, "_resultLoseObj").activeSelf);
        var deckUI = Get<DeckUI>(item, "_deckUI");
        Assert.Equal(9, deckUI.Deck.GetDeckSleeveID());
        UIEventListener.Get(deckUI.gameObject).onClick(deckUI.gameObject);
        Assert.Equal(1, clicked);
    }

    [Fact]
    public void SignUpFormSendsTheVisitorsDetailsForTheRaceAndShowsARefusalsMessage()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            Cute.CustomPreference.SetApplicationServerURL(server.Url);
            new GameObject("NetworkManager").AddComponent<Cute.NetworkManager>();
            Data.ArenaData.OfflineRaceData.OfflineId = 4;
            // The activity match screen's entry root, which holds the form (that screen has no opener yet).
            var root = new GameObject("OfflineRaceEntry");
            root.SetActive(false);
            var form = root.AddComponent<OfflineSignUpForm>();
            Get<UIInput>(form, "_mobileNumberInput").value = "100";
            Get<UIInput>(form, "_smsCodeInput").value = "2";
            Get<UIInput>(form, "_nameInput").value = "N";
            Get<UIInput>(form, "_addressInput").value = "A";
            bool finished = false;
            server.Put("offline_signup/signup", "{\"data_headers\":{\"result_code\":98402},\"data\":{\"err_msg\":\"full\"}}");

            UIManager.GetInstance().CheckSignUp(root, "Nt_Arena_OfflineRace_009", () => finished = true);
            Assert.True(root.activeSelf);
            var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Nt_Arena_OfflineRace_009");
            dialog.OnClickButton(0);
            Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Text == "full"), 100);
            Assert.False(finished);
            var sent = JsonMapper.ToObject(server.Received.Single(r => r.Key == "offline_signup/signup").Value);
            Assert.Equal(4, (int)sent["offline_id"]);
            Assert.Equal("100", (string)sent["mobile_number"]);

            server.Put("offline_signup/signup", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
            dialog.OnClickButton(0);
            Engine.RunUntil(() => finished, 100);
            Assert.False(root.activeSelf);
        }
    }
}
