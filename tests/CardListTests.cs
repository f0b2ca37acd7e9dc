/*
 * Each test boots to the home screen against a game server object and clicks through the menus to
 * a UICardList. It then presses the list's close or blue button and checks where the program goes.
 * OpenTheFreeMatchDecksCardList shares the free match's path to the deck decision and its card
 * list. The lobby test first changes the arena reply so the tournament card offers Resume.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;
using Xunit;

/// <summary>The card list's close and blue buttons, pressed by clicks from the program's start: the free match's deck decision and the tournament lobby's deck view.</summary>
public class CardListTests : TestWorld
{
    /// <summary>
    /// Delegates to MyPageBattleTests.Get, so both test classes read named members of a target the
    /// same way.
    /// </summary>
    static T Get<T>(object target, string name) => MyPageBattleTests.Get<T>(target, name);

    static UIButton Button(UICardList list, string name)
    {
        // With includeInactive true, the button is found even while hidden; Single fails if no
        // button or more than one has the name.
        return list.GetComponentsInChildren<UIButton>(true).Single(b => b.name == name);
    }

    // From the program's start: the home screen's free match in the unlimited format, the shipped
    // unlimited deck tapped, and the decision's second button; the decision and its card list.
    static (DialogBase, UICardList) OpenTheFreeMatchDecksCardList(GameServerStandIn server)
    {
        Assert.True(BootToHome(server));
        var item = (MyPageItemBattle)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
        Click(item.CardPanelList[0]);
        Click(Get<UIButton>(item, "_unlimitedButtonFreeMatch"));
        var decision = ViewsTests.TapTheDeck();
        Click(decision.button2);
        UICardList list = null;
        // The list counts as ready only once it is found and its _loadingEnd is set; the
        // assignment inside the lambda hands the found list out.
        Assert.True(Engine.RunUntil(() => (list = Object.FindObjectOfType<UICardList>()) != null && list._loadingEnd, 60));
        // The decision dialog is hidden rather than destroyed while the card list is open, which
        // is why closing the list can show it again.
        Assert.False(decision.gameObject.activeSelf);
        return (decision, list);
    }

    [Fact]
    public void TheDecisionsCardListClosedByItsButtonBringsTheDecisionBackWhoseButtonDecidesTheDeck()
    {
        using (var server = new GameServerStandIn())
        {
            var (decision, list) = OpenTheFreeMatchDecksCardList(server);
            Assert.Equal(new[] { "Common_0004", "Card_0083" }, decision.ButtonTexts);
            Assert.Equal(40, list.CardIdList.Count);

            Click(Button(list, "CloseButton"));
            Engine.Frame();
            Assert.True(decision.gameObject.activeSelf);
            Assert.Null(Object.FindObjectOfType<UICardList>());
            Click(decision.button1);
            // The matching request can arrive frames after the click, so the test waits for it
            // before reading its body.
            Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "unlimited_free_battle/do_matching"), 300));
            // deck_no 2 is the shipped unlimited deck that TapTheDeck chose.
            Assert.Equal(2, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "unlimited_free_battle/do_matching").Value)["deck_no"]);
        }
    }

    [Fact]
    public void TheFreeMatchDecksCardListShowsTheEditButtonWhichOpensTheDeckEditor()
    {
        using (var server = new GameServerStandIn())
        {
            var (_, list) = OpenTheFreeMatchDecksCardList(server);
            var edit = Button(list, "_blueButton");
            Assert.Equal("Card_0007", edit.GetComponentInChildren<UILabel>().text);

            Click(edit);
            Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.DeckCardEdit));
            // The editor holds the same deck 2, and opened from the free match's card list it has
            // IsBattleRetry set.
            Assert.Equal(2, DeckCardEditUI.EditDeck.GetDeckID());
            Assert.True(((DeckCardEditUI)UIManager.GetInstance().GetUiBaseOfCurrentScene()).IsBattleRetry);
        }
    }

    [Fact]
    public void TheTournamentLobbysDeckViewOpensWithoutTheBlueButtonAndItsCloseButtonClosesIt()
    {
        using (var server = new GameServerStandIn())
        {
            // The arena's reply says the player is in the tournament's battles, so its card offers the lobby.
            server.Put("arena_colosseum/top", ShippedReply("arena_colosseum/top").Replace("\"entry_status\":0,\"is_entry\":0", "\"entry_status\":3,\"is_entry\":1"));
            Assert.True(BootToHome(server));
            Click(UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Arena]);
            var arena = (MyPageItemArena)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
            Assert.True(Engine.RunUntil(() => arena.IsArenaDataLoaded, 120));
            Engine.RunFrames(1);
            var panel = Get<CompetitionCardPanel>(arena, "_competitionCardPanel");
            Click(panel);
            Engine.RunFrames(2);
            Click(Get<CompetitionEntry>(panel, "_competitionEntry").ButtonResume);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.CompetitionLobby) && UIManager.GetInstance().IsReadyViewScene, 300));
            var lobby = (CompetitionLobby)UIManager.GetInstance().GetUiBaseOfCurrentScene();

            Click(Get<UIButton>(lobby, "_deckViewButton"));
            Assert.True(Engine.RunUntil(() => lobby.UiCardList.gameObject.activeSelf, 60));
            // The lobby's blue button exists but is inactive, and Button still finds it because it
            // searches inactive children.
            Assert.False(Button(lobby.UiCardList, "_blueButton").gameObject.activeSelf);
            Click(Button(lobby.UiCardList, "CloseButton"));
            Assert.False(lobby.UiCardList.gameObject.activeSelf);
        }
    }
}
