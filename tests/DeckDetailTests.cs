using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Xunit;

/// <summary>The deck detail dialog, opened from the deck page's list, and the skin list it opens.</summary>
public class DeckDetailTests : TestWorld
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":";

    readonly GameServerStandIn server = new GameServerStandIn();

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

    // From the program's start: the home screen's deck card, the deck page (deck/info) and its first deck's detail.
    NtDeckDetailDialog OpenDeckDetail()
    {
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
        Assert.True(BootToHome(server));
        Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.NtCard]);
        EventDelegate.Execute(Get<UIButton>(MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckButton").onClick);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckPage) && UIManager.GetInstance().IsReadyViewScene, 120));
        Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>()[0].OnClick();
        var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
        Engine.RunFrames(2);
        return detail;
    }

    // The detail's skin button: the deck's skin list (leader_skin/products), on its owned tab.
    static NtSkinSelectList OpenSkinList(NtDeckDetailDialog detail)
    {
        Click(Get<UIButton>(detail, "_skinChangeButton"));
        var list = Get<NtSkinSelectList>(detail, "SkinSelectList");
        Assert.True(Engine.RunUntil(() => list.gridPage2.transform.childCount > 0, 120));
        return list;
    }

    static NtSkinSelectListItem[] Shown(NtSkinSelectList list)
    {
        return list.gridPage2.GetComponentsInChildren<NtSkinSelectListItem>().Where(x => x.gameObject.activeSelf).ToArray();
    }

    // The detail's close button leaves the deck page, whose deck opens its detail again.
    [Fact]
    public void DeckDetailClosedByItsCloseButtonOpensAgain()
    {
        var detail = OpenDeckDetail();
        Click(detail.GetComponentInParent<DialogBase>().closeButton);
        Engine.RunFrames(2);
        Assert.Empty(Object.FindObjectsOfType<DialogBase>());
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckPage));
        Click(Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>()[0]);
        Assert.Single(Object.FindObjectsOfType<DialogBase>());
    }

    [Fact]
    public void DeckDetailShowsTheDecksNameSkinAndWinRate()
    {
        var detail = OpenDeckDetail();

        Assert.Equal("Rotation deck", Get<UILabel>(detail, "_deckNameLabel").text);
        var stats = Get<UILabel[]>(detail, "m_statisticsLabels");
        Assert.Equal("3/4", stats[0].text);
        Assert.Equal("75%", stats[1].text);
        Assert.Equal("75%", Get<UILabel>(detail, "m_winRateLabel").text);
        Assert.Equal(101, Get<int>(detail, "_currentSkinId"));
    }

    // The shop tab's skin for crystals is bought (leader_skin/buy, then leader_skin/ids), becomes owned and is set on the deck.
    [Fact]
    public void ASkinIsBoughtInTheDecksSkinListAndSetOnTheDeck()
    {
        var list = OpenSkinList(OpenDeckDetail());
        // Owned: "no change" (the class's leader) and the deck's skin; the shop: the class's skins on sale.
        Assert.Equal(new[] { "leader 1", "leader 1" }, Shown(list).Select(x => x.TxtSkinName.text));
        Click(list.btnTab2);
        Assert.Equal(new[] { "leader 1", "leader 1", "Arisa", "leader 1 B" }, Shown(list).Select(x => x.TxtSkinName.text));

        Click(Shown(list)[3]);
        Assert.True(list.ContainerBuy.activeSelf);
        Click(list.BtnBuy.transform);
        var means = Object.FindObjectsOfType<ClassSkinSelectBuyMeansDialog>().Single(d => d.transform.parent != null);
        Assert.False(Get<UIButton>(means, "_ticketButton").gameObject.activeSelf);
        Click(Get<UIButton>(means, "_crystalButton"));
        Object.FindObjectsOfType<DialogBase>().Single(d => d.ContentObj != null && d.ContentObj.GetComponent<PurchaseConfirm>() != null).ClickButton(0);

        Assert.True(Engine.RunUntil(() => list.ContainerChange.activeSelf, 300));
        var bought = server.Received.Single(r => r.Key == "leader_skin/buy").Value;
        Assert.Contains("\"product_id\":2", bought);
        Assert.Contains("\"sales_type\":" + (int)ShopCommonUtility.SalesType.crystal, bought);
        // The counts after the buy, as its reply gives them: 300 of the 500 crystals paid.
        Assert.Equal((200, 1000), (PlayerStaticData.UserCrystalCount, PlayerStaticData.UserRupyCount));
        Click(list.btnTab1);
        Assert.Contains("leader 1 B", Shown(list).Select(x => x.TxtSkinName.text));

        Click(list.BtnSwitch.transform);
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "deck/update_leader_skin"), 300));
        Assert.Contains("\"leader_skin_id\":111", server.Received.Single(r => r.Key == "deck/update_leader_skin").Value);
    }

    // A skin on offer: its video plays its emotions in turn with their voices, and a skin tapped while it plays takes over.
    [Fact]
    public void TheVideoOfASkinOnOfferPlaysItsEmotionsInTurn()
    {
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.SHOW_LEADER_ANIMATION, true);
        var list = OpenSkinList(OpenDeckDetail());
        Click(list.btnTab2);
        var sound = GameMgr.GetIns().GetSoundMgr();

        Click(Shown(list)[3]);
        Assert.Equal("Voice D", list.TxtCVName.text);
        Assert.True(list.BtnVedio.activeSelf);
        UIEventListener.Get(list.BtnVedio).OnClick();
        Assert.Equal((ClassCharaPrm.EmotionType.GREET, 111), (sound.LastVoice.Value, sound.LastVoiceSkinId));
        Click(Shown(list)[2]);
        Assert.Equal((ClassCharaPrm.EmotionType.GREET, 1), (sound.LastVoice.Value, sound.LastVoiceSkinId));

        // Stopped and played again: the next emotion of the skin, and after its last one the first again.
        var played = new System.Collections.Generic.List<ClassCharaPrm.EmotionType>();
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(list.BtnVedio).OnClick();
            UIEventListener.Get(list.BtnVedio).OnClick();
            Engine.RunFrames(2);
            played.Add(sound.LastVoice.Value);
        }
        Assert.Equal(new[] { ClassCharaPrm.EmotionType.THANK, ClassCharaPrm.EmotionType.PRAISE, ClassCharaPrm.EmotionType.GREET }, played);
    }

    // After a buy the next skin's cost is weighed against the counts its reply gave; a shortage of rupies or of crystals leads to the jump tips, whose button opens the home screen's shop.
    [Fact]
    public void AShortageAfterABuyLeadsToWhereCrystalsOrRupiesAreHad()
    {
        server.Put("leader_skin/products", ShippedReply("leader_skin/products").Replace("\"is_free\":1", "\"cost_crystal\":600,\"cost_rupy\":300"));
        server.Put("leader_skin/buy", ShippedReply("leader_skin/buy").Replace("\"crystal_num\":200,\"rupy_num\":1000", "\"crystal_num\":500,\"rupy_num\":0"));
        var detail = OpenDeckDetail();
        var list = OpenSkinList(detail);
        Click(list.btnTab2);
        Click(Shown(list)[3]);
        Click(list.BtnBuy.transform);
        Click(Get<UIButton>(Object.FindObjectsOfType<ClassSkinSelectBuyMeansDialog>().Single(d => d.transform.parent != null), "_rupyButton"));
        Object.FindObjectsOfType<DialogBase>().Single(d => d.ContentObj != null && d.ContentObj.GetComponent<PurchaseConfirm>() != null).ClickButton(0);
        Assert.True(Engine.RunUntil(() => list.ContainerChange.activeSelf, 300));

        // Arisa for 300 rupies with none left after the 1000 paid: the shortage, not the confirm; its button closes the skin list and opens the rupy's jump tips.
        BuyShort(list, "_rupyButton", "Shop_0046", "Nt_JumpTips_Coin").ClickButton(1);

        // For 600 crystals with 500: the crystal's jump tips, whose button opens the shop on the home screen.
        list = OpenSkinList(detail);
        Click(list.btnTab2);
        BuyShort(list, "_crystalButton", "Shop_0045", "Nt_JumpTips_Crystal").ClickButton(0);
        Assert.True(Engine.RunUntil(AtHome, 300));
        Assert.Equal((int)MyPageMenu.MenuIndex.Shop, MyPageMenu.Instance.CurrentIndex);
        Assert.Single(server.Received, r => r.Key == "leader_skin/buy");
    }

    // Arisa's buy with the given means: the shortage dialog's text, then its blue button's jump tips.
    static DialogBase BuyShort(NtSkinSelectList list, string means, string shortage, string tips)
    {
        Click(Shown(list).Single(x => x.TxtSkinName.text == "Arisa"));
        Click(list.BtnBuy.transform);
        Click(Get<UIButton>(Object.FindObjectsOfType<ClassSkinSelectBuyMeansDialog>().Single(d => d.transform.parent != null), means));
        Assert.DoesNotContain(Object.FindObjectsOfType<DialogBase>(), d => d.ContentObj != null && d.ContentObj.GetComponent<PurchaseConfirm>() != null);
        Object.FindObjectsOfType<DialogBase>().Single(d => d.Text == Data.SystemText.Get(shortage)).ClickButton(0);
        Engine.RunFrames(2);
        Assert.True(list == null);
        return Object.FindObjectsOfType<DialogBase>().Single(d => d.Text == Data.SystemText.Get(tips));
    }

    [Fact]
    public void SwitchingToTheSkinTheDeckAlreadyUsesSendsNothing()
    {
        var list = OpenSkinList(OpenDeckDetail());

        Click(list.BtnSwitch.transform);
        Engine.RunFrames(10);

        Assert.Equal(101, list.CurSkinID);
        Assert.DoesNotContain(server.Received, r => r.Key == "deck/update_leader_skin");
    }

    [Fact]
    public void DeckSharedAsALongCodeIsReadBackIntoTheEditor()
    {
        const string SharedCards = "100011010,100011010,100011010,100011020,100011020,100011020";
        server.Put("deck/info", Ok + "{\"deck_groups\":[{\"deck_format\":2,\"attribute_type\":1,\"decks\":[{\"deck_no\":1,\"class_id\":2,\"leader_skin_id\":102,\"deck_name\":\"Shared\",\"card_id_array\":[" + SharedCards + "]}]}]}}");
        server.Put("deck_code", Ok + "{\"deck_code\":\"x1y2\"}}");
        var detail = OpenDeckDetail();

        // The deck code button: the server's code with the QR picture of the deck's share link, and the long code kept to copy.
        Click(Get<UIButton>(detail, "_deckCodeCreateButton"));
        DialogBase shown = null;
        Assert.True(Engine.RunUntil(() => (shown = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0120")) != null, 120));
        Assert.Equal("x1y2", shown.Text);
        Assert.Equal(400, shown.GetComponentInChildren<UITexture>().mainTexture.width);
        string longCode = UIManager.GetInstance().ntCopyQRCode;

        var page = DeckCreateTests.OpenCreatePage();
        var before = Object.FindObjectsOfType<DialogBase>();
        page.GetComponentsInChildren<UIButton>(true).Single(b => b.name == "_deckCodeButton").SendMessage("OnClick");
        var codeDialog = Object.FindObjectsOfType<DialogBase>().Except(before).Single(d => d.InputAreaObjs != null);
        codeDialog.GetComponentInChildren<UIInput>().value = longCode;
        codeDialog.ClickButton(0);

        // The deck read from the code opens in the editor once the success dialog is closed.
        DialogBase success = null;
        Assert.True(Engine.RunUntil(() => (success = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0142")) != null, 60));
        success.ClickButton(0);
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        Assert.Equal(SharedCards, string.Join(",", DeckCardEditUI.CopySrcDeckData.GetCardIdList()));
        Assert.Equal(CardBasePrm.ClanType.ROYAL, DeckCardEditUI.ClassSet.MainClass);
    }
}
