/*
 * Drives the deck choice screens from a booted client against a server object whose replies a test
 * can override with Put before booting. The open helpers boot to the home screen and click through
 * the battle or solo play menu. They return the tiles ShownTiles finds, and
 * OpenTheFreeMatchDecision goes on to tap the first of them. Each test edits a shipped reply,
 * follows one of these paths, clicks the part under test and then checks labels, saved settings or
 * the requests the server received.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Dialog.Setting;
using Xunit;

/// <summary>The deck choice parts from the program's start, pressed by clicks: the deck tiles, the format buttons, the card list's cards, the setting toggle and the difficulty drum roll.</summary>
public class DeckChoicePartsTests : TestWorld
{
    /// <summary>
    /// Delegates to MyPageBattleTests.Get, so member lookups by name behave the same way in both
    /// suites.
    /// </summary>
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    static T Named<T>(Component root, string name) where T : Component
    {
        // Single throws unless exactly one component of type T carries the name, among the root
        // and its active children, so a duplicated or hidden part fails the test here.
        return root.GetComponentsInChildren<T>().Single(c => c.name == name);
    }

    // The tiles of the deck list's table in view (the other waits outside), once the list is shown.
    static DeckUI[] ShownTiles()
    {
        DeckSelectUI list = null;
        // The predicate stores the list it finds, so the instance that ended the wait is the one
        // used below; the test fails if none appears within the limit of 120.
        Assert.True(Engine.RunUntil(() => (list = Object.FindObjectOfType<DeckSelectUI>()) != null, 120));
        // A few frames let the list fill its grids with tiles before they are read.
        Engine.RunFrames(3);
        // Of the list's grids, only the one at the local origin is taken as the one in view;
        // Single fails if both grids or neither sit there.
        return list.GetComponentsInChildren<UIGrid>().Single(g => g.transform.localPosition == Vector3.zero).GetComponentsInChildren<DeckUI>();
    }

    static string Name(DeckUI tile) => Get<UILabel>(tile, "_nameLabel").text;

    // The home screen's free match in the unlimited format: its deck list.
    static DeckUI[] OpenTheFreeMatchDeckList(GameServerStandIn server)
    {
        Assert.True(BootToHome(server));
        // Menu items are indexed by MenuIndex, and the cast fails if the Battle slot holds another
        // item type.
        var item = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        Click(item.CardPanelList[0]);
        Click(Get<UIButton>(item, "_unlimitedButtonFreeMatch"));
        return ShownTiles();
    }

    // The free match's deck tapped: its decision dialog.
    static DeckDecisionUI OpenTheFreeMatchDecision(GameServerStandIn server)
    {
        Click(OpenTheFreeMatchDeckList(server)[0]);
        // Two frames let the decision dialog appear; FindObjectOfType returns null if it has not.
        Engine.RunFrames(2);
        return Object.FindObjectOfType<DeckDecisionUI>();
    }

    // The home screen's practice battle: its deck list.
    static DeckUI[] OpenThePracticeDeckList(GameServerStandIn server)
    {
        Assert.True(BootToHome(server));
        Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.SoloPlay]);
        Engine.RunFrames(60);
        var item = (MyPageItemSoroPlay)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.SoloPlay];
        // This path clicks the second card panel, index 1, where the free match path clicks the
        // first.
        Click(item.CardPanelList[1]);
        Click(Get<UIButton>(item, "_practiceBattleButton"));
        return ShownTiles();
    }

    [Fact]
    public void TheFreeMatchDeckListShowsEachDecksNameAndMarksTheUnusableOne()
    {
        using (var server = new GameServerStandIn())
        {
            // The shipped unlimited decks, and one of two cards.
            server.Put("deck/info", ShippedReply("deck/info").Replace("]}]}]}}",
                "]},{\"deck_no\":3,\"class_id\":3,\"leader_skin_id\":103,\"deck_name\":\"Short deck\",\"is_complete_deck\":0,\"card_id_array\":[100011010,100011020]}]}]}}"));
            // The Put above swaps the shipped reply's closing brackets, so that a deck numbered 3,
            // marked incomplete and holding two cards, follows the shipped deck.
            var tiles = OpenTheFreeMatchDeckList(server);

            Assert.Equal(new[] { "Unlimited deck", "Short deck" }, tiles.Select(Name));
            // Worked: the shipped deck's unusable marker stays hidden, while the added deck's
            // marker, with is_complete_deck 0, is shown.
            Assert.Equal(new[] { false, true }, tiles.Select(t => Get<GameObject>(t, "_unusableObj").activeSelf));
        }
    }

    [Fact]
    public void ThePracticeDeckListsUnlimitedButtonShowsTheUnlimitedDecks()
    {
        using (var server = new GameServerStandIn())
        {
            // The shipped rotation deck, and an unlimited one.
            server.Put("practice/deck_list", ShippedReply("practice/deck_list").Replace("]}]}]}}",
                "]}]},{\"deck_format\":1,\"attribute_type\":1,\"decks\":[{\"deck_no\":5,\"class_id\":2,\"leader_skin_id\":102,\"deck_name\":\"Wide deck\",\"is_complete_deck\":1,\"card_id_array\":[100011010]}]}]}}"));
            // At first only the rotation group's deck is listed; the added deck_format 1 group
            // waits until the format changes.
            Assert.Equal(new[] { "Deck 1" }, OpenThePracticeDeckList(server).Select(Name));

            // Rotation, Unlimited and the list's last category, Other.
            var buttons = Object.FindObjectOfType<FormatChangeUI>().GetComponentsInChildren<UIButton>();
            // The button order is checked first, so index 1 below is the UnlimitedButton.
            Assert.Equal(new[] { "RotationButton", "UnlimitedButton", "_lastCategoryButton" }, buttons.Select(b => b.name));
            Click(buttons[1]);

            // ShownTiles is read again because the format change refills the grid in view.
            Assert.Equal(new[] { "Wide deck" }, ShownTiles().Select(Name));
        }
    }

    [Fact]
    public void TheDecisionsCardListShowsTheDecksCardsAndItsQRCodeAndACardClickedOpensItsDetail()
    {
        using (var server = new GameServerStandIn())
        {
            var decision = OpenTheFreeMatchDecision(server);
            Click(decision.GetComponentInParent<DialogBase>().button2);
            UICardList list = null;
            // The test waits on _loadingEnd as well as on the object, so the card count below is
            // not read mid-load.
            Assert.True(Engine.RunUntil(() => (list = Object.FindObjectOfType<UICardList>()) != null && list._loadingEnd, 60));

            var cards = list.GetComponentsInChildren<CardListTemplate>();
            Assert.Equal(40, cards.Length);
            Assert.Equal(new[] { "Goblin", "Fighter", "Knight", "Acolyte" }, cards.Take(4).Select(c => Named<UILabel>(c, "NameLabel").text));
            // The QR texture is given its own wait rather than being checked at once.
            Assert.True(Engine.RunUntil(() => Get<UITexture>(list, "_qrSmallTexture").mainTexture != null, 60));

            Click(cards[2]);
            // Single also requires that exactly one card detail is open after the click, and it
            // must show the clicked card's own object.
            Assert.Same(cards[2].gameObject, Object.FindObjectsOfType<CardDetailUI>().Single(d => d.GetIsDetailOn()).CardBaseGameObject);
        }
    }

    [Fact]
    public void TheDecisionsSimpleStageToggleClickedOffAndOnSavesEachChoice()
    {
        using (var server = new GameServerStandIn())
        {
            var toggle = OpenTheFreeMatchDecision(server).GetComponentInChildren<ItemToggle>();
            Assert.Equal("OtherConfig_0022", Get<UILabel>(toggle, "_titleLabel").text);
            Assert.True(Get<GameObject>(toggle, "_separatorLine").activeSelf);
            var check = toggle.GetComponentInChildren<UIToggle>();

            // The expected saved value is the opposite of the toggle's state before the click, so
            // the test holds whichever way the setting started.
            bool first = !toggle.GetValue();
            Click(check);
            Assert.Equal(first, PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SIMPLE_STAGE));
            Click(check);
            // The second click must flip the saved value back, which shows that each click is
            // saved and not only the first.
            Assert.Equal(!first, PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SIMPLE_STAGE));
        }
    }

    [Fact]
    public void ThePracticeDifficultyTurnedToTheSecondItemPlaysThatDifficultysAISetting()
    {
        using (var server = new GameServerStandIn())
        {
            Click(OpenThePracticeDeckList(server)[0]);
            Engine.RunFrames(2);
            // Button 0 of the decision dialog leads to the class choice page, which is waited on
            // until its scene is ready.
            Object.FindObjectOfType<DeckDecisionUI>().GetComponentInParent<DialogBase>().ClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is NtDeckCreatePage && UIManager.GetInstance().IsReadyViewScene, 300));
            var page = UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Click(page.GetComponentsInChildren<UIGrid>().First(g => g.name == "_classButtonGrid").GetComponentsInChildren<ClassSelectionButton>().Single(b => b.ClassCharacterMasterData.class_id == 2));
            Click(Named<UIButton>(page, "_decideButton"));

            var drumroll = Object.FindObjectOfType<UIDrumroll>();
            var label = Get<UILabel>(drumroll, "_label");
            Assert.Equal("Beginner", label.text);
            // Worked: NextButton moves the roll from its first item, Beginner, to its second,
            // Advanced.
            Click(Named<UIButton>(drumroll, "NextButton"));
            Assert.Equal("Advanced", label.text);
            drumroll.GetComponentInParent<DialogBase>().ClickButton(0);

            // Class 2's "Advanced" row of the practice AI setting names ai/deck_2: ten of each of its four cards.
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().GetUiBaseOfCurrentScene() is BattleControl, 600));
            // The second item must reach the server as cpu_difficulty 2 in the practice/start
            // request body.
            Assert.Equal(2, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "practice/start").Value)["cpu_difficulty"]);
            var enemy = BattleManagerBase.GetIns().BattleEnemy;
            // Deck and hand are counted together, because cards drawn at the start have already
            // left the deck.
            Assert.Equal(10, enemy.DeckCardList.Concat(enemy.HandCardList).Count(c => c.CardId == 100011040));
        }
    }
}
