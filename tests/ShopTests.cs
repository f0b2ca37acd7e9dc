/*
 * Boots to the home screen through BootToHome, closes the first-start tips, then opens the crystal
 * shop from the top bar and drives purchase, cancel, reward claim, month card and pack list paths
 * against a GameServerStandIn. The server answers each API with the reply given to Put and records
 * every request in Received, and tests assert on those keys and bodies. NtOrderInfo's product list
 * is cleared both before boot and on Dispose, so products from one test are not seen in the next.
 * StandIn_SetNextPayResult decides the platform's answer for the next order. Some tests read
 * private fields by reflection, and TradeScrollItemTests checks that a trade row redraws on each
 * SetData.
 */
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using NtUniSdk.Unity3d;
using Zenvalor;
using Xunit;

public class ShopTests : TestWorld
{
    /// <summary>
    /// Native export that sets whether the next order is paid; the paid test passes 1, and the
    /// unpaid test does not call it and expects the unpaid path.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("windowsProject")] static extern void StandIn_SetNextPayResult(int paid);

    /// <summary>
    /// A prefix only, not complete JSON: callers add the data object and the closing brace, as in
    /// Ok + "{\"is_delivered\":1}}".
    /// </summary>
    const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":";
    readonly GameServerStandIn server = new GameServerStandIn();

    // From the program's start: the boot signs in to the platform SDK and its channel check switches the PC login and charge on.
    public ShopTests()
    {
        // Cleared before the boot, so the shop lists only the goods from this test's sdk/payment
        // reply.
        NtOrderInfo.GetAllProduct().Clear();
        Assert.True(BootToHome(server));
        // A first start's home screen shows the battle tips; the player closes them.
        UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single().ClickButton(0);
        Engine.RunFrames(2);
    }

    public override void Dispose()
    {
        server.Dispose();
        // Cleared again after the server is shut down, so the next test's boot starts from an
        // empty list.
        NtOrderInfo.GetAllProduct().Clear();
        base.Dispose();
    }

    // The crystal shop from the home screen's top bar: month card, purchase rewards (a claimable first step when claimable), spending rewards, the goods of sdk/payment.
    NtShopCrystalBuy OpenShop(bool claimable = false)
    {
        if (claimable)
        {
            string reply = ShippedReply("purchase_reward/info");
            // Guards the Replace below: if the shipped reply lost "receive_status":0, Replace
            // would change nothing and the claim test would run on unclaimable data.
            Assert.Contains("\"receive_status\":0", reply);
            server.Put("purchase_reward/info", reply.Replace("\"receive_status\":0", "\"receive_status\":1"));
        }
        MyPageMenu.Instance.TopBar.BuyCrystalButton.OnClick();
        var shop = NtShopCrystalBuy.GetInstance();
        // The result is not asserted; if the grid never fills, the shop still returns and the
        // test's later lookups fail.
        Engine.RunUntil(() => shop.itemGrid.transform.childCount > 0, 300);
        return shop;
    }

