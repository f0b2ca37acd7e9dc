/*
 * Tests for the MyPage scene: layout, banners, the crystal offer timer, the top bar detail and
 * home notices, plus data classes the home reply fills. OpenMyPage serves MyPageReply and
 * CrystalReply, installs a NetworkManager and the game managers, changes to the MyPage scene and
 * waits for setup. Other test classes reuse it. MyPageReply sets server_time 1000, which the
 * campaign and offer times are measured against.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.UI.Profile;
using Xunit;

/// <summary>The home screen: opened as the MyPage view scene and filled from the home screen's data.</summary>
public class MyPageTests : TestWorld
{
    /// <summary>
    /// Three sub banners, two NT banners, maintenance id 11, a room campaign from 900 to 2000 that
    /// contains 1000, and two rank entries. The class wins are 4 and 8, which total 12.
    /// </summary>
    const string MyPageReply = "{\"data_headers\":{\"result_code\":1},\"data\":{\"server_time\":1000," +
        "\"sub_banner_list\":[{\"image_name\":\"b/s1\",\"click\":\"a\"},{\"image_name\":\"b/s2\",\"click\":\"room\",\"need_badge\":1},{\"image_name\":\"b/s3\",\"click\":\"c\"}]," +
        "\"nt_banner_list\":[{\"id\":1,\"image_name\":\"n1\",\"tag_type\":1,\"click\":\"x\",\"status\":\"\"},{\"id\":2,\"image_name\":\"n2\",\"tag_type\":0,\"click\":\"https://example.invalid/event\",\"status\":\"\"}]," +
        "\"maintenance_list\":[11],\"crystal_new_icon\":true," +
        "\"room_non_possession_card_campaign\":{\"start_time\":900,\"end_time\":2000}," +
        "\"battle_win_campaign\":{\"is_in_session_campaign\":true,\"win_count\":0,\"reward_list\":[]}," +
        "\"user_rank_list\":[{\"format\":2,\"rank\":12,\"battle_point\":5000,\"battle_point_each_rank\":300,\"next_rank_exp\":700,\"master_point\":0,\"is_master_rank\":0,\"is_max_rank\":0}," +
        "{\"format\":1,\"rank\":3,\"battle_point\":100,\"battle_point_each_rank\":100,\"next_rank_exp\":50,\"master_point\":0,\"is_master_rank\":0,\"is_max_rank\":0}]," +
        "\"class_win_list\":[{\"class_id\":1,\"win_count\":4},{\"class_id\":3,\"win_count\":8}]}}";

    // Offers: a ends in 2 hours, b in 1 hour but sold out, c in 3 days (past the 48 hours), d in 1 day.
    const string CrystalReply = "{\"data_headers\":{\"result_code\":1},\"data\":{\"product_list\":[" +
        "{\"product_id\":\"a\",\"purchase_count\":0,\"purchase_limit\":1,\"end_time\":8200}," +
        "{\"product_id\":\"b\",\"purchase_count\":1,\"purchase_limit\":1,\"end_time\":4600}," +
        "{\"product_id\":\"c\",\"purchase_count\":0,\"purchase_limit\":1,\"end_time\":260200}," +
        "{\"product_id\":\"d\",\"purchase_count\":0,\"purchase_limit\":1,\"end_time\":87400}]}}";

    /// <summary>
    /// Same lookup as the card tests' helper: each type from the runtime type up to object is
    /// searched, because base private fields are invisible from derived types.
    /// </summary>
    static T Get<T>(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new System.MissingFieldException(field);
    }

    internal static MyPageMenu OpenMyPage(GameServerStandIn server, int menuIndex = 0)
    {
        // Put replaces whatever reply a test set earlier for these keys, so tests that need
        // another mypage/index reply open the page themselves.
        server.Put("mypage/index", MyPageReply);
        server.Put("mypage/get_special_crystal_info", CrystalReply);
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        // Clearing the banner texture cache keeps textures from an earlier test out of this one.
        NtBannerTextureHelper.instance.Clear();

        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = menuIndex });
        var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        // The wait stops once setup is done, all 3 sub banners exist, the sub banner is created
        // and the crystal timer has text. The result is not checked here, so callers get the menu
        // even after a timeout of 300 frames.
        Engine.RunUntil(() => menu.IsSetupComplete && Get<GameObject>(menu.SubBanner, "_bannerRoot").transform.childCount == 3
            && Get<bool>(menu.SubBanner, "_isCreate") && Get<UILabel>(menu.ShopCrystalApeal, "_timeLimit").text.Length > 0, 300);
        return menu;
    }

    [Fact]
    public void MyPageOpensAndLaysOutPanelsBannersAndCrystalAppeal()
    {
        using (var server = new GameServerStandIn())
        {
            // Marking the solo play tips finished keeps their dialog out of the layout checks.
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
            var menu = OpenMyPage(server);

            Assert.Same(menu, MyPageMenu.Instance);
            Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
            Assert.True(menu.MenuItems[0].gameObject.activeSelf);
            // The reply's maintenance: the practice puzzles, whose card is disabled under its plate.
            var panels = menu.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay].CardPanelList;
            Assert.True(panels[0].GetComponent<UIButton>().isEnabled);
            Assert.False(panels[1].GetComponent<UIButton>().isEnabled);
            Assert.True(panels[1].GetComponentInChildren<CardPanelMaintenancePlate>(true).gameObject.activeSelf);

            var bannerRoot = Get<GameObject>(menu.SubBanner, "_bannerRoot").transform;
            // Sub banners are placed 73 units apart going down: 0, -73, -146.
            Assert.Equal(new[] { 0f, -73f, -146f }, Enumerable.Range(0, 3).Select(i => bannerRoot.GetChild(i).localPosition.y));
            Assert.Equal(new[] { "0", "1", "2" }, Enumerable.Range(0, 3).Select(i => bannerRoot.GetChild(i).name));
            // Banner 1 is the room banner; its texture must be loaded.
            Assert.NotNull(bannerRoot.GetChild(1).GetComponent<UITexture>().mainTexture);
            var bannerItems = Get<GameObject>(menu.BannerListWrap.ntBannerList, "_grid").GetComponentsInChildren<NtMyPageBannerItem>(true);
            Assert.Equal(new[] { "0", "1" }, bannerItems.Select(b => b.name));
            // newText is on only for the banner with tag_type 1.
            Assert.Equal(new[] { true, false }, bannerItems.Select(b => b.newText.activeSelf));
            Assert.True(Get<GameObject>(menu.BannerListWrap.ntBannerList, "_bar").activeSelf);
            // The second banner's click is a URL, so clicking it opens that URL.
            UIEventListener.Get(bannerItems[1].gameObject).OnClick();
            Assert.Equal("https://example.invalid/event", Application.LastOpenedURL);

            // The shortest offer within 48 hours that is not sold out: a, 2 hours.
            var timeLimit = Get<UILabel>(menu.ShopCrystalApeal, "_timeLimit");
            Assert.True(timeLimit.gameObject.activeSelf);
            // 8200 minus server_time 1000 leaves 7200 seconds, which is 2 hours. The label shows
            // the hour text key.
            Assert.Equal(new RemainTime(8200, 1000).GetShowText(), timeLimit.text);
            Assert.Equal("Common_RemainHour", timeLimit.text);
            Assert.True(Get<GameObject>(menu.ShopCrystalApeal, "_newIcon").activeSelf);
            // 1000 lies between 900 and 2000, so the room campaign is running.
            Assert.True(Data.MyPage.data.IsRoomNonPossessionCardCampaign());
        }
    }

    [Fact]
    public void HomeNoticesOfTheShippedReplyShowTheOfflineNoticeTheWinRewardsAndTheStoryRibbon()
    {
        using (var server = new GameServerStandIn())
        {
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
            // BootToHome uses the shipped replies rather than MyPageReply.
            Assert.True(BootToHome(server));
            var battle = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
            // The offline event's notice, in place of the room campaign's end time.
            Assert.True(Get<GameObject>(battle, "_roomCampaignRoot").activeSelf);
            Assert.True(Get<UILabel>(battle, "_ntInfoLabel").gameObject.activeSelf);
            Assert.Equal("Nt_Activity_022", Get<UILabel>(battle, "_ntInfoLabel").text);
            Assert.False(Get<UILabel>(battle, "_roomCampaignEndTime").gameObject.activeSelf);

            // The rank match card, then the win campaign's reward button: its rewards and the wins so far.
            battle.CardPanelList[1].GetComponent<UIButton>().OnClick();
            var reward = Get<UIButton>(Get<object>(battle, "_rankMatchLayouts"), "WinRewardButton");
            Assert.True(reward.gameObject.activeSelf);
            reward.OnClick();
            Engine.RunFrames(10);
            var dialog = Object.FindObjectOfType<Zenvalor.NTPurchaseRewardDialog>();
            var items = dialog.GetComponentsInChildren<PurchaseRewardItem>().Where(i => i.gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { "Plain sleeve", "UserGoods_Item_900001" }, items.Select(i => Get<UILabel>(i, "_labelTitle").text));
            // Only the first reward is marked as received.
            Assert.Equal(new[] { true, false }, items.Select(i => Get<GameObject>(i, "_getMark").activeSelf));
            Assert.Equal("2", Get<UILabel>(dialog.GetComponentInChildren<MyPageRewardDialogBoxCount>(), "_countLabel").text);

            // The solo play item's story card wears the ribbon, without the badge.
            UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.SoloPlay].gameObject.SendMessage("OnClick");
            var story = MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay].CardPanelList[0];
            Assert.True(Get<GameObject>(story, "_appealRibbon").activeSelf);
            Assert.False(Get<GameObject>(story, "_appealBadge").activeSelf);
        }
    }

    [Fact]
    public void SoloPlayItemShowsTheQuestCardTheHomeReplyOpensAndARefreshClosesIt()
    {
        using (var server = new GameServerStandIn())
        {
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
            // The quest fragment is spliced in right after server_time, so the rest of the reply
            // stays valid JSON.
            const string quest = "\"quest_open_info\":{\"is_open\":true,\"name\":\"Band\",\"is_display_badge\":false,\"end_time\":\"2030-01-02 03:04:05\"},";
            server.Put("mypage/index", MyPageReply.Replace("\"server_time\":1000,", "\"server_time\":1000," + quest));
            CustomPreference.SetApplicationServerURL(server.Url);
            new GameObject("NetworkManager").AddComponent<NetworkManager>();
            BuildGameManagers();
            // This test opens the scene itself, so only its own mypage/index reply is served, not
            // CrystalReply.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = (int)MyPageMenu.MenuIndex.SoloPlay });
            var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Engine.RunUntil(() => menu.IsSetupComplete, 300);
            var questPanel = menu.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay].CardPanelList[2];
            Assert.True(questPanel.gameObject.activeSelf);

            // Replace turns the fragment's only "true", is_open, into false.
            server.Put("mypage/index", MyPageReply.Replace("\"server_time\":1000,", "\"server_time\":1000," + quest.Replace("true", "false")));
            menu.RefreshMyPageInfo();
            Engine.RunUntil(() => menu.IsSetupComplete, 300);
            // The same panel object is hidden after the refresh, so the refresh updates it in
            // place.
            Assert.False(questPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TopBarDetailShowsRankPointsProgressAndClassWins()
    {
        using (var server = new GameServerStandIn())
        {
            var menu = OpenMyPage(server);
            var detail = menu.GetComponentInChildren<TopBarDetail>();

            // The close button's handler is invoked directly; ten frames later the detail has its
            // values.
            UIEventListener.Get(detail.btnClose).onClick(detail.btnClose);
            Engine.RunFrames(10);

            // Rotation (rank 12) ranks higher than Unlimited (rank 3).
            Assert.Equal("5000", detail.label_BP.text);
            // The expected 0.3 equals battle_point_each_rank 300 over 300 plus next_rank_exp 700.
            Assert.Equal(0.3f, detail.sprite_BPGauge.fillAmount, 3);
            Assert.Equal("700", detail.label_nextBP.text);
            Assert.Equal("12", detail.label_winNum.text);
            var items = detail.obj_itemListRoot.GetComponentsInChildren<ClassWinNumItem>();
            Assert.Equal(8, items.Length);
            // Class 1 has 4 wins, half of the highest count, 8.
            Assert.Equal(0.5f, Get<UISprite>(items.Single(x => x.name == "Class_1(Clone)"), "_spriteBar").fillAmount);
            Assert.True(detail.obj_parent.activeSelf);
        }
    }

    [Fact]
    public void RoomCampaignEndsAtItsEndTimeExclusive()
    {
        // SinceTime is set to now, so almost no elapsed time is added to ServerUnixTime.
        var detail = new MyPageDetail
        {
            RoomNonPossessionCardCampaign = new RoomNonPossessionCardCampaign { StartUnixTime = 100, EndUnixTime = 200 },
            ServerUnixTime = 200,
            SinceTime = Time.realtimeSinceStartup,
        };
        // At 200, the end time itself, the campaign is over. At 150 it runs, with 200 - 150 = 50
        // seconds left.
        Assert.False(detail.IsRoomNonPossessionCardCampaign());
        detail.ServerUnixTime = 150;
        Assert.True(detail.IsRoomNonPossessionCardCampaign());
        Assert.Equal(50, detail.GetRoomNonPossessionCardCampaignRemainTimeSec());
        // A detail without any campaign is never in session.
        Assert.False(new MyPageDetail().IsRoomNonPossessionCardCampaign());
    }

    [Fact]
    public void CampaignRewardQuestOpenInfoAndUiShowMasterReadTheirData()
    {
        var reward = new CampaignRewardInfo(JsonMapper.ToObject("{\"reward_type\":3,\"reward_detail_id\":70001,\"reward_num\":2,\"is_received\":1}"));
        Assert.Equal((UserGoods.Type)3, reward.Type);
        Assert.Equal(70001, reward.GoodsId);
        Assert.Equal(2, reward.GoodsCount);
        Assert.True(reward.IsReceived);

        var quest = new QuestOpenInfo();
        // The second SetOpenInfo overwrites the open flag and the name. Its empty end_time leaves
        // the first end time in place.
        quest.SetOpenInfo(JsonMapper.ToObject("{\"is_open\":true,\"name\":\"Band\",\"is_display_badge\":false,\"end_time\":\"2030-01-02 03:04:05\"}"));
        quest.SetOpenInfo(JsonMapper.ToObject("{\"is_open\":false,\"name\":\"Next\",\"is_display_badge\":true,\"end_time\":\"\"}"));
        Assert.False(quest.IsOpen);
        Assert.Equal("Next", quest.QuestPanelBandText);
        Assert.Equal(new System.DateTime(2030, 1, 2, 3, 4, 5), quest.EndTime);

        // DeleteInstance drops the cached master, so GetInstance builds a new one before the foil
        // button check.
        IsUIShowMaster.DeleteInstance();
        Assert.True(IsUIShowMaster.GetInstance().GetIsUIShow(IsUIShowMaster.FILTER_MENU_FOIL_BTN));
    }
}
