/*
 * Tests for the home screen's card menu items. A GameServerStandIn serves the replies, and Get
 * reads private UI fields by reflection so each test can check layout and navigation. Most tests
 * open the page through MyPageTests.OpenMyPage. PutCrossoverPeriod chooses whether crossover/info
 * reports open periods, and OpenDeckDetail walks from the home screen to a deck detail dialog for
 * the detail tests. Tests that must not be interrupted first record the card tips and the NT deck
 * guide as finished, so no tip dialog takes their clicks.
 */
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The home screen's card items: the card item's deck menu layout and the first-time deck guide of NtMyPageItemCard.</summary>
public class MyPageCardTests : TestWorld
{
    /// <summary>
    /// Walks from the runtime type up through each base type, because GetField only sees non-public
    /// fields declared on the type it is called on. The first type that declares the name wins. If
    /// no type in the chain has the field it throws MissingFieldException, and a value of the wrong
    /// type fails the cast.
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

    // The crossover periods the home screen gets: the shipped ones, or all closed.
    static void PutCrossoverPeriod(GameServerStandIn server, bool within)
    {
        // With within true the shipped reply goes out unchanged. Otherwise string.Replace rewrites
        // every occurrence of "_period":1 to "_period":0, not just the first.
        server.Put("crossover/info", within ? ShippedReply("crossover/info") : ShippedReply("crossover/info").Replace("_period\":1", "_period\":0"));
    }

    [Fact]
    public void CardItemLaysOutTheCrossoverDeckMenuAndOpensTheDeckPage()
    {
        using (var server = new GameServerStandIn())
        {
            var menu = MyPageTests.OpenMyPage(server);
            // The deck list is set after OpenMyPage but before ShowItem, so the card item lays
            // itself out with one empty Rotation group and one empty Crossover group.
            GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData = new DeckGroupListData(new List<DeckGroup> {
                new DeckGroup(Format.Rotation, DeckAttributeType.CustomDeck, new List<DeckData>()),
                new DeckGroup(Format.Crossover, DeckAttributeType.CustomDeck, new List<DeckData>()) });
            var card = menu.MenuItems[(int)MyPageMenu.MenuIndex.Card];

            // Showing the item with this deck list is expected to reach the NtDeckPage scene by
            // itself; the last assert checks this.
            menu.ShowItem((int)MyPageMenu.MenuIndex.Card);

            // Of the three menu type roots only index 2 should be active, while the deck edit menu
            // root stays hidden.
            var roots = Get<GameObject[]>(card, "_deckEditMenuTypeRoots");
            Assert.False(roots[0].activeSelf);
            Assert.False(roots[1].activeSelf);
            Assert.True(roots[2].activeSelf);
            Assert.False(Get<GameObject>(card, "_deckEditMenuRoot").activeSelf);
            Assert.Equal(UIManager.ViewScene.NtDeckPage, UIManager.GetInstance().GetCurrentScene());
        }
    }

