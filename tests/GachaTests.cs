using System.Linq;
using Cute;
using UnityEngine;
using Wizard;
using Xunit;

public class GachaTests : TestWorld
{
    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void PackPointLayoutShowsPointsAndExchanges()
    {
        var layout = new GameObject("GachaPackPointLayout").AddComponent<GachaPackPointLayout>();
        var pack = new PackConfig { Category = MasterDataDefineLabel.PackCategory.Gasha, GachaPointData = new GachaPointData { GachaPoint = 30, ExchangeableGachaPoint = 100 } };
        int exchanges = 0;

        layout.SetPackPointLayout(pack, () => exchanges++);
        layout.SetPackPointLayout(pack, () => exchanges++);

        Assert.Equal(0.3f, Field<UIGauge>(layout, "_packPointGauge").Value, 3);
        Assert.Equal("30/100", Field<UILabel>(layout, "_packPointGaugePointLabel").text);
        var button = Field<UIButton>(layout, "_packPointExchangeButton");
        Assert.Equal("btn_common_02_s_off", button.normalSprite);
        button.OnClick();
        Assert.Equal(1, exchanges);
    }

    [Fact]
    public void PackPointLayoutHidesForPacksWithoutPoints()
    {
        var layout = new GameObject("GachaPackPointLayout").AddComponent<GachaPackPointLayout>();
        layout.SetPackPointLayout(new PackConfig { Category = MasterDataDefineLabel.PackCategory.Gasha }, null);
        Assert.False(Field<GameObject>(layout, "_packPointGaugeRoot").activeSelf);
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
            GachaShopTests.Content<NtGlowPurchaseDialog>().OnClickButton(0);

            // The opening shows the pack's eight cards; its next button ends it and the shop is back.
            var opening = Field<CardPackManager>(ui.GetUiBaseOfCurrentScene(), "_cardPackManager");
            Assert.True(Engine.RunUntil(() => opening.IsOpening && opening.GetCardPackList().Count == 8, 300));
            Assert.Equal(100011030, opening.GetCardPackList()[2].GetComponent<CardListTemplate>().CardId);
            Assert.Contains("\"buy_num\":100", server.Received.First(r => r.Key == "pack/exchange").Value);
            Assert.Contains("\"pack_id\":10001", server.Received.First(r => r.Key == "pack/open").Value);
            Field<UIButton>(opening, "_nextButton").OnClick();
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
            Field<UIToggle>(gacha, "_skipToggleBtn").gameObject.SendMessage("OnClick");

            layout.PurchaseButtons[0].OnClick();
            Field<UIButton>(GachaShopTests.Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>(), "_decideButton").OnClick();
            Engine.RunFrames(1);
            GachaShopTests.Content<NtGlowPurchaseDialog>().OnClickButton(0);
            var result = Field<GachaResultBuyCardPackDialog>(gacha, "_gachaResultDialog");
            Assert.True(Engine.RunUntil(() => result.Dialog != null && !result.IsLoading, 300));

            Field<UIButton>(result.Dialog.ContentObj.GetComponent<GachaResultBuyCardPack>(), "m_btnShareObject").OnClick();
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
            server.Put("pack/info", shipped.Remove(grace, shipped.IndexOf("\n\"gacha_list\"") - grace - 1));
            Assert.True(BootToHome(server));
            var ui = UIManager.GetInstance();
            ui._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
            var gacha = (GachaUI)ui.GetUiBaseOfCurrentScene();
            Assert.True(Engine.RunUntil(() => gacha.GetComponentInChildren<GachaPackAreaLayout>().PurchaseButtons.Count > 0, 300));

            gacha.btnSpecialPackInfo.OnClick();
            Assert.NotNull(GachaShopTests.Content<Zenvalor.NTPurchaseRewardDialog>());
        }
    }
}
