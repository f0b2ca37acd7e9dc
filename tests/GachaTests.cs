/*
 * Boots to home against the GameServerStandIn's shipped replies, some edited by string
 * replacement, and drives the shop the way a player would. The tests cover the pack point gauge
 * and its exchange, the banner dialog, a gauge hidden by the pack's category, a purchase that
 * first buys gacha crystals, sharing a skipped opening's result, the special purchase info, and
 * the dialogs that follow an opening which achieved missions. OpenShop and Dialog find the shop
 * layout and a dialog by its localized title. GachaShopTests.Content finds dialogs by their body
 * type.
 */
using System.Linq;
using Cute;
using UnityEngine;
using Wizard;
using Xunit;

public class GachaTests : TestWorld
{
    static T Field<T>(object o, string name)
    {
        // Looks up non-public instance fields only, so a public field name returns null and throws
        // here.
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    }

    // The shop opened from the home screen's footer, its pack shown.
    static GachaPackAreaLayout OpenShop()
    {
        UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
        var layout = UIManager.GetInstance().GetUiBaseOfCurrentScene().GetComponentInChildren<GachaPackAreaLayout>();
        // Fails the test if the pack's purchase buttons do not appear within 300.
        Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
        return layout;
    }

    static DialogBase Dialog(string title)
    {
        // Matches the title against the localized text for the key. Null when no dialog has it,
        // and throws if two do.
        return UIManager.GetInstance().GetComponentsInChildren<DialogBase>().SingleOrDefault(d => d.Title == Data.SystemText.Get(title));
    }

    // The shipped Basic pack collects gacha points: its gauge shows them, its exchange button tells how many
    // are needed, and once the pack's reply has enough the exchange is sent and the points are read again.
    [Fact]
    public void ShippedPackShowsItsPointGaugeAndItsPointsAreExchanged()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            var points = Field<GachaPackPointLayout>(OpenShop(), "_packPointLayout");
            Assert.True(Field<GameObject>(points, "_packPointGaugeRoot").activeSelf);
            Assert.Equal("30/100", Field<UILabel>(points, "_packPointGaugePointLabel").text);
            // 30 of 100 points gives a gauge value of 0.3, compared to 3 decimal places.
            Assert.Equal(0.3f, Field<UIGauge>(points, "_packPointGauge").Value, 3);
            var exchange = Field<UIButton>(points, "_packPointExchangeButton");
            // The _02 sprite shows the button while the points are short; at 100 points it becomes
            // _03.
            Assert.Equal("btn_common_02_s_off", exchange.normalSprite);

            exchange.OnClick();
            // The reply is changed before the dialog is confirmed, so the refresh after confirming
            // reads 100 points. No exchange is sent while points were short.
            server.Put("pack/info", ShippedReply("pack/info").Replace("\"point\":30", "\"point\":100"));
            Dialog("Shop_0154").ClickButton(0);
            Assert.True(Engine.RunUntil(() => Field<UILabel>(points, "_packPointGaugePointLabel").text == "100/100", 300));
            Assert.DoesNotContain(server.Received, r => r.Key == "pack/exchange_gacha_point");