    [Fact]
    public void NtCardItemShowsItsFirstTimeDeckGuideOnce()
    {
        using (var server = new GameServerStandIn())
        {
            // The first tips are not saved as finished here, so opening directly on the NtCard
            // item starts its card tips.
            PutCrossoverPeriod(server, false);
            var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.NtCard);
            var item = menu.MenuItems[(int)MyPageMenu.MenuIndex.NtCard];

            // The card tips come first; the deck guide follows when they close.
            Object.FindObjectOfType<DialogBase>().ClickButton(0);

            // While the deck guide is up, the deck button is the deck card panel's own object, the
            // other two buttons are disabled, and the tips effect hangs under the deck button.
            var deckButton = Get<UIButton>(item, "_deckButton");
            Assert.Same(Get<MyPageCardPanel>(item, "_deckCardPanel").gameObject, deckButton.gameObject);
            Assert.False(Get<UIButton>(item, "_cardListButton").enabled);
            Assert.False(Get<UIButton>(item, "_deckUnlimiteButton").enabled);
            var effect = Get<Effect>(item, "_firstTipsEffect");
            Assert.Same(deckButton.transform, effect.transform.parent);

            // EventDelegate.Execute runs the button's onClick delegates directly, without any
            // input event. With crossover closed the page opens in Rotation.
            EventDelegate.Execute(deckButton.onClick);
            Assert.Equal(UIManager.ViewScene.NtDeckPage, UIManager.GetInstance().GetCurrentScene());
            Assert.Equal(Format.Rotation, DeckListUI.NtFormat);

            // Coming back to the MyPage scene may rebuild the menu, so the NtCard item is looked
            // up again instead of reusing the earlier reference.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = (int)MyPageMenu.MenuIndex.NtCard });
            item = ((MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene()).MenuItems[(int)MyPageMenu.MenuIndex.NtCard];
            // One frame lets the item run its setup. No dialog, an enabled list button and no
            // effect show that the guide counts as already seen.
            Engine.Frame();
            Assert.Null(Object.FindObjectOfType<DialogBase>());
            Assert.True(Get<UIButton>(item, "_cardListButton").enabled);
            Assert.Null(Get<Effect>(item, "_firstTipsEffect"));
        }
    }

    [Fact]
    public void NtCardCrossoverButtonOnlyInformsOutsideTheCrossoverPeriod()
    {
        using (var server = new GameServerStandIn())
        {
            // Periods are closed and both tip flags are saved, so the only dialog that can appear
            // is the one the crossover button opens.
            PutCrossoverPeriod(server, false);
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
            var menu = MyPageTests.OpenMyPage(server);
            menu.ShowItem((int)MyPageMenu.MenuIndex.NtCard);
            var crossover = Get<UIButton>(menu.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_crossoverButton");

            // Outside the period the click only opens a notice and stays on MyPage. ClickButton(0)
            // closes that notice before the next step.
            EventDelegate.Execute(crossover.onClick);
            Assert.Equal(UIManager.ViewScene.MyPage, UIManager.GetInstance().GetCurrentScene());
            Object.FindObjectOfType<DialogBase>().ClickButton(0);

            // Reopening the period takes a fresh mypage fetch. The same crossover button reference
            // is clicked again after setup finishes, waiting at most 300 frames.
            PutCrossoverPeriod(server, true);
            menu.RefreshMyPageInfo();
            Assert.True(Engine.RunUntil(() => menu.IsSetupComplete, 300));
            EventDelegate.Execute(crossover.onClick);
            Assert.Equal(UIManager.ViewScene.NtDeckPage, UIManager.GetInstance().GetCurrentScene());
            Assert.Equal(Format.Crossover, Data.CurrentFormat);
        }
    }

    // From the home screen: the deck card, the format's deck list from deck/info and the first row's detail.
    static NtDeckDetailDialog OpenDeckDetail(GameServerStandIn server)
    {
        // Same preparation as the crossover test. In addition, Cute.Toolbox gets a new
        // QualityManager and AssetManager before the deck page loads.
        PutCrossoverPeriod(server, false);
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
        Cute.Toolbox.QualityManager = new Cute.QualityManager();
        Cute.Toolbox.AssetManager = new Cute.AssetManager();
        var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.NtCard);

        EventDelegate.Execute(Get<UIButton>(menu.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckButton").onClick);
        var page = UIManager.GetInstance().GetUiBaseOfCurrentScene();
        // The result of this wait is not asserted; the deck/info assertion that follows fails
        // instead if the page never asked for its decks.
        Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 120);
        // Last picks the most recent deck/info request, so earlier requests made during startup do
        // not count.
        Assert.Contains("\"deck_format\":2", server.Received.Last(r => r.Key == "deck/info").Value);
        var rows = Get<UIGrid>(page, "_deckGrid").GetComponentsInChildren<UIButton>();
        Assert.Equal(new[] { "Rotation deck" }, rows.Select(r => r.GetComponentInChildren<UILabel>().text));

        rows[0].OnClick();
        // Single keeps only the detail dialog whose parent holds a DialogBase. It throws if there
        // is no such dialog or more than one.
        var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
        // Two frames let the dialog fill its labels before the name is read.
        Engine.RunFrames(2);
        Assert.Equal("Rotation deck", Get<UILabel>(detail, "_deckNameLabel").text);
        return detail;
    }

    [Fact]
    public void DeckButtonListsTheFormatsDecksAndARowOpensItsDetailAndSkinList()
    {
        using (var server = new GameServerStandIn())
        {
            // The leader animation setting is switched on so that the skin list's video button has
            // an animation to play.
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.SHOW_LEADER_ANIMATION, true);
            var detail = OpenDeckDetail(server);
            Get<UIButton>(detail, "_skinChangeButton").GetComponent<UIEventListener>().OnClick();
            var list = Get<NtSkinSelectList>(detail, "SkinSelectList");
            // gridPage2 gets its children only after the skin list loads, so the test waits up to
            // 120 frames for them.
            Assert.True(Engine.RunUntil(() => list.gridPage2.transform.childCount > 0, 120));

            // The deck's leader 101: its voice actor's name from the skin shop's texts; its animation
            // plays the first of its emotions in the skin emotion master, with that voice.
            Assert.Equal("Voice B", list.TxtCVName.text);
            UIEventListener.Get(list.BtnVedio).OnClick();
            // The tuple compares the sound manager's last voice and its skin id in a single
            // assertion.
            Assert.Equal((ClassCharaPrm.EmotionType.GREET, 101), (GameMgr.GetIns().GetSoundMgr().LastVoice.Value, GameMgr.GetIns().GetSoundMgr().LastVoiceSkinId));
        }
    }