    [Fact]
    public void CrystalShopShowsProductAndAPaidOrderIsConfirmedWithTheServer()
    {
        var sdk = UnisdkMgr.GetInstance();
        var shop = OpenShop();
        var item = shop.itemGrid.GetComponentInChildren<NtShopCrystalBuyItem>();
        Assert.Contains(server.Received, r => r.Key == "sdk/payment");
        Assert.Equal("60 crystals", item.txtName.text);
        Assert.Equal("thumbnail_crystal_03", item.spIcon.spriteName);
        Assert.Equal("Common_0201×60", item.txtNum.text);
        Assert.Equal("Nt_Shop_031×10 Nt_Shop_032", item.txtDes.text);
        Assert.Equal(UnisdkMgr.GameStatus.LOGIN, sdk.gameStatus);

        // The platform answers this order paid; the server has delivered it.
        StandIn_SetNextPayResult(1);
        server.Put("sdk/confirm_receipt", Ok + "{\"is_delivered\":1}}");
        // Counted before the buy, so a later rise in month_card/info requests shows that the shop
        // listed again.
        int listed = server.Received.Count(r => r.Key == "month_card/info");

        UIEventListener.Get(item.btnBuy).OnClick();
        // Button 0 of the one open dialog confirms the order; in the cancel test, button 1 backs
        // out.
        UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single().ClickButton(0);
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "sdk/confirm_receipt"), 300));
        // Extra frames after the receipt request let the reply be handled and its result dialog
        // open.
        Engine.RunFrames(5);

        Assert.Contains("\"product_id\":\"crystal_60\"", server.Received.Single(r => r.Key == "sdk/confirm_receipt").Value);
        Assert.Contains(UIManager.GetInstance().GetComponentsInChildren<DialogBase>(), d => d.Title == "Dia_BuyCrystal_004_Button");
        Assert.Equal(UnisdkMgr.GameStatus.LOGIN, sdk.gameStatus);
        // The shop lists again after the purchase.
        Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "month_card/info") > listed, 100));
        // The paid path must go only through the SDK and sdk/confirm_receipt, never payment/dummy.
        Assert.DoesNotContain(server.Received, r => r.Key == "payment/dummy");
    }

    [Fact]
    public void UnpaidOrderFailsThePurchaseWithoutConfirmingIt()
    {
        var shop = OpenShop();

        // The billing stand-in answers unpaid: the purchase fails with its message.
        UIEventListener.Get(shop.itemGrid.GetComponentInChildren<NtShopCrystalBuyItem>().btnBuy).OnClick();
        UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single().ClickButton(0);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Any(d => d.Text == "Nt_Shop_057"), 300));
        Assert.DoesNotContain(server.Received, r => r.Key == "sdk/confirm_receipt");
    }

    [Fact]
    public void CancelledPurchaseShowsTheShopAgainWithoutPaying()
    {
        var shop = OpenShop();
        UIEventListener.Get(shop.itemGrid.GetComponentInChildren<NtShopCrystalBuyItem>().btnBuy).OnClick();
        UIManager.GetInstance().GetComponentsInChildren<DialogBase>().Single().ClickButton(1);
        // The shop's animated content coming back active shows that the shop is shown again after
        // the cancel.
        Assert.True(shop.AnimateObj.activeSelf);
        Assert.DoesNotContain(server.Received, r => r.Key == "payment/dummy");
    }

    [Fact]
    public void ClaimableRewardStepIsClaimedOnce()
    {
        var shop = OpenShop(true);
        var step = shop.rewardGrid.GetComponentInChildren<NtShopCrystalBuyRewardItem>();
        Assert.Equal("UserGoods_Item_10001×2", step.TxtName.text);
        UIEventListener.Get(step.BtnGet).OnClick();
        Engine.RunUntil(() => server.Received.Any(r => r.Key == "purchase_reward/receive"), 100);
        Engine.RunFrames(2);
        // Last is the request just sent; the claim must carry a money value of 100.
        Assert.Contains("\"money\":100", server.Received.Last().Value);
        Assert.False(step.BtnGet.GetComponent<UIButton>().isEnabled);
        // The disabled button and the removed handler together keep the step from being claimed
        // twice.
        Assert.Null(UIEventListener.Get(step.BtnGet).onClick);
    }

    [Fact]
    public void UnreachedRewardStepCannotBeClaimed()
    {
        var shop = OpenShop();
        var step = shop.rewardGrid.GetComponentInChildren<NtShopCrystalBuyRewardItem>();
        // Without the claimable reply, the shipped data leaves the first step unreached, so its
        // button is disabled and shows the key "Nt_Shop_067".
        Assert.False(step.BtnGet.GetComponent<UIButton>().isEnabled);
        Assert.Equal("Nt_Shop_067", step.BtnGet.transform.GetChild(0).GetComponent<UILabel>().text);
    }

    [Fact]
    public void MonthCardRowOpensTheMonthCardWithItsOffer()
    {
        var shop = OpenShop();
        var row = shop.itemGrid.GetComponentsInChildren<NtShopCrystalBuyItem>().Single(i => i.btnOpenMonthCard.activeSelf);

        UIEventListener.Get(row.btnOpenMonthCard).OnClick();
        Engine.RunFrames(2);

        var card = UIManager.GetInstance().GetComponentInChildren<NtShopMonthCard>();
        Assert.Equal("Nt_Shop_035[F9C63D]300Common_0201\n[-]Nt_Shop_038", card.txtTip.text);
        Assert.True(card.btnGetMonthCard.GetComponent<UIButton>().isEnabled);
        // The shop's animation is hidden while the month card is showing.
        Assert.False(shop.AnimateObj.activeSelf);
    }

    [Fact]
    public void PurchaseRewardDialogPagesItsListsInStepsOfFive()
    {
        // 3 normal rewards and 7 appended ones; Reward(i) names each item by its index.
        var normal = Enumerable.Range(0, 3).Select(i => Reward(i)).ToList();
        var appended = Enumerable.Range(0, 7).Select(i => Reward(i)).ToList();
        var pack = new PackConfig { AppendSpecialGraceGachaInfo = new PackSpecialPurchaseInfo { CurrentCount = 2, TotalCount = 7 } };

        NTPurchaseRewardDialog.Create(normal, null, true, null, null, pack, appended);
        Engine.RunFrames(3);
        var dialog = UIManager.GetInstance().GetComponentInChildren<NTPurchaseRewardDialog>();
        var ntGrid = (UIGrid)typeof(NTPurchaseRewardDialog).GetField("_ntItemGrid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
        var ntRight = (GameObject)typeof(NTPurchaseRewardDialog).GetField("_ntRightBtn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
        // 7 appended items at five a page: the first page shows 0 to 4 and the right button is
        // active.
        Assert.Equal(5, ActiveItems(ntGrid));
        Assert.True(ntRight.activeSelf);

        UIEventListener.Get(ntRight).OnClick();
        // The second page shows items 5 and 6; it is the last page, so the right button is hidden.
        Assert.Equal(new[] { "5", "6" }, ntGrid.GetChildList().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray());
        Assert.False(ntRight.activeSelf);
    }

    [Fact]
    public void PackListReadsTheSpecialStarterAndPurchaseRewardFieldsOfThePackReply()
    {
        var task = new PackInfoTask(ApiType.Type.PackInfo);
        task.SetParameter();
        // Run as a coroutine on UIManager; the wait below is not asserted, so a failed connect
        // shows up in the field checks.
        UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task));
        Engine.RunUntil(() => task.IsResultSuccess, 100);

        // dataList[0] is the basic pack, with its special and appended purchase info, and
        // dataList[1] is the starter pack, with no special info.
        var basic = Data.PackInfo.dataList[0];
        Assert.Equal(new[] { 2, 7 }, new[] { basic.NtSpecialPurchaseInfo.CurrentCount, basic.NtSpecialPurchaseInfo.TotalCount });
        Assert.Equal(10002, basic.AppendSpecialGraceGachaInfo.RewardsList.Single().RewardInfoList.Single().UserGoodsId);
        Assert.True(basic.NtSpecialPurchaseInfo.RewardsList.Single().IsGet);
        var starter = Data.PackInfo.dataList[1];
        Assert.True(starter.IsRotationStarterCardPack);
        Assert.Equal(1, starter.OpenCountLimit);
        Assert.Null(starter.NtSpecialPurchaseInfo);
    }

    static int ActiveItems(UIGrid grid)
    {
        // Only active children count, because pages hide grid children rather than removing them.
        return grid.GetChildList().Count(t => t.gameObject.activeSelf);
    }

    static PurchaseRewardInfo Reward(int i)
    {
        var info = new PurchaseRewardInfo { PurchaseNthText = "#" + i };
        info.RewardInfoList.Add(new ShopCommonRewardInfo { Type = (int)UserGoods.Type.Item, Num = 1, UserGoodsId = 10000 + i });
        return info;
    }
}