            Assert.Equal("btn_common_03_s_off", exchange.normalSprite);
            exchange.OnClick();
            Dialog("Shop_0154").ClickButton(0);
            // Three pack/info requests: opening the shop, the refresh after the first dialog, and
            // the one after the exchange.
            Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "pack/info") == 3, 300));
            Assert.Contains("\"pack_id\":10001", server.Received.Single(r => r.Key == "pack/exchange_gacha_point").Value);
            // The exchange's dialog is closed once its button is clicked.
            Assert.Null(Dialog("Shop_0154"));
        }
    }

    // The shipped Basic pack has a banner: the pack's banner button shows it in the banner dialog.
    [Fact]
    public void ShippedPackShowsItsBannersInTheBannerDialog()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            OpenShop();
            var gacha = (GachaUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Assert.True(gacha.btnCheckSkinInside.activeSelf);

            // Invokes the NGUI listener's onClick directly with the button as sender.
            UIEventListener.Get(gacha.btnCheckSkinInside).onClick(gacha.btnCheckSkinInside);
            var banner = Dialog("Basic").ContentObj.GetComponentInChildren<UITexture>();
            Assert.Equal("cardpack_banner_10001", banner.mainTexture.name);
            Assert.Equal("Basic", banner.GetComponent<UILabel>().text);
        }
    }

    // A pack with points that is not sold as a gacha pack shows no gauge.
    [Fact]
    public void PackPointGaugeHidesForPacksNotSoldAsGacha()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            // Changes the pack's category from 1 to 0; with points still in the reply, the gauge
            // root stays inactive.
            server.Put("pack/info", ShippedReply("pack/info").Replace("\"category\":1", "\"category\":0"));
            Assert.True(BootToHome(server));
            Assert.False(Field<GameObject>(Field<GachaPackPointLayout>(OpenShop(), "_packPointLayout"), "_packPointGaugeRoot").activeSelf);
        }
    }

    // A new player buys the shipped pack from the home screen: its gacha crystals are bought with crystals first.
    [Fact]
    public void ShippedPackIsBoughtFromTheHomeScreenAndShowsItsCards()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            var ui = UIManager.GetInstance();
            ui._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
            var layout = ui.GetUiBaseOfCurrentScene().GetComponentInChildren<GachaPackAreaLayout>();
            Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
            Assert.Equal("Basic", Field<UILabel>(layout, "_titleLabel").text);

            layout.PurchaseButtons[0].OnClick();
            Field<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton").OnClick();
            Engine.RunFrames(1);
            // Button 0 of the glow purchase dialog buys the gacha crystals the pack needs before
            // the pack is opened.
            GachaShopTests.Content<NtGlowPurchaseDialog>().ClickButton(0);

            // The opening shows the pack's eight cards; its next button ends it and the shop is back.
            var opening = Field<CardPackManager>(ui.GetUiBaseOfCurrentScene(), "_cardPackManager");
            Assert.True(Engine.RunUntil(() => opening.IsOpening && opening.GetCardPackList().Count == 8, 300));
            // The third card of the opening is checked by its id.
            Assert.Equal(100011030, opening.GetCardPackList()[2].GetComponent<CardListTemplate>().CardId);
            Assert.Contains("\"buy_num\":100", server.Received.First(r => r.Key == "pack/exchange").Value);
            Assert.Contains("\"pack_id\":10001", server.Received.First(r => r.Key == "pack/open").Value);
            Field<UIButton>(opening, "_nextButton").OnClick();
            // A second pack/info after the next button shows the shop was reloaded.
            Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "pack/info") == 2, 300));
        }
    }

    // With the opening skipped, the pack result's share button shares the viewer id the sign-up gave.
    [Fact]
    public void PackResultSharesTheViewerIdOfTheSignUp()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            Assert.True(BootToHome(server));
            var ui = UIManager.GetInstance();
            ui._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
            var gacha = (GachaUI)ui.GetUiBaseOfCurrentScene();
            var layout = gacha.GetComponentInChildren<GachaPackAreaLayout>();
            Assert.True(Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 300));
            // Turns on the skip toggle before buying, so the result dialog opens without the card
            // opening.
            Field<UIToggle>(gacha, "_skipToggleBtn").gameObject.SendMessage("OnClick");

            layout.PurchaseButtons[0].OnClick();
            Field<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton").OnClick();
            Engine.RunFrames(1);
            GachaShopTests.Content<NtGlowPurchaseDialog>().ClickButton(0);
            var result = Field<GachaResultBuyCardPackDialog>(gacha, "_gachaResultDialog");
            Assert.True(Engine.RunUntil(() => result.Dialog != null && !result.IsLoading, 300));

            Field<UIButton>(result.Dialog.ContentObj.GetComponent<GachaResultBuyCardPack>(), "m_btnShareObject").OnClick();
            // The share parameters hold only the viewer id, 100000001.
            Assert.Equal(new object[] { 100000001 }, NgShareDialogMgr.getInstance().CurrentParams.qrCodeUrlParams);
        }
    }

    // A pack with purchase-count rewards and no grace rewards: its info button lists the rewards.
    [Fact]
    public void SpecialPurchaseInfoButtonOpensTheRewardList()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            string shipped = ShippedReply("pack/info");
            int grace = shipped.IndexOf(",\n\"append_special_grace_gacha_info\"");
            // Cuts from the comma before append_special_grace_gacha_info up to, but not including,
            // the character just before the newline that starts gacha_list. This depends on the
            // shipped reply's line layout, and IndexOf returning −1 would make Remove throw.
            server.Put("pack/info", shipped.Remove(grace, shipped.IndexOf("\n\"gacha_list\"") - grace - 1));
            Assert.True(BootToHome(server));
            var ui = UIManager.GetInstance();
            ui._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
            var gacha = (GachaUI)ui.GetUiBaseOfCurrentScene();
            Assert.True(Engine.RunUntil(() => gacha.GetComponentInChildren<GachaPackAreaLayout>().PurchaseButtons.Count > 0, 300));

            gacha.btnSpecialPackInfo.OnClick();
            // The info button opens a dialog whose body is an NTPurchaseRewardDialog.
            Assert.NotNull(GachaShopTests.Content<Zenvalor.NTPurchaseRewardDialog>());
        }
    }

    // An opening that achieved missions: after the opening its mission rewards, then the campaign lottery
    // it entered, then its achievement log are shown.
    [Fact]
    public void PackOpenWithAchievementsShowsThemAfterTheOpening()
    {
        using (var server = new GameServer.GameServerStandIn())
        {
            // Inserts achieved_info after the empty reward_list: one reward of 3 for detail id
            // 10002, a lottery campaign named Spring and one notification.
            server.Put("pack/open", ShippedReply("pack/open").Replace("\"reward_list\":[],", "\"reward_list\":[],\"achieved_info\":{\"reward_list\":[{\"reward_type\":1,\"reward_detail_id\":10002,\"reward_number\":3}],"
                + "\"lottery_data\":{\"campaign_name\":\"Spring\"},\"notification_list\":[{\"text\":\"Open a pack\"}]},"));
            Assert.True(BootToHome(server));
            var layout = OpenShop();
            layout.PurchaseButtons[0].OnClick();
            Field<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton").OnClick();
            Engine.RunFrames(1);
            GachaShopTests.Content<NtGlowPurchaseDialog>().ClickButton(0);
            var opening = Field<CardPackManager>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_cardPackManager");
            Assert.True(Engine.RunUntil(() => opening.IsOpening && opening.GetCardPackList().Count == 8, 300));
            Field<UIButton>(opening, "_nextButton").OnClick();

            DialogBase missions = null;
            // The mission reward dialog opens only after the opening ends with its next button.
            Assert.True(Engine.RunUntil(() => (missions = Dialog("Story_0029")) != null, 300));
            var rewards = missions.GetComponentInChildren<RewardBase>();
            Assert.Equal(10002, rewards.RewardGoodsList.Single().Id);
            Assert.Equal(3, rewards.RewardNumList.Single());
            missions.ClickButton(0);
            // The lottery dialog's text is Campaign_0001 filled with the campaign name. It opens
            // after the mission rewards are closed.
            var lottery = UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single(d => d.Text == Data.SystemText.Get("Campaign_0001", "Spring"));
            lottery.ClickButton(0);
            var log = Field<GameObject>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_achieveLog").GetComponentInChildren<NotificatonAnimation>();
            // Closing the lottery shows the achievement log with the notification's text.
            Assert.Equal("Open a pack", log.GetComponentInChildren<UILabel>().text);
        }
    }
}