    [Fact]
    public void TheDeckDetailsSleeveButtonListsTheOwnedSleevesOfTheSleeveMasterAndSetsTheChosenOne()
    {
        using (var server = new GameServerStandIn())
        {
            var detail = OpenDeckDetail(server);
            UIEventListener.Get(Get<UIButton>(detail, "_sleeveChangeButton").gameObject).OnClick();
            NtSleeveSelection picker = null;
            // The assignment inside the lambda keeps the picker that was found. Only a picker
            // parented under a DialogBase counts.
            Assert.True(Engine.RunUntil(() => (picker = Object.FindObjectsOfType<NtSleeveSelection>().FirstOrDefault(x => x.transform.parent != null && x.transform.parent.GetComponent<DialogBase>() != null)) != null, 120));

            // The sleeves of the sleeve master that the glow sleeve list says the player owns.
            var items = Get<UIGrid>(picker, "_grid").GetChildList();
            // The item names are the sleeve ids, in grid order.
            Assert.Equal(new[] { "1", "2" }, items.Select(t => t.name));
            // Choosing the second item, named "2", must send deck/update_sleeve with that id. The
            // test waits up to 60 frames for the request.
            UIEventListener.Get(items[1].gameObject).OnClick();
            Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "deck/update_sleeve"), 60));
            Assert.Contains("\"sleeve_id\":2", server.Received.Single(r => r.Key == "deck/update_sleeve").Value);
        }
    }

    [Fact]
    public void ADeckSharedAsTheQRCodeOfItsDetailIsScannedIntoTheDeckCreationPage()
    {
        using (var server = new GameServerStandIn())
        {
            // Ok carries only the header and the opening of data. Each reply below appends its
            // data object and the final closing brace.
            const string Ok = "{\"data_headers\":{\"result_code\":1},\"data\":";
            // A player with a deck of the shipped cards and an empty deck; the QR scanner switched on.
            server.Put("deck/info", Ok + "{\"deck_groups\":[{\"deck_format\":2,\"attribute_type\":1,\"decks\":["
                + "{\"deck_no\":1,\"class_id\":1,\"leader_skin_id\":101,\"deck_name\":\"Shared\",\"card_id_array\":[100011010,100011010,100011020,100011030]},"
                + "{\"deck_no\":2,\"class_id\":1,\"leader_skin_id\":101,\"deck_name\":\"New\",\"card_id_array\":[]}]}]}}");
            // QRCODE_SCAN_FLAG in the open flag list is what switches the scanner on.
            server.Put("check/click_game", Ok + "{\"open_flag_list\":[\"PC_PLATFORM_LOGIN_FLAG\",\"DECK_CODE_INTERFACE\",\"QRCODE_SCAN_FLAG\"]}}");
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
            // This test boots from the title rather than OpenMyPage, so the check/click_game reply
            // is actually fetched. It waits up to 3000 frames to reach home.
            TitleStepsTests.BootToTitle(server);
            Assert.True(Engine.RunUntil(AtHome, 3000));

            // The deck page's first deck, its detail's code button: the QR picture of the deck's share link.
            UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.NtCard].gameObject.SendMessage("OnClick");
            EventDelegate.Execute(Get<UIButton>(MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckButton").onClick);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckPage) && UIManager.GetInstance().IsReadyViewScene, 120));
            Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>()[0].OnClick();
            var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
            Engine.RunFrames(2);
            Get<UIButton>(detail, "_deckCodeCreateButton").GetComponent<UIEventListener>().OnClick();
            DialogBase shown = null;
            // The share dialog is found by its title text "Card_0120".
            Assert.True(Engine.RunUntil(() => (shown = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0120")) != null, 120));
            var picture = (Texture2D)shown.GetComponentInChildren<UITexture>().mainTexture;
            // The texture's pixels are decoded back into the text the QR picture encodes, and only
            // the end of the link is checked.
            string link = QRCodeUtility.DecodeContentText(picture.GetPixels32(), picture.width, picture.height);
            Assert.EndsWith("/1.1.a.a.b.c?lang=en", link);

            // The rank match's empty deck opens the deck creation page, whose QR button reads the scanned link.
            UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Battle].gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(AtHome, 300));
            var battle = MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
            EventDelegate.Execute(Get<UIButton>(battle, "_rankMatchButton").onClick);
            EventDelegate.Execute(Get<UIButton>(Get<object>(battle, "_rankMatchLayouts"), "RotationButton").onClick);
            DeckUI empty = null;
            // The empty deck is the DeckUI whose Deck has no cards. Opening it leads to the deck
            // creation page.
            Assert.True(Engine.RunUntil(() => (empty = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.Deck != null && d.Deck.IsNoCard())) != null, 120));
            empty.gameObject.SendMessage("OnClick");
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckCreatePage) && UIManager.GetInstance().IsReadyViewScene, 60));
            // Setting SCAN_TEXT stands in for the scanner's result, so the QR button reads the
            // decoded link.
            NtUniSdk.Unity3d.SdkU3d.setPropStr(NtUniSdk.Unity3d.SdkApi.SCAN_TEXT, link);
            // GetComponentsInChildren(true) includes inactive buttons, and Single requires exactly
            // one named _deckQRCodeButton.
            UIManager.GetInstance().GetUiBaseOfCurrentScene().GetComponentsInChildren<UIButton>(true).Single(b => b.name == "_deckQRCodeButton").SendMessage("OnClick");

            DialogBase success = null;
            // "Card_0142" is the dialog shown after a successful read. Its first button moves on
            // to DeckCardEdit.
            Assert.True(Engine.RunUntil(() => (success = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0142")) != null, 60));
            success.ClickButton(0);
            Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
            // The copied deck has the shared deck's card ids in order, with the repeated id kept
            // twice.
            Assert.Equal(new[] { 100011010, 100011010, 100011020, 100011030 }, Wizard.DeckCardEdit.DeckCardEditUI.CopySrcDeckData.GetCardIdList());
        }
    }
}
