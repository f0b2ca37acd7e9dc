/*
 * Tests deck building: choosing classes on the creation page, the deck list dialogs that lead to
 * that page or to matching, and decks taken in from a deck code or from the deck introduction. The
 * constructor builds the game managers and a NetworkManager, then clears static state before each
 * test, because xUnit makes a new instance per test while those statics persist. OpenCreatePage,
 * internal so that other suites reuse it, opens the page and waits for its scene. Child, Click and
 * ClassButtons then find and press its parts by name. Tests that need the network set a reply with
 * Put and point the application server URL at it. They then check the scene reached and what
 * DeckCardEditUI holds.
 */
using System.Collections.Generic;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Xunit;

/// <summary>Deck building: the deck creation page, the decide dialogs that lead to it and the deck introduction.</summary>
public class DeckCreateTests : TestWorld
{
    public DeckCreateTests()
    {
        BuildGameManagers();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        // Earlier tests may leave maintenance codes, a class set or used class ids behind, so each
        // is reset here so that a test starts without them.
        Data.MaintenanceCodeList.Clear();
        DeckCardEditUI.ClassSet = new ClassSet(0, 10);
        NtDeckCreatePage.UsedClassIdList.Clear();
    }

    private static T Child<T>(GameObject root, string name) where T : Component
    {
        // Passing true includes inactive objects, so parts hidden at the moment are still found;
        // First takes the earliest match in hierarchy order and throws if there is none.
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    private static void Click(GameObject go)
    {
        // SendMessage calls OnClick on every component of the object that defines it.
        go.SendMessage("OnClick");
    }

    internal static NtDeckCreatePage OpenCreatePage()
    {
        NtDeckCreatePage.ShowDeckCreatePage(null);
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsReadyViewScene, 10));
        // The cast fails if a scene other than the creation page is current once the wait ends.
        return (NtDeckCreatePage)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    private static ClassSelectionButton[] ClassButtons(NtDeckCreatePage page)
    {
        // Without the include-inactive flag only active class buttons are returned, so the counts
        // asserted below are the buttons shown.
        return Child<UIGrid>(page.gameObject, "_classButtonGrid").GetComponentsInChildren<ClassSelectionButton>();
    }

    private static ClassSelectionButton ClassButton(NtDeckCreatePage page, int classId)
    {
        return ClassButtons(page).Single(b => b.ClassCharacterMasterData.class_id == classId);
    }

    [Fact]
    public void CreatePageDecidesTheClassOfTheNewDeckAndOpensTheEditor()
    {
        Data.CurrentFormat = Format.Rotation;
        var page = OpenCreatePage();
        Assert.Equal(8, ClassButtons(page).Length);

        Click(ClassButton(page, 3).gameObject);
        // The selected class info shows the clicked class's leader name before anything is
        // decided.
        Assert.Equal("leader 3", Child<UILabel>(Child<ClassInfoParts>(page.gameObject, "_selectClassInfo").gameObject, "_charaNameLabel").text);
        Click(Child<UIButton>(page.gameObject, "_decideButton").gameObject);

        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        // Worked: class id 3, chosen here, becomes ClanType.WITCH as the new deck's main class.
        Assert.Equal(CardBasePrm.ClanType.WITCH, DeckCardEditUI.ClassSet.MainClass);
    }