/// <summary>
/// Builds a bare TradeScrollItem, feeds it a discounted product and then a product that has hit its
/// limit, and checks that its price, colour, owned count, sold-out mark and buy button follow each
/// SetData.
/// </summary>
public class TradeScrollItemTests : TestWorld
{
    [Fact]
    public void TradeRowRedrawsOnSetData()
    {
        // The item master is read on first use; an earlier test may have read it from another resources folder.
        typeof(Data.MasterData).GetField("m_ZenvalorItemDic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Data.Master, null);
        // A new ResourcesManager, so the master is read again under this test's resources.
        Toolbox.ResourcesManager = new ResourcesManager();
        // 90 of currency 900 owned and 2 of product 6 owned; the rows below are read against
        // these.
        Data.Load.data._exchangeCurrency = new System.Collections.Generic.Dictionary<long, int> { { 900, 90 } };
        Data.Load.data._exchangeOwnReward = new System.Collections.Generic.Dictionary<long, int> { { 6, 2 } };
        var series = new ExchangeInfoTask.ExchangeSeries { currency_type = 7, currency_id = 900 };
        // discount_price 80 is below price 100, so the row shows "80/pcs" in yellow.
        var discounted = new ExchangeInfoTask.ExchangeProduct { product_id = 5, product_name = "P", product_classifier = "pcs", price = 100, discount_price = 80, stamp_job_id = -1 };
        // A purchase_limit of 2 with 2 already owned gives "2/2"; the row shows sold out, hides
        // the buy button, shows the full price of 100, and shows it in red where 100 exceeds the
        // 90 owned.
        var soldOut = new ExchangeInfoTask.ExchangeProduct { product_id = 6, product_name = "Q", product_classifier = "pcs", price = 100, purchase_limit = 2, stamp_job_id = -1 };
        var row = new GameObject("TradeScrollItem").AddComponent<TradeScrollItem>();
        var buy = (UIButton)typeof(TradeScrollItem).GetField("m_BtnBuy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(row);
        // A UISprite is added so the buy button's sprite name can be read after SetData.
        buy.gameObject.AddComponent<UISprite>();
        UILabel Label(string name) => (UILabel)typeof(TradeScrollItem).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(row);

        row.SetData(series, discounted);
        Assert.Equal("80/pcs", Label("_labelPrice").text);
        Assert.Equal(Color.yellow, Label("_labelPrice").color);
        Assert.Equal("btn_common_03_m2_off", buy.GetComponent<UISprite>().spriteName);

        // The same row is reused, so every field checked here must be redrawn by this second
        // SetData.
        row.SetData(series, soldOut);
        Assert.Equal("100/pcs", Label("_labelPrice").text);
        Assert.Equal(Color.red, Label("_labelPrice").color);
        Assert.Equal("2/2", Label("_labelOwnAmount").text);
        Assert.True(Label("_soldOut").gameObject.activeSelf);
        Assert.False(buy.gameObject.activeSelf);
    }
}
