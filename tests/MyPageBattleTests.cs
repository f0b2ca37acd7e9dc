/*
 * Exercises the home screen's battle item through its card panels: free match (0), rank match (1)
 * and room (2). Tests either open the home screen directly with OpenMyPage, or boot the whole
 * program with BootToBattleItem, which also sets a deck/info reply for one format. Server replies
 * are changed with Put before the step that reads them. Private fields of the item and of its
 * nested rank match layouts are read by reflection through Get. A started match is recognised by
 * its single matching request with deck 7 and by the move to the battle scene.
 */
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.RoomMatch;
using Xunit;

/// <summary>The home screen's battle item: laid out from the home screen's data, its rank match layouts and the room it makes.</summary>
public class MyPageBattleTests : TestWorld
{
    /// <summary>
    /// Walks from the object's own type up through its base types, because GetField on a type does
    /// not return private fields declared in a base class. The first match wins, so a subclass's
    /// field is taken over a base one of the same name. No match throws MissingFieldException with
    /// the name.
    /// </summary>
    static object Get(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(target);
        }
        throw new System.MissingFieldException(field);
    }

    /// <summary>
    /// Casts the found value, so a field of another type throws InvalidCastException here rather
    /// than later in the test.
    /// </summary>
    internal static T Get<T>(object target, string field) => (T)Get(target, field);

    static MyPageItemBattle OpenMyPage(GameServerStandIn server)
    {
        // The rank list and the home screen notifications are static, so they are reset before the
        // home screen opens. Five frames run before item 0 is returned as the battle item.
        PlayerStaticData.UserRankList.Clear();
        Data.MyPageNotifications = new MyPageNotifications();
        var menu = MyPageTests.OpenMyPage(server);
        Engine.RunFrames(5);
        return (MyPageItemBattle)menu.MenuItems[0];
    }

    [Fact]
    public void BattleItemLaysOutItsCardsWithTheRankIcons()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenMyPage(server);
            // The layouts object is read from the item, and its own fields are read with a second
            // Get.
            var layouts = Get(item, "_rankMatchLayouts");

            Assert.True(item.gameObject.activeSelf);
            Assert.All(item.CardPanelList, p => Assert.True(p.gameObject.activeSelf));
            Assert.Equal("12", Get<UITexture>(layouts, "RotationRankTexture").mainTexture.name);
            Assert.Equal("03", Get<UITexture>(layouts, "UnlimitedRankTexture").mainTexture.name);
            Assert.Equal("00", Get<UITexture>(layouts, "CrossoverRankTexture").mainTexture.name);
        }
    }

    /// <summary>The program from its boot to the home screen, its battle item shown, with a complete deck of the format.</summary>
    static MyPageItemBattle BootToBattleItem(GameServerStandIn server, Format deckFormat)
    {
        // The SoroPlay first tips are marked finished and the deck reply is set before booting, so
        // both are in place when the home screen loads.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        server.Put("deck/info", ViewsTests.DeckInfo(deckFormat));
        Assert.True(BootToHome(server));
        return (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
    }

    /// <summary>The deck of the list the format button opened, chosen; the matching of path is sent with it and the battle opens.</summary>
    static void AssertTheMatchStartsWithTheDeck(GameServerStandIn server, string path)
    {
        // ChooseTheDeck picks a deck in the list the format button opened. Exactly one request is
        // then expected on the path, carrying deck_no 7, before the battle scene opens within 300
        // frames.
        ViewsTests.ChooseTheDeck();
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == path), 300));
        Assert.Equal(7, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == path).Value)["deck_no"]);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
    }

    [Fact]
    public void RankMatchInTheShippedCrossoverPeriodShowsAllRowsAndTheRewardAndItsCrossoverRowMatches()
    {
        using (var server = new GameServerStandIn())
        {
            var item = BootToBattleItem(server, Format.Crossover);

            // Panel 1 opens the rank match rows. In the crossover period the crossover and reward
            // buttons show, the reward sits at (381, -190), the rows are 131 high and the free
            // match panel is hidden.
            item.CardPanelList[1].GetComponent<UIButton>().OnClick();
            var layouts = Get(item, "_rankMatchLayouts");
            var crossover = Get<UIButton>(layouts, "CrossoverButton");
            Assert.True(crossover.gameObject.activeSelf);
            var reward = Get<UIButton>(layouts, "WinRewardButton");
            Assert.True(reward.gameObject.activeSelf);
            Assert.Equal(new Vector3(381f, -190f, 0f), reward.transform.localPosition);
            Assert.Equal(131f, Get<UIGrid>(item, "_rankMatchGrid").cellHeight);
            Assert.False(item.CardPanelList[0].gameObject.activeSelf);

            crossover.OnClick();
            // The crossover button asks for decks of its format: the last deck/info request
            // carries deck_format 4.
            Assert.Contains("\"deck_format\":4", server.Received.Last(r => r.Key == "deck/info").Value);
            AssertTheMatchStartsWithTheDeck(server, "crossover_rank_battle/do_matching");
            Assert.Equal(DataMgr.BattleType.RankBattle, GameMgr.GetIns().GetDataMgr().m_BattleType);
        }
    }

    /// <summary>
    /// Each row pairs a format with its free match button field and the matching path that must be
    /// used. The pre-release appeal shows while these free matches are open.
    /// </summary>
    [Theory]
    [InlineData(Format.Crossover, "_crossoverFreeMatchButton", "crossover_free_battle/do_matching")]
    [InlineData(Format.PreRotation, "_preReleaseFreeMatchButton", "pre_rotation_free_battle/do_matching")]
    public void FreeMatchButtonsTheShippedRepliesOpenMatchInTheirFormat(Format format, string button, string path)
    {
        using (var server = new GameServerStandIn())
        {
            var item = BootToBattleItem(server, format);
            Assert.True(Get<GameObject>(item, "_freeMatchPreReleaseApeal").activeSelf);

            item.CardPanelList[0].GetComponent<UIButton>().OnClick();
            var formatButton = Get<UIButton>(item, button);
            Assert.True(formatButton.gameObject.activeSelf);
            formatButton.OnClick();

            AssertTheMatchStartsWithTheDeck(server, path);
            Assert.Equal(DataMgr.BattleType.FreeBattle, GameMgr.GetIns().GetDataMgr().m_BattleType);
            Assert.Equal(format, Data.CurrentFormat);
        }
    }

    [Fact]
    public void ClosedPeriodsHideTheirMatchesAndADrawCampaignShowsItsEndTimeWithoutTheOfflineNotice()
    {
        using (var server = new GameServerStandIn())
        {
            // The shipped replies are edited by exact text replacement. Both crossover periods are
            // closed, free match is disabled, the offline flag is swapped for a lottery campaign
            // with a start and end time, and the normal rule list is emptied. string.Replace
            // changes nothing when the text is not found, so a change in the shipped reply's
            // formatting would leave that part as it was.
            server.Put("crossover/info", ShippedReply("crossover/info").Replace("\"is_within_free_match_period\":1", "\"is_within_free_match_period\":0")
                .Replace("\"is_within_rank_match_period\":1", "\"is_within_rank_match_period\":0"));
            server.Put("mypage/index", ShippedReply("mypage/index").Replace("\"is_enable_free_match\":1", "\"is_enable_free_match\":0")
                .Replace("\"is_offline_flag\":1", "\"lottery_campaign\":{\"start_time\":\"2000-01-01 00:00:00\",\"end_time\":\"2100-01-01 00:00:00\"}")
                .Replace("\"normal_rule_format_list\":[{\"deck_format\":6,\"end_time\":\"2030-01-01 00:00:00\"}]", "\"normal_rule_format_list\":[]"));
            var item = BootToBattleItem(server, Format.Crossover);
            // The campaign root and its end time show, while the offline notice label and the
            // pre-release appeal are hidden.
            Assert.True(Get<GameObject>(item, "_roomCampaignRoot").activeSelf);
            Assert.True(Get<UILabel>(item, "_roomCampaignEndTime").gameObject.activeSelf);
            Assert.False(Get<UILabel>(item, "_ntInfoLabel").gameObject.activeSelf);
            Assert.False(Get<GameObject>(item, "_freeMatchPreReleaseApeal").activeSelf);

            // With the other free match buttons hidden, the rotation button sits at y 57. The top
            // bar's back button leaves the panel, so the rank panel can be opened and its
            // crossover button found hidden.
            item.CardPanelList[0].GetComponent<UIButton>().OnClick();
            Assert.False(Get<UIButton>(item, "_preReleaseFreeMatchButton").gameObject.activeSelf);
            Assert.False(Get<UIButton>(item, "_crossoverFreeMatchButton").gameObject.activeSelf);
            Assert.Equal(57f, Get<UIButton>(item, "_rotationButtonFreeMatch").transform.localPosition.y);
            MyPageMenu.Instance.TopBar.BackButton.gameObject.SendMessage("OnClick");
            item.CardPanelList[1].GetComponent<UIButton>().OnClick();
            Assert.False(Get<UIButton>(Get(item, "_rankMatchLayouts"), "CrossoverButton").gameObject.activeSelf);
        }
    }

    [Fact]
    public void RoomCreateSendsTheLastRuleAndAFailedJoinKeepsTheMenu()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenMyPage(server);
            // The format key is removed and then set through the wrapper, and the last rule is set
            // to Bo3. create_room answers with result code 201.
            PlayerPrefs.DeleteKey(PlayerPrefsWrapper.ROOM_MATCH_FORMAT);
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.ROOM_MATCH_FORMAT, (int)Format.Unlimited);
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE, (int)RoomConnectController.BattleRule.Bo3);
            server.Put("open_room/create_room", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");

            // Panel 2 opens the room menu. Create, then normal battle, opens the rule dialog,
            // whose first button confirms. Twenty frames then let the request and its reply pass.
            item.CardPanelList[2].GetComponent<UIButton>().OnClick();
            Get<UIButton>(item, "_roomCreateButton").OnClick();
            Get<UIButton>(item, "_roomCreateNormalBattleButton").OnClick();
            var dialog = Object.FindObjectOfType<RoomRuleSelectDialog>();
            dialog.Dialog.ClickButton(0);
            Engine.RunFrames(20);

            // Matched by suffix, so the key may carry a prefix. The last create request carries
            // the stored rule and format. The connection then ends in Error, the scene stays on
            // the home screen and its refresh task is not stopped.
            var sent = System.Linq.Enumerable.Last(server.Received, r => r.Key.EndsWith("open_room/create_room")).Value;
            Assert.Contains("\"battle_rule\":1", sent);
            Assert.Contains("\"deck_format\":1", sent);
            Assert.Equal(RoomConnectController.ResultType.Error, MyPageItemBattle.RoomConnectControllerInstance.ConnectRoomResultType);
            Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
            Assert.False(item.IsStopSendMyPageRefreshTask());
        }
    }

    [Fact]
    public void TheRoomIdDialogJoinsOnlyATypedRoomWhoseScreenHasItsLayoutAndLeavesItAfterAsking()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenMyPage(server);
            item.CardPanelList[2].GetComponent<UIButton>().OnClick();
            Get<UIButton>(item, "_roomJoinButton").OnClick();
            // The shipped invites open the join menu with invites, whose ID button asks for the room.
            Get<UIButton>(item, "_roomIdInputButtonInInvite").OnClick();
            var input = Object.FindObjectOfType<IDInput>();
            var dialog = input.GetComponentInParent<DialogBase>();

            // With the ID field empty, the join button is disabled and clicking it sends no
            // open_room request. Once an ID is typed into the private _input, the same click
            // enters the room.
            Assert.False(dialog.button1.isEnabled);
            dialog.ClickButton(0);
            Engine.RunFrames(5);
            Assert.DoesNotContain(server.Received, r => r.Key.StartsWith("open_room/"));

            Get<UIInput>(input, "_input").value = "12345";
            Assert.True(dialog.button1.isEnabled);
            dialog.ClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 60));
            // Exactly one enter_room request is sent, with the room ID as a string.
            Assert.Contains("\"room_id\":\"12345\"", server.Received.Single(r => r.Key == "open_room/enter_room").Value);
            // The single match layout, started, with the room's top bar.
            var room = RoomBase.GetInstance();
            // Spaces are removed from the object's name before it is compared with the single deck
            // prefab's clone name.
            Assert.Equal("_roomSingleDeckPrefab(Clone)", room.name.Replace(" ", ""));
            Assert.True(room.IsInitialized);

            // The dialogs already open are recorded, so Except finds the single leave question the
            // back press opens. Its first button leaves: the room agent emits exactly one Leave,
            // and the static connection controller is cleared.
            var before = Object.FindObjectsOfType<DialogBase>();
            room.GetComponentInChildren<TopBar>().BackButton.gameObject.SendMessage("OnClick");
            Object.FindObjectsOfType<DialogBase>().Except(before).Single().ClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.MyPage), 60));
            Assert.Equal("Leave", MyPageItemBattle.RoomConnectControllerInstance.NetworkAgent.Emitted.Single().Key);
            Assert.Null(RoomBase.ConnectController);
        }
    }

    // A dialog's buttons take their clicks: the battle item's tips close on theirs; the room ID's join button presses
    // nothing until an ID is typed; the room's leave question stays in the room on its cancel and leaves on its OK; a
    // room that could not be made shows an error whose OK closes it.
    [Fact]
    public void DialogButtonsArePressedByTheirClicksAndADisabledOneByNone()
    {
        using (var server = new GameServerStandIn())
        {
            var item = BootToBattleItem(server, Format.Rotation);
            // Booting leaves exactly one dialog, the battle item's tips, which its button1 closes
            // within a frame.
            Object.FindObjectsOfType<DialogBase>().Single().button1.gameObject.SendMessage("OnClick");
            Engine.Frame();
            Assert.Empty(Object.FindObjectsOfType<DialogBase>());

            // Clicks here are sent as OnClick messages to the objects, rather than by calling
            // UIButton.OnClick as the tests above do.
            item.CardPanelList[2].gameObject.SendMessage("OnClick");
            Get<UIButton>(item, "_roomJoinButton").gameObject.SendMessage("OnClick");
            Get<UIButton>(item, "_roomIdInputButtonInInvite").gameObject.SendMessage("OnClick");
            var input = Object.FindObjectOfType<IDInput>();
            var join = input.GetComponentInParent<DialogBase>();
            // The join dialog's button1 is pressed before an ID is typed, and no enter_room
            // follows. After typing, the same message enters the room.
            join.button1.gameObject.SendMessage("OnClick");
            Engine.RunFrames(5);
            Assert.DoesNotContain(server.Received, r => r.Key == "open_room/enter_room");
            Get<UIInput>(input, "_input").value = "12345";
            join.button1.gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 60));

            var back = RoomBase.GetInstance().GetComponentInChildren<TopBar>().BackButton.gameObject;
            back.SendMessage("OnClick");
            // The leave question has no third button. button2 cancels, closing it while the
            // connection controller stays. A second back press, answered with button1, returns
            // home.
            var leave = Object.FindObjectsOfType<DialogBase>().Single();
            Assert.False(leave.button3.gameObject.activeSelf);
            leave.button2.gameObject.SendMessage("OnClick");
            Engine.Frame();
            Assert.Empty(Object.FindObjectsOfType<DialogBase>());
            Assert.NotNull(RoomBase.ConnectController);
            back.SendMessage("OnClick");
            Object.FindObjectsOfType<DialogBase>().Single().button1.gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(AtHome, 60));

            server.Put("open_room/create_room", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");
            // The battle item is read from the menu again after the return home instead of reusing
            // the earlier reference.
            item = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
            item.CardPanelList[2].gameObject.SendMessage("OnClick");
            Get<UIButton>(item, "_roomCreateButton").gameObject.SendMessage("OnClick");
            Get<UIButton>(item, "_roomCreateNormalBattleButton").gameObject.SendMessage("OnClick");
            Object.FindObjectOfType<RoomRuleSelectDialog>().Dialog.button1.gameObject.SendMessage("OnClick");
            DialogBase error = null;
            // The lambda keeps the dialog it finds so it can be pressed after the wait. This is
            // the error shown for the 201 result, with the text Error_0201.
            Assert.True(Engine.RunUntil(() => (error = Object.FindObjectsOfType<DialogBase>().SingleOrDefault(d => d.Text == "Error_0201")) != null, 60));
            error.button1.gameObject.SendMessage("OnClick");
            Engine.Frame();
            Assert.Empty(Object.FindObjectsOfType<DialogBase>());
        }
    }

    // The free match's deck list opened by clicks from the battle item, its deck tapped once: the decision dialog.
    static DialogBase TapTheFreeMatchDeck(MyPageItemBattle item)
    {
        item.CardPanelList[0].gameObject.SendMessage("OnClick");
        Get<UIButton>(item, "_rotationButtonFreeMatch").gameObject.SendMessage("OnClick");
        return ViewsTests.TapTheDeck();
    }

    // The decision and the deck list closed by their close buttons leave the home screen, from which the list opens again and a match starts.
    [Fact]
    public void TheDecisionAndTheDeckListClosedThenAMatchStarts()
    {
        using (var server = new GameServerStandIn())
        {
            var item = BootToBattleItem(server, Format.Rotation);
            // The decision dialog is closed first, which leaves the deck list. The close button of
            // the list's own dialog then returns to the home screen with neither UI left.
            TapTheFreeMatchDeck(item).closeButton.gameObject.SendMessage("OnClick");
            Engine.RunFrames(2);
            Assert.Empty(Object.FindObjectsOfType<DeckDecisionUI>());
            Object.FindObjectsOfType<DeckSelectUI>().Single().GetComponentInParent<DialogBase>().closeButton.gameObject.SendMessage("OnClick");
            Engine.RunFrames(2);
            Assert.Empty(Object.FindObjectsOfType<DeckSelectUI>());
            Assert.True(AtHome());

            // Deciding after reopening the list starts exactly one rotation free match.
            TapTheFreeMatchDeck(item).button1.gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
            Assert.Single(server.Received, r => r.Key == "rotation_free_battle/do_matching");
        }
    }

    // One tap on a deck of the free match's list opens one decision dialog, whose decide button's click starts one match.
    [Fact]
    public void ADeckTappedOnceIsDecidedOnce()
    {
        using (var server = new GameServerStandIn())
        {
            var item = BootToBattleItem(server, Format.Rotation);
            var decision = TapTheFreeMatchDeck(item);
            // One tap leaves exactly one decision dialog, and its decide button sends exactly one
            // matching request.
            Assert.Single(Object.FindObjectsOfType<DeckDecisionUI>());
            decision.button1.gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
            Assert.Single(server.Received, r => r.Key == "rotation_free_battle/do_matching");
        }
    }
}
