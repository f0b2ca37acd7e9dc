/*
 * Tests the gacha shop screen without a boot, against a GameServerStandIn whose pack/info and
 * pack/open replies are written inline. The constructor points the server URL at the
 * GameServerStandIn, builds the managers and a NetworkManager, marks the tutorial as ended, clears
 * the loot box regulations and adds the two cards the replies name. PutPackInfo writes one pack
 * with two gachas, OpenGacha reaches the shop from home, and ChooseCount goes through the buy
 * count popup to the purchase confirm. ChooseCount returns null when another dialog opens instead.
 * Content is also used by GachaTests.
 */
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

public class GachaShopTests : TestWorld
{
    /// <summary>
    /// Left open after "data": so that callers append the data object and one closing brace.
    /// </summary>
    const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":";
    /// <summary>
    /// Finds public and non-public instance fields alike.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    readonly GameServerStandIn server = new GameServerStandIn();

    public GachaShopTests()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        BuildGameManagers();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        Data.Load.data._userTutorial.tutorial_step = Data.UserData.TUTORIAL_END;
        PlayerStaticData.LootBoxRegulationList.Clear();
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.GachaPointExchange);
        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.CARDPACK_CARD_AUTO_OPEN, true);
        var master = CardMaster.GetInstance(CardMaster.CardMasterId.Default);
        // Cards 100 and 200 are the ids the inline replies list. Their rarities decide the result
        // page's grids: 4 goes under legendary and 1 under bronze.
        master.AddCardParameter(new CardParameter { CardId = 100, Rarity = 4 });
        master.AddCardParameter(new CardParameter { CardId = 200, Rarity = 1 });
    }

    public override void Dispose()
    {
        // The server is disposed before the base cleanup runs.
        server.Dispose();
        base.Dispose();
    }

    static T Field<T>(object o, string name)
    {
        // GetField returns null for an unknown name, so a wrong name throws NullReferenceException
        // here.
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    // One rotation pack, bought with gacha crystals ("pack_type" 2) or rupies (7).
    void PutPackInfo(int crystal, int gachaCrystal, int dailyDraw = 0, int dailyMax = 0, int packType = 2)
    {
        // The first gacha, 11, takes packType and the daily limits from the arguments; the second,
        // 12, is fixed at pack_type 7. Both cost 100.
        server.Put("pack/info", Ok + "{\"crystal_num\":" + crystal + ",\"gacha_crystal_num\":" + gachaCrystal + ",\"rupy_num\":500,\"is_show_badge\":0,"
            + "\"rotation_card_set_list\":[10001],\"fake_limit\":0,\"pack_list\":[{\"pack_id\":10001,\"base_pack_id\":10001,\"gacha_type\":1,"
            + "\"title\":\"Set 1\",\"description\":\"[PACK] cards\",\"is_new\":1,\"ticket_id\":9001,\"ticket_num\":0,\"card_ids\":[100,200],\"gacha_list\":["
            + "{\"gacha_id\":11,\"pack_type\":" + packType + ",\"cost\":100,\"daily_draw\":" + dailyDraw + ",\"daily_draw_max\":" + dailyMax + "},"
            + "{\"gacha_id\":12,\"pack_type\":7,\"cost\":100,\"daily_draw\":0,\"daily_draw_max\":0}]}]}}");
    }

    // From the home screen, the footer's shop button.
    GachaPackAreaLayout OpenGacha()
    {
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
        Engine.Frame();
        UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Shop].gameObject.SendMessage("OnClick");
        Assert.Equal(UIManager.ViewScene.Gacha, UIManager.GetInstance().GetCurrentScene());
        var layout = UIManager.GetInstance().GetUiBaseOfCurrentScene().GetComponentInChildren<GachaPackAreaLayout>();
        // The wait's result is not asserted, so a shop with no buttons fails later, at the index.
        Engine.RunUntil(() => layout.PurchaseButtons.Count > 0, 100);
        return layout;
    }

    // The open dialog whose body is a T.
    internal static DialogBase Content<T>() where T : Component
    {
        // Returns null when no open dialog's body holds a T, and throws when two do.
        return UIManager.GetInstance().GetComponentsInChildren<DialogBase>().SingleOrDefault(d => d.ContentObj != null && d.ContentObj.GetComponent<T>() != null);
    }

    // Chooses the number of packs in the buy count popup, then gets the purchase confirm.
    DialogBase ChooseCount(GachaPackAreaLayout layout, int button, int plus)
    {
        layout.PurchaseButtons[button].OnClick();
        var popup = Content<GachaSelectBuyNumPopup>().ContentObj.GetComponent<GachaSelectBuyNumPopup>();
        // The popup starts at one pack, so plus 1 buys two.
        for (int i = 0; i < plus; i++) Field<UIButton>(popup, "_plusButton").OnClick();
        Field<UIButton>(popup, "_decideButton").OnClick();
        Engine.RunFrames(1);
        // Null when the purchase was stopped before the confirm.
        return Content<PurchaseConfirm>();
    }

    [Fact]
    public void GachaListsThePacksBuysWithCrystalsAndOpensThem()
    {
        PutPackInfo(0, 1000);
        var layout = OpenGacha();

        Assert.Equal("Set 1", Field<UILabel>(layout, "_titleLabel").text);
        // The pack description's [PACK] is shown replaced by the title.
        Assert.Equal("Set 1 cards", Field<UILabel>(layout, "_descriptionLabel").text);
        Assert.Equal("1000", Field<UILabel>(layout, "_crystalCountLabel").text);
        Assert.Equal(2, layout.PurchaseButtons.Count);

        var confirm = ChooseCount(layout, 0, 1);
        var body = confirm.ContentObj.GetComponent<PurchaseConfirm>();
        // Two packs at 100 each cost 200, which leaves 1000 − 200 = 800 gacha crystals.
        Assert.Equal("200", Field<UILabel>(body, "_costLabel").text);
        Assert.Equal("800", Field<UILabel>(body, "_afterLabel").text);

        // Both replies are set before confirming, since the open and the shop's refresh that
        // follows read them.
        server.Put("pack/open", Ok + "{\"pack_list\":[{\"card_id\":100,\"rarity\":4},{\"card_id\":200,\"rarity\":1},{\"card_id\":200,\"rarity\":1}],"
            + "\"reward_list\":[],\"is_special_effect\":0,\"crystal_num\":0,\"gacha_crystal_num\":800,\"rupy_num\":500,\"open_count\":2}}");
        PutPackInfo(0, 800);
        confirm.ClickButton(0);
        var result = Field<GachaResultBuyCardPackDialog>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_gachaResultDialog");
        // Three cards drawn make two entries, because the two copies of card 200 share one with a
        // count.
        Assert.True(Engine.RunUntil(() => result.Dialog != null && !result.IsLoading && result.Dialog.ContentObj.GetComponentsInChildren<CardListTemplate>().Length == 2, 3000));

        // The cards drawn, by rarity with their counts.
        var page = result.Dialog.ContentObj.GetComponent<GachaResultBuyCardPack>();
        Assert.Equal("1", Field<UIGrid>(page, "gridLegendary").GetChildList().Single().GetComponent<CardListTemplate>()._numLabel.text);
        Assert.Equal("2", Field<UIGrid>(page, "gridBronze").GetChildList().Single().GetComponent<CardListTemplate>()._numLabel.text);
        Assert.Equal("Card_Rarity_0004", Field<UILabel>(page, "labelLegendary").text);
        // No drawn card has the gold rarity, so its label stays hidden.
        Assert.False(Field<UILabel>(page, "labelGold").gameObject.activeSelf);

        var sent = server.Received.First(r => r.Key == "pack/open").Value;
        Assert.Contains("\"pack_id\":10001", sent);
        Assert.Contains("\"gacha_id\":11", sent);
        // pack_num 2 is the count chosen with one plus click.
        Assert.Contains("\"pack_num\":2", sent);
        Assert.Equal(10001, PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID));
        // The label reaches 800 from the refreshed pack/info reply.
        Assert.True(Engine.RunUntil(() => Field<UILabel>(layout, "_crystalCountLabel").text == "800", 100));
    }

    [Fact]
    public void TooFewCrystalsOpensTheCrystalJumpTipsAndBuysNothing()
    {
        // 50 gacha crystals are less than the 100 one pack costs.
        PutPackInfo(0, 50);
        var layout = OpenGacha();

        // Even the smallest count is refused, and the crystal jump tips open in place of the
        // confirm.
        Assert.Null(ChooseCount(layout, 0, 0));

        Assert.Contains(UIManager.GetInstance().GetComponentsInChildren<DialogBase>(), d => d.Text == Data.SystemText.Get("Nt_JumpTips_Crystal"));
        Assert.DoesNotContain(server.Received, r => r.Key == "pack/open");
    }

    [Fact]
    public void DailyLimitReachedShowsTheLimitsInsteadOfTheConfirm()
    {
        // daily_draw 10 of daily_draw_max 10 means no draw is left today.
        PutPackInfo(0, 1000, 10, 10);
        var layout = OpenGacha();

        Assert.Null(ChooseCount(layout, 0, 0));

        Assert.Contains(UIManager.GetInstance().GetComponentsInChildren<DialogBase>(), d => d.Text == Data.SystemText.Get("Nt_Shop_DailyLimit"));
    }
}
