/*
 * Drives the arena's tournament flow from boot: the home screen, the arena tab, the tournament
 * card, the lobby, the entry dialogs and the battle. The server object answers with its shipped
 * replies, which PutChanged edits by plain text replacement. Each test edits the replies it needs
 * before opening any screen, then clicks buttons and waits, within frame limits, for scenes or for
 * dialogs by title. It checks both the UI and the request bodies the server received. The helpers
 * build on one another: OpenArena boots home and picks the arena footer button, OpenTournament
 * clicks its card, and ResumeLobby marks the player in battle and resumes. The reflection
 * accessors Get and Set search base types too, and other test classes import them through using
 * static.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>Tournaments: the lobby reached from the home screen's tournament card, its battle, retire, finish and paid full entry, and the headlines.</summary>
public class CompetitionTests : TestWorld
{
    /// <summary>
    /// One server per test instance, created with the test and disposed before the base teardown.
    /// </summary>
    readonly GameServerStandIn server = new GameServerStandIn();

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    internal static void Set(object target, string name, object value)
    {
        // If no field has that name, Field returns null and the SetValue call throws
        // NullReferenceException; Get fails the same way.
        Field(target.GetType(), name).SetValue(target, value);
    }

    internal static T Get<T>(object target, string name)
    {
        return (T)Field(target.GetType(), name).GetValue(target);
    }

    static FieldInfo Field(System.Type type, string name)
    {
        // Type.GetField does not return private fields declared in base classes, so the search
        // walks from the runtime type up through BaseType. The first match wins, so a field in a
        // derived class hides a base field of the same name.
        for (; type != null; type = type.BaseType)
        {
            var f = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f;
        }
        return null;
    }

    // A shipped reply with some of its values changed: pairs of the text found and its replacement.
    void PutChanged(string path, params string[] changes)
    {
        string reply = ShippedReply(path);
        // Changes come in pairs of text to find and its replacement: "\"is_enable_battle\":1",
        // "\"is_enable_battle\":0" turns that flag off. Pairs apply in order, so a later pair sees
        // the earlier replacements.
        for (int i = 0; i < changes.Length; i += 2)
        {
            // The text to find must be in the reply, so a shipped reply that no longer contains it
            // fails the test here instead of quietly leaving the reply unchanged.
            Assert.Contains(changes[i], reply);
            // string.Replace changes every occurrence, not just the first.
            reply = reply.Replace(changes[i], changes[i + 1]);
        }
        server.Put(path, reply);
    }

    // From the program's start: the home screen's arena button.
    MyPageItemArena OpenArena()
    {
        Assert.True(BootToHome(server));
        // The footer's arena button is clicked by message, and the arena item is then taken from
        // the menu by the same index.
        UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Arena].gameObject.SendMessage("OnClick");
        var item = (MyPageItemArena)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
        Assert.True(Engine.RunUntil(() => item.IsArenaDataLoaded, 120));
        // One more frame after the data loads, before the caller reads the arena's panels.
        Engine.RunFrames(1);
        return item;
    }

    // Then the tournament's card.
    CompetitionEntry OpenTournament(MyPageItemArena item = null)
    {
        // With no arena given, it boots fresh; passing one lets a test look at the arena before
        // opening the card.
        item = item ?? OpenArena();
        var panel = Get<CompetitionCardPanel>(item, "_competitionCardPanel");
        Click(panel);
        Engine.RunFrames(2);
        // The entry is read from the panel's private field two frames after the click.
        return Get<CompetitionEntry>(panel, "_competitionEntry");
    }

    static CompetitionLobby WaitForLobby()
    {
        // Both the scene and IsReadyViewScene must hold, within 300 frames, before the lobby is
        // returned.
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.CompetitionLobby) && UIManager.GetInstance().IsReadyViewScene, 300));
        return (CompetitionLobby)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    // The arena's reply says the player is in the tournament's battles.
    void PutInBattle(params string[] changes)
    {
        // The in-battle pair comes first, and any extra pairs are applied to the same
        // arena_colosseum/top reply after it.
        PutChanged("arena_colosseum/top", new[] { "\"entry_status\":0,\"is_entry\":0", "\"entry_status\":3,\"is_entry\":1" }.Concat(changes).ToArray());
    }

    // The tournament card's resume button opens the lobby.
    CompetitionLobby ResumeLobby()
    {
        // The reply edit has to come before OpenTournament, since replies are edited before the
        // screens that load them open.
        PutInBattle();
        Click(OpenTournament().ButtonResume);
        return WaitForLobby();
    }

    // The free battles over and the full entry not made: the lobby's battle button offers it.
    CompetitionLobby ResumeLobbyOfferingTheFullEntry(string finishDialog = "0")
    {
        // Frees up the full entry in arena_competition/top. The default "0" replaces the
        // finish-dialog text with itself, leaving it unchanged, while "2" makes it
        // "\"freebie_finish_dialog\":2".
        PutChanged("arena_competition/top", "\"freebie_status\":4", "\"freebie_status\":3",
            "\"is_enable_battle\":1", "\"is_enable_battle\":0", "\"freebie_finish_dialog\":0", "\"freebie_finish_dialog\":" + finishDialog);
        return ResumeLobby();
    }

    static T Dialog<T>() where T : Component
    {
        // Single requires exactly one component of type T inside any dialog; none or more than one
        // throws.
        return Object.FindObjectsOfType<T>().Single(d => d.GetComponentInParent<DialogBase>() != null);
    }

    static DialogBase WaitForDialog(string title)
    {
        DialogBase dialog = null;
        // Waits up to 120 frames; SingleOrDefault throws if two open dialogs share the title.
        Assert.True(Engine.RunUntil(() => (dialog = Object.FindObjectsOfType<DialogBase>().SingleOrDefault(d => d.Title == title)) != null, 120));
        return dialog;
    }

    // The free battle taken with the unlimited deck of the deck list: the deck registered, the lobby
    // opens on the shipped run (two wins, a loss) with that deck, whose cards its deck view lists,
    // and its battle button matches with it.
    [Fact]
    public void TheFreeBattleTakenWithADeckOpensTheLobbyWhoseBattleButtonStartsTheMatch()
    {
        Click(Get<UIButton>(OpenTournament(), "_buttonFreeBattle"));
        DeckUI tile = null;
        // The list may take frames to fill, so this waits for an active deck tile that has a deck.
        Assert.True(Engine.RunUntil(() => (tile = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.gameObject.activeInHierarchy && d.Deck != null)) != null, 120));
        Click(tile);
        Engine.RunFrames(2);
        // Clicks the first button of the dialog holding the deck decision.
        Object.FindObjectsOfType<DeckDecisionUI>().First().GetComponentInParent<DialogBase>().ClickButton(0);

        var lobby = WaitForLobby();
        // The register request's deck_no_list must be exactly [2].
        Assert.Equal(new[] { 2 }, JsonMapper.ToObject(server.Received.First(r => r.Key == "arena_competition/register_deck").Value)["deck_no_list"].Cast<JsonData>().Select(n => (int)n));
        Assert.Equal("2", Get<UILabel>(lobby, "_winCountLabel").text);
        Assert.Equal("Competition_0044", Get<UILabel>(lobby, "_battleButtonLabel").text);
        var orbs = lobby.GetComponentsInChildren<CompetitionOrb>(true).Select(o => o.Data.Status).ToList();
        Assert.Equal(2, orbs.Count(s => s == CompetitionOrbData.OrbStatus.Win));
        Assert.Equal(1, orbs.Count(s => s == CompetitionOrbData.OrbStatus.Lose));
        Assert.Empty(Object.FindObjectsOfType<DialogBase>());
        Click(Get<UIButton>(lobby, "_deckViewButton"));
        Assert.True(Engine.RunUntil(() => lobby.UiCardList.gameObject.activeSelf, 60));
        // The deck view lists 40 card IDs, the same count the battle check below finds split
        // between deck and hand.
        Assert.Equal(40, lobby.UiCardList.CardIdList.Count);

        Click(Get<UIButton>(lobby, "_battleButton"));
        // Right after the click the scene is RankMatch, and it becomes Battle once matching
        // finishes.
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.RankMatch));
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
        Assert.Equal(2, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "competition_battle/do_matching").Value)["deck_no"]);
        Assert.Equal(DataMgr.BattleType.Competition, GameMgr.GetIns().GetDataMgr().m_BattleType);
        var player = BattleManagerBase.GetIns().BattlePlayer;
        Assert.Equal(40, player.DeckCardList.Count + player.HandCardList.Count);
    }

    // The full entry paid from the tournament card: its completion dialog's OK opens the lobby.
    [Fact]
    public void TheFullEntrysCompletionDialogOpensTheLobby()
    {
        // Edits freebie_status in the colosseum reply before the card opens, so the card offers
        // the full entry.
        PutChanged("arena_colosseum/top", "\"freebie_status\":1", "\"freebie_status\":3");
        Click(OpenTournament().ButtonEntry);
        Engine.RunFrames(2);
        Click(Get<UIButton>(Dialog<CompetitionEntryDialog>(), "_ticketButton"));
        WaitForDialog("Competition_0018").ClickButton(0);

        var lobby = WaitForLobby();
        // The ticket button sends pay_type 1; the crystal button in a later test sends 3.
        Assert.Equal(1, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_competition/permanent_entry").Value)["pay_type"]);
        Assert.Equal("2", Get<UILabel>(lobby, "_winCountLabel").text);
        Assert.True(Get<UIButton>(lobby, "_battleButton").isEnabled);
    }

    // Retiring with challenges left: the confirmation's red button sends the retire, the challenges
    // left are told, and closing that returns to the home screen.
    [Fact]
    public void TheLobbysRetireButtonRetiresAfterItsConfirmationAndReturnsHome()
    {
        var lobby = ResumeLobby();
        var retire = Get<UIButton>(lobby, "_retireButton");
        Assert.True(retire.gameObject.activeSelf && retire.isEnabled);
        Click(retire);
        var confirm = WaitForDialog("Common_0051");
        // Opening the confirmation alone must not send the retire.
        Assert.DoesNotContain(server.Received, r => r.Key == "arena_competition/retire");
        confirm.ClickButton(0);

        var done = WaitForDialog("Competition_0006");
        Assert.Contains(server.Received, r => r.Key == "arena_competition/retire");
        done.ClickButton(0);
        Assert.True(Engine.RunUntil(AtHome, 300));
    }

    // A run lost with challenges left: the battle button finishes it, and the dialog that tells the
    // challenges left returns to the home screen.
    [Fact]
    public void ALostRunsButtonFinishesItAndReturnsHome()
    {
        // With battles no longer allowed, the battle button's label becomes Competition_0030 and
        // it finishes the run instead of matching.
        PutChanged("arena_competition/top", "\"is_enable_battle\":1", "\"is_enable_battle\":0");
        var lobby = ResumeLobby();
        Assert.Equal("Competition_0030", Get<UILabel>(lobby, "_battleButtonLabel").text);
        Click(Get<UIButton>(lobby, "_battleButton"));

        WaitForDialog("Competition_0006").ClickButton(0);
        Assert.Contains(server.Received, r => r.Key == "arena_competition/finish");
        // The finish path must not start matching.
        Assert.DoesNotContain(server.Received, r => r.Key == "competition_battle/do_matching");
        Assert.True(Engine.RunUntil(AtHome, 300));
    }

    [Fact]
    public void LobbyOffersTheFullEntryAndPayingWithCrystalsEntersAndReturnsToTheLobby()
    {
        var lobby = ResumeLobbyOfferingTheFullEntry();
        Assert.Equal("Competition_0068", Get<UILabel>(lobby, "_battleButtonLabel").text);
        // Seven orbs are not lost and are shown at full scale.
        Assert.Equal(7, lobby.GetComponentsInChildren<CompetitionOrb>(true).Count(o => o.Data.Status != CompetitionOrbData.OrbStatus.Lose && o.transform.localScale.x == 1f));

        Click(Get<UIButton>(lobby, "_battleButton"));
        Engine.RunFrames(2);
        Click(Get<UIButton>(Dialog<CompetitionEntryDialog>(), "_crystalButton"));
        var done = WaitForDialog("Competition_0018");
        Assert.Equal(3, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_competition/permanent_entry").Value)["pay_type"]);

        done.ClickButton(0);
        // After entry a new lobby instance opens rather than the old one being reused.
        Assert.NotSame(lobby, WaitForLobby());
    }

    [Fact]
    public void LobbyBackButtonReturnsToTheArenasCompetitionPage()
    {
        var lobby = ResumeLobby();
        Click(lobby.GetComponentInChildren<TopBar>().BackButton);
        Assert.True(Engine.RunUntil(AtHome, 300));
        var menu = MyPageMenu.Instance;
        var arena = (MyPageItemArena)menu.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
        // The result of this wait is not asserted; the checks after it fail if the arena never
        // became ready.
        Engine.RunUntil(() => arena.IsArenaDataLoaded && arena.IsEnableFooterCurrentMenu, 300);

        Assert.Equal((int)MyPageMenu.MenuIndex.Arena, menu.CurrentIndex);
        Assert.False(menu.MenuItems[(int)MyPageMenu.MenuIndex.Battle].gameObject.activeSelf);
        Assert.False(arena._colosseumCardPanel.gameObject.activeSelf);
        Assert.True(Get<GameObject>(arena, "_competitionEntryRoot").activeInHierarchy);
    }

    [Fact]
    public void TheEndOfTheFreeBattlesShowsItsPictureAndItsOkOffersTheFullEntry()
    {
        // freebie_finish_dialog 2: the free battles ended in a loss.
        ResumeLobbyOfferingTheFullEntry("2");
        var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Competition_0060");
        var content = dialog.GetComponentInChildren<CompetitionFreeBattleDialog>();
        // The finish dialog value 2 picks the texture whose name ends in _lose.
        Assert.Equal("competition_dialog_0001_lose", content.GetComponentInChildren<UITexture>(true).mainTexture.name);

        dialog.ClickButton(0);
        Engine.RunFrames(2);
        Assert.NotNull(Dialog<CompetitionEntryDialog>());
    }

    [Fact]
    public void AWayToPayThePlayerCannotAffordIsGreyedAndSendsNoEntry()
    {
        // Crystals drop from 500 to 299 in the load reply, which leaves the crystal button
        // disabled, as checked below.
        PutChanged("load/index", "\"user_crystal_count\":500", "\"user_crystal_count\":299");
        Click(Get<UIButton>(ResumeLobbyOfferingTheFullEntry(), "_battleButton"));
        Engine.RunFrames(2);
        var entry = Dialog<CompetitionEntryDialog>();
        var crystal = Get<UIButton>(entry, "_crystalButton");
        Assert.False(crystal.isEnabled);
        Assert.False(Get<UIButton>(entry, "_rupyButton").gameObject.activeSelf);
        // Clicking the disabled button sends no permanent_entry request in the following frames.
        Click(crystal);
        Engine.RunFrames(5);
        Assert.DoesNotContain(server.Received, r => r.Key == "arena_competition/permanent_entry");
    }

    [Fact]
    public void LobbyDetailButtonShowsTheTournamentsLimits()
    {
        var lobby = ResumeLobby();
        Click(Get<UIButton>(lobby, "_detailButton"));
        var detail = Dialog<CompetitionDetail>();
        // The limit label shows the key Competition_0023, inside a dialog titled Common_0022.
        Assert.Equal("Competition_0023", Get<UILabel>(detail, "_maxNumLabel").text);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "Common_0022");
    }

    // The arena's cards show the load reply's counts (2 tickets, 1000 rupies, 500 crystals) beside a
    // paid colosseum's costs; the colosseum's crystal label is listed while its card lives.
    [Fact]
    public void HeadlinesShowOwnedCountsAndCostsAndTheColosseumCrystalLabelIsListedWhileAlive()
    {
        // The in-battle edit also sets is_free_entry to 0, so the colosseum is a paid one.
        PutInBattle("\"is_free_entry\":1", "\"is_free_entry\":0");
        var item = OpenArena();
        var head = Get<ColosseumEntry>(item, "_colosseumEntry").HeadLineObject.GetComponent<ColosseumHeadLine>();
        Assert.Equal("2", Get<UILabel>(head, "_ticketNum").text);
        Assert.Equal("1000", Get<UILabel>(head, "_rupyNum").text);
        Assert.Equal("500", Get<UILabel>(head, "_crystalNum").text);
        // The crystal label is registered in the manager's crystal label list while its card
        // lives.
        Assert.Contains(Get<UILabel>(head, "_crystalNum"), UIManager.GetInstance().m_CrystalLabelList);
        var entry = OpenTournament(item);
        Assert.Equal("500", Get<UILabel>(entry.HeadLineObject.GetComponent<CompetitionHeadLine>(), "_crystalNum").text);

        // The home screen left for the lobby.
        Click(entry.ButtonResume);
        WaitForLobby();
        // After leaving the home screen for the lobby, the same label is no longer in the list.
        Assert.DoesNotContain(Get<UILabel>(head, "_crystalNum"), UIManager.GetInstance().m_CrystalLabelList);
    }
}
