using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;
using Zenvalor;

/// <summary>From the program's start by clicks: the deck detail's share channels, the shop tutorial's card pack tips and solo play badge, the footer's marks, and a left login queue.</summary>
public class ShareTipsBadgeTests : TestWorld
{
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    // The home screen's deck card, the deck page's first deck, its detail's share button: the share dialog.
    static (NtDeckDetailDialog, DialogBase) OpenShare(GameServerStandIn server)
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
        Assert.True(BootToHome(server));
        Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.NtCard]);
        Click(Get<UIButton>(MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckButton"));
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckPage) && UIManager.GetInstance().IsReadyViewScene, 120));
        Click(Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>()[0]);
        Engine.RunFrames(2);
        var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
        return (detail, ClickShare(detail));
    }

    static DialogBase ClickShare(NtDeckDetailDialog detail)
    {
        var before = Object.FindObjectsOfType<DialogBase>();
        Click(Get<UIButton>(detail, "_deckShareButton"));
        return Object.FindObjectsOfType<DialogBase>().Except(before).Single();
    }

    // The three channels and the friend button; a channel draws the deck, which the SDK stand-in shares.
    [Fact]
    public void DeckDetailsShareOffersItsChannelsSharesTheDrawnDeckAndOpensTheFriendChoice()
    {
        using (var server = new GameServerStandIn())
        {
            var (detail, share) = OpenShare(server);
            Assert.Equal(new[] { "NT_SHARE_TYPE_WEIBO", "NT_SHARE_TYPE_WECHAT_FRIEND", "NT_SHARE_TYPE_WECHAT_CIRCLE", "NT_SHARE_TYPE_TOFRIEND" }, share.ButtonTexts);
            share.ClickButton(1);
            var mgr = NgShareMgr.getInstance();
            Assert.True(Engine.RunUntil(() => mgr.LastShareChannel == ShareConst.ShareChannel.NT_SHARE_TYPE_WECHAT_FRIEND && mgr.LastShareCode == 0, 120));
            Assert.Equal("Rotation deck", mgr.LastSharedObj.GetComponent<NtShareDeckUI>().GetComponentsInChildren<UILabel>(true).Single(l => l.name == "_deckNameLabel").text);

            ClickShare(detail).ClickButton(3);
            var friends = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Nt_Friend_048");
            Assert.NotNull(friends.ContentObj.GetComponent<NtHandleFriendDialog>());
        }
    }

    // A player at the tutorial's shop step: from the prologue the title opens, the footer's home, then
    // its shop, whose guide's OK and the legend pack's ticket button buy the pack; its opening paged to its end.
    static GachaUI OpenTheTutorialsPack(GameServerStandIn server)
    {
        server.Put("load/index", ShippedReply("load/index").Replace("\"tutorial_step\":100", "\"tutorial_step\":41"));
        System.Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", server.Url);
        CustomPreference.SetApplicationServerURL(server.Url);
        BuildBootScene();
        var ui = UIManager.GetInstance;
        Assert.True(Engine.RunUntil(() => ui() != null && ui().GetCurrentScene() == UIManager.ViewScene.Prologue && ui().IsReadyViewScene, 1500));
        Click(ui()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Battle]);
        Assert.True(Engine.RunUntil(AtHome, 600));
        Click(ui()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop]);
        var gacha = (GachaUI)ui().GetUiBaseOfCurrentScene();
        Object.FindObjectsOfType<DialogBase>().Single(d => d.Text == "Tutorial_0013").ClickButton(0);
        var layout = gacha.GetComponentInChildren<GachaPackAreaLayout>();
        Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
        Click(layout.PurchaseButtons.Single(b => b.name.Contains("TICKET")));
        Click(Get<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton"));
        Engine.RunFrames(1);
        GachaShopTests.Content<PurchaseConfirm>().ClickButton(0);
        var opening = gacha.GetComponentInChildren<CardPackManager>(true);
        Assert.True(Engine.RunUntil(() => opening.IsOpening && opening.GetCardPackList().Count > 0, 300));
        Click(Get<UIButton>(opening, "_nextButton"));
        Assert.False(opening.IsOpening);
        return gacha;
    }

    // The tips that end the tutorial open with the back key off, as the buy turned it, and their close turns it on.
    [Fact]
    public void TheTutorialsCardPackTipsTurnTheBackKeyOnWhenClosed()
    {
        using (var server = new GameServerStandIn())
        {
            OpenTheTutorialsPack(server);
            DialogBase tips = null;
            Assert.True(Engine.RunUntil(() => (tips = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => UIManager.GetInstance().LastFirstTips == FirstTips.TipsType.ShopCardPack)) != null, 300));
            Assert.False(GameMgr.GetIns().GetInputMgr().isBackKeyEnable);
            Click(tips.closeButton);
            Assert.True(GameMgr.GetIns().GetInputMgr().isBackKeyEnable);
        }
    }

    // The tutorial ended in the shop: the footer's solo play badge as the home data's story badge says.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheSoloPlayBadgeFollowsTheHomeDataWhenTheTutorialEndsInTheShop(bool badge)
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("mypage/index", ShippedReply("mypage/index").Replace("\"is_display_badge\":false", "\"is_display_badge\":" + (badge ? "true" : "false")));
            OpenTheTutorialsPack(server);
            Assert.Equal(Data.UserData.TUTORIAL_END, Data.Load.data._userTutorial.tutorial_step);
            Assert.Equal(badge, UIManager.GetInstance()._Footer.SoloPlayBadgeIcon.activeSelf);
        }
    }

    // A returning player's home shows none of the footer's marks; the shop's shows when the pack data asks for it.
    [Fact]
    public void TheFootersMarksShowOnlyWhenTheirDataSaysSo()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("pack/info", ShippedReply("pack/info").Replace("\"is_show_badge\":0", "\"is_show_badge\":1"));
            Assert.True(BootToHome(server));
            var footer = UIManager.GetInstance()._Footer;
            Assert.All(new[] { footer.ShopBadgeIcon, footer.ArenaBadgeIcon, footer.SoloPlayBadgeIcon, footer.InviteIcon }, mark => Assert.False(mark.activeSelf));
            Click(footer._underButtons[(int)MyPageMenu.MenuIndex.Shop]);
            Assert.True(Engine.RunUntil(() => footer.ShopBadgeIcon.activeSelf, 300));
        }
    }

    // The queue left by its waiting screen's close and quit, and the title tapped at once: one check an interval.
    [Fact]
    public void ALeftQueueStopsCheckingSoTheTitleTappedAtOnceChecksOnceAnInterval()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("queue", "{\"data_headers\":{\"result_code\":1},\"data\":{\"ret\":1,\"pos\":12,\"wait_time\":150}}");
            CustomPreference.SetApplicationServerURL(server.Url);
            BuildBootScene();
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<NtLoginQueueUI>().Length == 1, 3000));
            Engine.RunFrames(1);
            Click(Object.FindObjectOfType<NtLoginQueueUI>().GetComponentsInChildren<UIButton>(true).Single(b => b.name == "m_BtnClose"));
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<NtLoginQueueCancelUI>().Length == 1, 10));
            Engine.RunFrames(1);
            Click(Object.FindObjectOfType<NtLoginQueueCancelUI>().GetComponentsInChildren<UIButton>(true).Single(b => b.name == "m_BtnQuit"));
            Engine.Frame();
            Click(Cute.Toolbox.TitleUI.transform.Find("TapArea"));

            int checks = server.Received.Count(r => r.Key == "queue");
            float start = Time.time;
            Assert.True(Engine.RunUntil(() => Time.time - start >= 20f, 3000));
            Assert.InRange(server.Received.Count(r => r.Key == "queue") - checks, 3, (int)(20f / LoginQueueManager.CHECK_INTERVAL));
        }
    }
}