    [Fact]
    public void CrossoverNeedsTwoClassesAndIgnoresAThird()
    {
        Data.CurrentFormat = Format.Crossover;
        var page = OpenCreatePage();
        var decide = Child<UIButton>(page.gameObject, "_decideButton").gameObject;

        Click(ClassButton(page, 2).gameObject);
        Click(decide);
        // With a single class picked in Crossover, decide leaves the creation page in place.
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckCreatePage));

        Click(ClassButton(page, 5).gameObject);
        Click(ClassButton(page, 7).gameObject);
        // A third pick is refused: class 7 is darkened by its _darkMask, and the decision below
        // uses only 2 and 5.
        Assert.True(ClassButton(page, 7).transform.Find("_darkMask").gameObject.activeSelf);
        Click(decide);

        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        // The first class picked, 2, becomes the main class and the second, 5, the sub class:
        // ROYAL and NECRO.
        Assert.Equal(CardBasePrm.ClanType.ROYAL, DeckCardEditUI.ClassSet.MainClass);
        Assert.Equal(CardBasePrm.ClanType.NECRO, DeckCardEditUI.ClassSet.SubClass);
    }

    [Fact]
    public void IncompleteDialogOpensDeckCreationForAnEmptyDeck()
    {
        var deckList = UIManager.GetInstance().CreateDialogClose();
        var deck = DeckTests.Deck(Format.Unlimited, 4, 0);

        // No confirm click is needed, since creating the dialog for this deck goes straight to the
        // creation page.
        InCompleteDeckDecideDialog.Create(deckList, deck);

        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.NtDeckCreatePage));
        Assert.Equal(Format.Unlimited, Data.CurrentFormat);
        Assert.Equal(Format.Unlimited, DeckListUI.NtFormat);
    }

    [Fact]
    public void RankMatchConfirmSendsAShortDeckToTheEditorAsABattleRetry()
    {
        var deckList = UIManager.GetInstance().CreateDialogClose();
        var deck = DeckTests.Deck(Format.Rotation, 6, 30);

        FreeAndRankMatchDeckSelectConfirmDialog.Create(deckList, deck, false);
        // Single requires that exactly one dialog besides the deck list is open, namely the
        // confirm just created.
        var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d != deckList);
        Assert.Equal("Dia_DeckSelect_002_Title", dialog.Title);
        dialog.ClickButton(0);

        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        Assert.Same(deck, DeckCardEditUI.EditDeck);
        // Assert.Same above checks that the editor holds the very deck object passed in, and the
        // editor is flagged as a battle retry.
        Assert.True(((DeckCardEditUI)UIManager.GetInstance().GetUiBaseOfCurrentScene()).IsBattleRetry);
    }

    [Fact]
    public void IncompleteDialogShowsDeckMaintenanceInsteadOfTheEditor()
    {
        // With the deck maintenance code present, the same dialog shows another title and takes
        // another route.
        Data.MaintenanceCodeList.Add(NetworkDefine.MAINTENANCE_TYPE.DECK_MAINTENANCE);
        var deckList = UIManager.GetInstance().CreateDialogClose();

        InCompleteDeckDecideDialog.Create(deckList, DeckTests.Deck(Format.Rotation, 7, 41));
        var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d != deckList);
        Assert.Equal("Dia_DeckSelect_003_Title", dialog.Title);
        dialog.ClickButton(0);

        Assert.False(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
        // Button 0 then opens a System_0022 dialog, and the scene stays off the editor.
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "System_0022");
    }

    [Fact]
    public void RankMatchConfirmDecidesAFullDeckAndGoesToMatching()
    {
        using (var server = new GameServerStandIn())
        {
            // LatestMonth is expected to take the month this reply gives once matching starts.
            server.Put("rank_battle/get_latest_master_point", "{\"data_headers\":{\"result_code\":1},\"data\":{\"month\":202405}}");
            CustomPreference.SetApplicationServerURL(server.Url);
            var deckList = UIManager.GetInstance().CreateDialogClose();
            var deck = DeckTests.Deck(Format.Unlimited, 9, 40);

            FreeAndRankMatchDeckSelectConfirmDialog.Create(deckList, deck, false);
            Object.FindObjectsOfType<DialogBase>().Single(d => d != deckList).ClickButton(0);
            // Here button 0 reaches the rank match scene, which is waited on because a request
            // comes before it.
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.RankMatch), 60));

            Assert.Equal(9, GameMgr.GetIns().GetDataMgr().GetSelectDeckId());
            Assert.Equal(Format.Unlimited, GameMgr.GetIns().GetDataMgr().GetSelectDeckFormat());
            Assert.Equal(202405, MasterResetMonthTask.LatestMonth);
        }
    }

    private static DialogBase OpenDeckCodeDialog(NtDeckCreatePage page)
    {
        Click(Child<UIButton>(page.gameObject, "_deckCodeButton").gameObject);
        // The code dialog is told apart as the only dialog with InputAreaObjs set; Single fails if
        // another input dialog is open.
        return Object.FindObjectsOfType<DialogBase>().Single(d => d.InputAreaObjs != null);
    }

    [Fact]
    public void DeckCodeFromTheServerBuildsTheDeckInTheEditor()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("deck", "{\"data_headers\":{\"result_code\":1},\"data\":{\"clan\":4,\"sub_clan\":10,\"card_id_array\":[500,501,502]}}");
            CustomPreference.SetApplicationServerURL(server.Url);
            Data.CurrentFormat = Format.Rotation;
            DeckCardEditUI.CurrentDeckId = 2;
            var slot = DeckTests.Deck(Format.Rotation, 2, 0);
            // CurrentDeckId 2 and a deck list holding a Rotation slot with that number let the
            // editor place the deck read from the code into that slot, which Assert.Same checks
            // below.
            GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData = new DeckGroupListData(new List<DeckGroup> { new DeckGroup(Format.Rotation, DeckAttributeType.CustomDeck, new List<DeckData> { slot }) });
            var page = OpenCreatePage();

            var codeDialog = OpenDeckCodeDialog(page);
            codeDialog.GetComponentInChildren<UIInput>().value = "abcd";
            codeDialog.ClickButton(0);
            DialogBase success = null;
            // The success dialog comes only after the deck reply, so the test polls for it by its
            // Card_0142 title.
            Assert.True(Engine.RunUntil(() => (success = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0142")) != null, 60));
            success.ClickButton(0);

            Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
            Assert.Same(slot, DeckCardEditUI.EditDeck);
            // The cards arrive through CopySrcDeckData in reply order, and clan 4 in the reply
            // sets DRAGON as the main class.
            Assert.Equal(new List<int> { 500, 501, 502 }, DeckCardEditUI.CopySrcDeckData.GetCardIdList());
            Assert.Equal(CardBasePrm.ClanType.DRAGON, DeckCardEditUI.ClassSet.MainClass);
        }
    }

    [Fact]
    public void AlteredLongDeckCodeIsRefused()
    {
        var page = OpenCreatePage();

        // "AADEAgEKZAAAAQAAcg" is class 2's three 100s and three 101s; one card changed breaks its check byte.
        var codeDialog = OpenDeckCodeDialog(page);
        codeDialog.GetComponentInChildren<UIInput>().value = "AADEAgEKZAAAAQABcg";
        // Button 0 submits the code, and the refusal dialog is checked without running any frames.
        codeDialog.ClickButton(0);

        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "Nt_DeckEdit_048");
        Assert.False(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
    }

    [Fact]
    public void DeckIntroductionFromDeckCreationShowsTheIntroducedDecks()
    {
        using (var server = new GameServerStandIn())
        {
            server.Put("introduce_deck/info", "{\"data_headers\":{\"result_code\":1},\"data\":{\"introduce_decks\":[{\"deck_format\":3,\"player_name\":\"Aki\",\"detail\":\"fast\",\"top_card_id\":600,"
                + "\"deck\":{\"deck_no\":1,\"class_id\":2,\"deck_name\":\"Royal rush\",\"card_id_array\":[600,600,601,602,603]}}]}}");
            CustomPreference.SetApplicationServerURL(server.Url);
            Zenvalor.OpenFlagMgr.Set(Zenvalor.OpenFlagType.DECK_CODE_INTERFACE, true);
            var master = CardMaster.GetInstance();
            // These four master entries give each of the introduced deck's cards a type and a
            // cost, and the counts and curve below are derived from them.
            master.AddCardParameter(new CardParameter { CardId = 600, ResourceCardId = 600, CharType = CardBasePrm.CharaType.NORMAL, Cost = 1 });
            master.AddCardParameter(new CardParameter { CardId = 601, ResourceCardId = 601, CharType = CardBasePrm.CharaType.SPELL, Cost = 2 });
            master.AddCardParameter(new CardParameter { CardId = 602, ResourceCardId = 602, CharType = CardBasePrm.CharaType.CHANT_FIELD, Cost = 9 });
            master.AddCardParameter(new CardParameter { CardId = 603, ResourceCardId = 603, CharType = CardBasePrm.CharaType.CLASS, Cost = 0 });
            Data.CurrentFormat = Format.Rotation;
            var page = OpenCreatePage();

            OpenDeckCodeDialog(page).ClickButton(1);
            DeckIntroductionItem item = null;
            // The test waits until the item's OnClick is set, so that it has been filled from the
            // reply.
            Assert.True(Engine.RunUntil(() => (item = Object.FindObjectsOfType<DeckIntroductionItem>().FirstOrDefault(i => i.OnClick != null)) != null, 60));

            Assert.Equal("Aki", Child<UILabel>(item.gameObject, "_playerName").text);
            Assert.Equal("Royal rush", Child<UILabel>(item.gameObject, "_deckName").text);
            Assert.Equal(284, Child<UILabel>(item.gameObject, "_deckName").width);
            // Two followers, one spell, one amulet; the class card counts as none of them.
            Assert.Equal(new[] { "2", "1", "1" }, new[] { "_followerCount", "_spellCount", "_amuletCount" }.Select(n => Child<UILabel>(item.gameObject, n).text));
            // Worked: 603 at cost 0 puts one in slot 0, the two 600s at cost 1 put two in slot 1,
            // 601 at cost 2 puts one in slot 2, and 602 at cost 9 lands in slot 8, the ninth and
            // last. Unlike the type counts, the class card is counted in the curve.
            Assert.Equal(new[] { 1, 2, 1, 0, 0, 0, 0, 0, 1 }, Child<CostCurveUI>(item.gameObject, "_costCurve").CostCounts);

            // The deck picked opens in the editor as a copy.
            Click(Child<UIButton>(item.gameObject, "_button").gameObject);
            // The item's button opens the editor with no dialog in between, since no frames run
            // before this check.
            Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
            Assert.Equal("Royal rush", DeckCardEditUI.CopySrcDeckData.GetDeckName());
        }
    }
}
