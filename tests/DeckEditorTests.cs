/*
 * Drives the deck editor end to end against a GameServerStandIn: each test boots to the home
 * screen and reaches the editor by the clicks a player makes, then checks labels, grid rows and
 * the JSON the editor posts. Helpers wait for a scene to be ready (Ready, Editor), read labels and
 * rows by their child names, and parse the latest request body sent to a path (Sent). A test that
 * needs a different reply calls server.Put before booting, because the boot and later screens
 * fetch their replies as they go. The tests cover a full deck's swap and save, a new deck's
 * incomplete save, a refused save, and the deck code's premium card check.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Xunit;

/// <summary>The deck editor, opened from the deck page, deck creation and the match's card list by clicks from the program's start: its rows, its save (deck/update) and its back button.</summary>
public class DeckEditorTests : TestWorld
{
    /// <summary>
    /// Delegates to MyPageBattleTests.Get, which reads the member with that name, so the tests can
    /// reach private buttons, grids and labels.
    /// </summary>
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    /// <summary>
    /// Both checks must hold, so a scene that is current but still loading counts as not ready.
    /// </summary>
    static bool Ready(UIManager.ViewScene scene)
    {
        return UIManager.GetInstance().IsCurrentScene(scene) && UIManager.GetInstance().IsReadyViewScene;
    }

    /// <summary>
    /// Fails the test if the editor scene is not ready within 60 units of RunUntil. The cast throws
    /// if another scene's UI is current.
    /// </summary>
    static DeckCardEditUI Editor()
    {
        Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.DeckCardEdit), 60));
        return (DeckCardEditUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    /// <summary>
    /// The true argument includes inactive labels. Single throws when no label has the name or when
    /// several do.
    /// </summary>
    static string Text(Component c, string name) => c.GetComponentsInChildren<UILabel>(true).Single(l => l.name == name).text;

    // The rows of one of the editor's grids, by their cards' names.
    static UIButton[] Rows(DeckCardEditUI editor, string grid) => Get<UIGrid>(editor, grid).GetComponentsInChildren<UIButton>();

    /// <summary>
    /// Throws when the card has no row or more than one, so a missing card fails at the lookup,
    /// before any click.
    /// </summary>
    static UIButton Row(DeckCardEditUI editor, string grid, string card) => Rows(editor, grid).Single(r => Text(r, "NameLabel") == card);

    /// <summary>
    /// Waits for at least one request on the path, then parses the last body sent to it. A test
    /// that saves twice sees only the second body.
    /// </summary>
    static LitJson.JsonData Sent(GameServerStandIn server, string path)
    {
        Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == path), 300));
        return LitJson.JsonMapper.ToObject(server.Received.Last(r => r.Key == path).Value);
    }

    // From the program's start: the home screen's card item, its unlimited deck button, the deck page's
    // deck (the shipped 40 cards) and its detail's edit button.
    static DeckCardEditUI OpenTheUnlimitedDeck(GameServerStandIn server)
    {
        // Set before BootToHome, so the boot already sees the card tips as finished and the deck
        // card guide flag as set.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
        Assert.True(BootToHome(server));
        Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.NtCard]);
        Click(Get<UIButton>(MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_deckUnlimiteButton"));
        Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.NtDeckPage), 120));
        // Single requires the deck page to show exactly one deck.
        Click(Get<UIGrid>(UIManager.GetInstance().GetUiBaseOfCurrentScene(), "_deckGrid").GetComponentsInChildren<UIButton>().Single());
        // Takes the NtDeckDetailDialog whose parent carries a DialogBase. Single throws if there
        // is none or if there are several.
        var detail = Object.FindObjectsOfType<NtDeckDetailDialog>().Single(d => d.transform.parent.GetComponent<DialogBase>() != null);
        // Two frames pass before the edit button is clicked, so the detail dialog has updated
        // first.
        Engine.RunFrames(2);
        Click(Get<UIButton>(detail, "m_editButton"));
        return Editor();
    }

    /// <summary>
    /// One save is expected in the whole test: the match's path opens the same editor, and backing
    /// out of it sends nothing.
    /// </summary>
    [Fact]
    public void ADeckOfTheDeckPageShowsItsFortyCardsAndSavesOneOutOneInAndTheMatchsEditButtonReachesTheEditorWhoseBackLeavesIt()
    {
        using (var server = new GameServerStandIn())
        {
            var editor = OpenTheUnlimitedDeck(server);
            // The count label reads cards held over the maximum, so "40/40" is a full deck.
            Assert.Equal("Unlimited deck", Get<UILabel>(editor, "_deckNameLabel").text);
            Assert.Equal("40/40", Get<UILabel>(editor, "_cardCountLabel").text);
            Assert.Equal(new[] { "Goblin", "Fighter", "Knight", "Acolyte" }, Rows(editor, "_deckGrid").Select(r => Text(r, "NameLabel")));
            Assert.Equal("10", Text(Row(editor, "_deckGrid", "Goblin"), "CountLabel"));
            // The class's cards: the shipped master's are all neutral.
            Assert.Equal(6, Rows(editor, "_cardPoolGrid").Length);

            // Full, a held card goes in only after one came out.
            Click(Row(editor, "_cardPoolGrid", "Ward Stone"));
            // The count is unchanged, so clicking a pool card did nothing while the deck was full.
            Assert.Equal("40/40", Get<UILabel>(editor, "_cardCountLabel").text);
            // Clicking a deck row takes one copy out: 40 becomes 39.
            Click(Row(editor, "_deckGrid", "Goblin"));
            Assert.Equal("39/40", Get<UILabel>(editor, "_cardCountLabel").text);
            // Now the card fits: 39 becomes 40, Goblin drops from 10 to 9, and Ward Stone gets a
            // new row with 1.
            Click(Row(editor, "_cardPoolGrid", "Ward Stone"));
            Assert.Equal("40/40", Get<UILabel>(editor, "_cardCountLabel").text);
            Assert.Equal("9", Text(Row(editor, "_deckGrid", "Goblin"), "CountLabel"));
            Assert.Equal("1", Text(Row(editor, "_deckGrid", "Ward Stone"), "CountLabel"));

            // The deck list is captured before the save, so the lookup after the reply checks that
            // this same object was updated.
            var deckList = GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData;
            Click(Get<UIButton>(editor, "_saveButton"));
            var sent = Sent(server, "deck/update");
            // The request carries deck number 2, and the lookup further down reads the deck by
            // that same number.
            Assert.Equal(2, (int)sent["deck_no"]);
            var cards = Enumerable.Range(0, sent["card_id_array"].Count).Select(i => (int)sent["card_id_array"][i]).ToList();
            Assert.Equal(40, cards.Count);
            // The counts 9 and 1 match the Goblin and Ward Stone rows shown before the save.
            Assert.Equal(9, cards.Count(id => id == 100011010));
            Assert.Equal(1, cards.Count(id => id == 100011050));
            // After the reply, the save returns to the deck page.
            Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.NtDeckPage), 120));
            var saved = deckList.GetDeckByAttribute(DeckAttributeType.CustomDeck, 2, Format.Unlimited);
            // The stored deck holds the same ids, in the same order, as the request.
            Assert.Equal(cards, saved.GetCardIdList());
            Assert.True(saved.GetDeckIsComplete());

            // The free match's deck decision, its card list's edit button: the editor, whose back goes home.
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Battle]);
            Assert.True(Engine.RunUntil(AtHome, 300));
            var item = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
            // The first card panel, then its unlimited free match button, then button2 of the deck
            // tap from ViewsTests.
            Click(item.CardPanelList[0]);
            Click(Get<UIButton>(item, "_unlimitedButtonFreeMatch"));
            Click(ViewsTests.TapTheDeck().button2);
            UICardList list = null;
            // The predicate assigns list as it searches, then waits for the list's _loadingEnd
            // before any of its buttons is used.
            Assert.True(Engine.RunUntil(() => (list = Object.FindObjectOfType<UICardList>()) != null && list._loadingEnd, 60));
            Click(list.GetComponentsInChildren<UIButton>(true).Single(b => b.name == "_blueButton"));
            editor = Editor();
            Assert.Equal("40/40", Get<UILabel>(editor, "_cardCountLabel").text);
            Click(Get<UIButton>(editor, "_backButton"));
            Assert.True(Engine.RunUntil(AtHome, 300));
            // Exactly one deck/update in total, from the first save, so leaving by the back button
            // sent no save.
            Assert.Single(server.Received.Where(r => r.Key == "deck/update"));
        }
    }

    /// <summary>
    /// A class picked in deck creation opens an empty editor. Three cards saved give an incomplete
    /// deck that is still stored.
    /// </summary>
    [Fact]
    public void ANewDeckOfDeckCreationsClassDecisionSavesThreeCardsAsIncomplete()
    {
        using (var server = new GameServerStandIn())
        {
            BootWithAnEmptyRotationDeck(server);
            var page = OpenDeckCreation();
            // Picks the class button whose master data has class_id 3. That value comes back as
            // class_id in the request.
            Click(Get<UIGrid>(page, "_classButtonGrid").GetComponentsInChildren<ClassSelectionButton>().Single(b => b.ClassCharacterMasterData.class_id == 3));
            Click(Get<UIButton>(page, "_decideButton"));

            var editor = Editor();
            Assert.Equal("0/40", Get<UILabel>(editor, "_cardCountLabel").text);
            Assert.Empty(Rows(editor, "_deckGrid"));
            Click(Row(editor, "_cardPoolGrid", "Goblin"));
            Click(Row(editor, "_cardPoolGrid", "Goblin"));
            Click(Row(editor, "_cardPoolGrid", "Knight"));
            Assert.Equal("3/40", Get<UILabel>(editor, "_cardCountLabel").text);
            var deckList = GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData;
            Click(Get<UIButton>(editor, "_saveButton"));

            var sent = Sent(server, "deck/update");
            // One tuple compares all three fields, so a failed assertion shows deck_no, class_id
            // and deck_format together.
            Assert.Equal((1, 3, 2), ((int)sent["deck_no"], (int)sent["class_id"], (int)sent["deck_format"]));
            // Comparing the JSON text checks the click order: both Goblin clicks first, then
            // Knight.
            Assert.Equal("[100011010,100011010,100011030]", sent["card_id_array"].ToJson());
            Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.NtDeckPage), 120));
            var saved = deckList.GetDeckByAttribute(DeckAttributeType.CustomDeck, 1, Format.Rotation);
            Assert.Equal(new[] { 100011010, 100011010, 100011030 }, saved.GetCardIdList());
            // 3 cards out of 40 is not a complete deck, yet the server reply still stores it.
            Assert.False(saved.GetDeckIsComplete());
        }
    }

    /// <summary>
    /// A refused save leaves the editor open and keeps both its edited count and the stored deck
    /// unchanged.
    /// </summary>
    [Fact]
    public void ASaveRefusedByTheServerKeepsTheEditorWithItsCards()
    {
        using (var server = new GameServerStandIn())
        {
            // Changes the shipped reply's result_code from 1 to 201 before booting, so only this
            // reply is refused.
            server.Put("deck/update", ShippedReply("deck/update").Replace("\"result_code\":1", "\"result_code\":201"));
            var editor = OpenTheUnlimitedDeck(server);
            Click(Row(editor, "_deckGrid", "Goblin"));
            var deckList = GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData;

            Click(Get<UIButton>(editor, "_saveButton"));
            // Only waits for the request to be sent; its body is not checked here.
            Sent(server, "deck/update");
            DialogBase error = null;
            // The error dialog is found by its title. Button 0 then closes it, and two frames pass
            // before the scene is checked.
            Assert.True(Engine.RunUntil(() => (error = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "ErrorHeader_0201")) != null, 60));
            error.ClickButton(0);
            Engine.RunFrames(2);
            Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
            // The editor keeps its unsaved 39 cards, while the stored deck below still holds the
            // 40 it had before.
            Assert.Equal("39/40", Get<UILabel>(editor, "_cardCountLabel").text);
            Assert.Equal(40, deckList.GetDeckByAttribute(DeckAttributeType.CustomDeck, 2, Format.Unlimited).GetCardIdList().Count);
        }
    }

    // The program started with the rank match's rotation decks: the shipped empty deck after one with a card,
    // so that the format's page shows.
    static void BootWithAnEmptyRotationDeck(GameServerStandIn server)
    {
        // Inserts a deck number 3 holding one card ahead of deck 1 in the shipped deck/info list.
        // String.Replace must find this exact text, or the reply goes out unchanged and no deck 3
        // appears.
        server.Put("deck/info", ShippedReply("deck/info").Replace("[{\"deck_no\":1,", "[{\"deck_no\":3,\"class_id\":1,\"deck_name\":\"Short\",\"card_id_array\":[100011010]},{\"deck_no\":1,"));
        // Marks the SoroPlay tips as finished before the boot reads them.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlay);
        Assert.True(BootToHome(server));
    }

    // From the home screen: the rank match's rotation decks, whose empty deck opens deck creation.
    static UIBase OpenDeckCreation()
    {
        // CardPanelList[1] is the rank match panel. _rankMatchLayouts is read as a plain object,
        // only to get its RotationButton.
        var battle = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        Click(battle.CardPanelList[1]);
        Click(Get<UIButton>(Get<object>(battle, "_rankMatchLayouts"), "RotationButton"));
        DeckUI empty = null;
        // Waits for a DeckUI whose deck has no cards. FirstOrDefault takes the first one found, so
        // the empty deck's position is not checked.
        Assert.True(Engine.RunUntil(() => (empty = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.Deck != null && d.Deck.IsNoCard())) != null, 120));
        Click(empty);
        Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.NtDeckCreatePage), 60));
        // Two frames let the creation page settle before its UI base is returned.
        Engine.RunFrames(2);
        return UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    // Deck creation's deck code button and a long code read (class 2's three 100s and three 101s): the success
    // dialog with its premium card check.
    static DialogBase ReadADeckCode()
    {
        Click(Get<UIButton>(OpenDeckCreation(), "_deckCodeButton"));
        // The code dialog is the only DialogBase with input areas. The code is typed into its
        // UIInput and confirmed with button 0.
        var codeDialog = Object.FindObjectsOfType<DialogBase>().Single(d => d.InputAreaObjs != null);
        codeDialog.GetComponentInChildren<UIInput>().value = "AADEAgEKZAAAAQAAcg";
        codeDialog.ClickButton(0);
        DialogBase success = null;
        // Success is recognised by the dialog title Card_0142. The test fails if that dialog does
        // not open within 60.
        Assert.True(Engine.RunUntil(() => (success = Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d.Title == "Card_0142")) != null, 60));
        return success;
    }

    /// <summary>
    /// The premium card toggle sends its value at once. A later read shows the stored choice, and a
    /// refused reply leaves it stored.
    /// </summary>
    [Fact]
    public void TheDeckCodesPremiumCardCheckIsSentAndKeptOnlyOnceTheServerTookIt()
    {
        using (var server = new GameServerStandIn())
        {
            BootWithAnEmptyRotationDeck(server);
            var success = ReadADeckCode();
            var check = success.GetComponentInChildren<UIToggle>();
            // The check starts off; one click sends is_foil_preferred 1.
            Assert.False(check.value);
            Click(check);
            Assert.Equal(1, (int)Sent(server, "config/update_foil_preferred")["is_foil_preferred"]);

            // Read again, the check shows the choice; taken out, a refused reply keeps it.
            success.ClickButton(0);
            Click(Get<UIButton>(Editor(), "_backButton"));
            Assert.True(Engine.RunUntil(() => Ready(UIManager.ViewScene.NtDeckPage), 120));
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Battle]);
            Assert.True(Engine.RunUntil(AtHome, 300));
            check = ReadADeckCode().GetComponentInChildren<UIToggle>();
            // On the second read the toggle is on, taken from the choice stored after the first
            // reply.
            Assert.True(check.value);
            // Only the second update is refused, with result_code 201 and empty data.
            server.Put("config/update_foil_preferred", "{\"data_headers\":{\"result_code\":201},\"data\":{}}");
            Click(check);
            // Waits for the second request specifically, since Sent alone would return at once on
            // the first.
            Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "config/update_foil_preferred") == 2, 300));
            Assert.Equal(0, (int)Sent(server, "config/update_foil_preferred")["is_foil_preferred"]);
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Title == "ErrorHeader_0201"), 60));
            // The request asked for 0, but the refused reply leaves the stored preference true.
            Assert.True(Data.Load.data._userConfig.IsFoilPreferred);
        }
    }
}
