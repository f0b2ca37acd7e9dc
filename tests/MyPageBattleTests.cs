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
    static object Get(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(target);
        }
        throw new System.MissingFieldException(field);
    }

    static T Get<T>(object target, string field) => (T)Get(target, field);

    static MyPageItemBattle OpenMyPage(GameServerStandIn server)
    {
        PlayerStaticData.UserRankList.Clear();
        Data.MyPageNotifications = new MyPageNotifications();
        Data.Crossover.IsWithinRankMatchPeriod = false;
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
            var layouts = Get(item, "_rankMatchLayouts");

            Assert.True(item.gameObject.activeSelf);
            Assert.All(item.CardPanelList, p => Assert.True(p.gameObject.activeSelf));
            Assert.Equal("12", Get<UITexture>(layouts, "RotationRankTexture").mainTexture.name);
            Assert.Equal("03", Get<UITexture>(layouts, "UnlimitedRankTexture").mainTexture.name);
            Assert.Equal("00", Get<UITexture>(layouts, "CrossoverRankTexture").mainTexture.name);
        }
    }

    [Fact]
    public void RankMatchWithCrossoverAndWinCampaignShowsAllRowsAndTheReward()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenMyPage(server);
            Data.Crossover.IsWithinRankMatchPeriod = true;

            // As the event panel's battle button does: the home screen on another item, then its rank match.
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam
            {
                MyPageMenuIndex = (int)MyPageMenu.MenuIndex.SoloPlay,
                OnFinishChangeView = () => MyPageMenu.Instance.GotoRankMactch(),
            });
            var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Engine.RunUntil(() => menu.IsSetupComplete, 300);
            Engine.RunFrames(5);
            Assert.Equal((int)MyPageMenu.MenuIndex.Battle, menu.CurrentIndex);
            item = (MyPageItemBattle)menu.MenuItems[0];

            var layouts = Get(item, "_rankMatchLayouts");
            Assert.True(Get<UIButton>(layouts, "CrossoverButton").gameObject.activeSelf);
            var reward = Get<UIButton>(layouts, "WinRewardButton");
            Assert.True(reward.gameObject.activeSelf);
            Assert.Equal(new Vector3(381f, -190f, 0f), reward.transform.localPosition);
            Assert.Equal(131f, Get<UIGrid>(item, "_rankMatchGrid").cellHeight);
            Assert.False(item.CardPanelList[0].gameObject.activeSelf);
        }
    }

    [Fact]
    public void RoomCreateSendsTheLastRuleAndAFailedJoinKeepsTheMenu()
    {
        using (var server = new GameServerStandIn())
        {
            var item = OpenMyPage(server);
            PlayerPrefs.DeleteKey(PlayerPrefsWrapper.ROOM_MATCH_FORMAT);
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.ROOM_MATCH_FORMAT, (int)Format.Unlimited);
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE, (int)RoomConnectController.BattleRule.Bo3);
            server.Put("open_room/create_room", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");

            item.CardPanelList[2].GetComponent<UIButton>().OnClick();
            Get<UIButton>(item, "_roomCreateButton").OnClick();
            Get<UIButton>(item, "_roomCreateNormalBattleButton").OnClick();
            var dialog = Object.FindObjectOfType<RoomRuleSelectDialog>();
            dialog.Dialog.OnClickButton(0);
            Engine.RunFrames(20);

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

            Assert.False(dialog.button1.isEnabled);
            dialog.OnClickButton(0);
            Engine.RunFrames(5);
            Assert.DoesNotContain(server.Received, r => r.Key.StartsWith("open_room/"));

            Get<UIInput>(input, "_input").value = "12345";
            Assert.True(dialog.button1.isEnabled);
            dialog.OnClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 60));
            Assert.Contains("\"room_id\":\"12345\"", server.Received.Single(r => r.Key == "open_room/enter_room").Value);
            // The single match layout, started, with the room's top bar.
            var room = RoomBase.GetInstance();
            Assert.Equal("_roomSingleDeckPrefab(Clone)", room.name.Replace(" ", ""));
            Assert.True(room.IsInitialized);

            var before = Object.FindObjectsOfType<DialogBase>();
            room.GetComponentInChildren<TopBar>().BackButton.gameObject.SendMessage("OnClick");
            Object.FindObjectsOfType<DialogBase>().Except(before).Single().OnClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.MyPage), 60));
            Assert.Equal("Leave", MyPageItemBattle.RoomConnectControllerInstance.NetworkAgent.Emitted.Single().Key);
            Assert.Null(RoomBase.ConnectController);
        }
    }
}
