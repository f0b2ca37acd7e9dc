/*
 * Each test changes fields of the shipped arena reply with PutArena, boots through the title to
 * the home screen and opens the arena tab. The checks then read the cards' labels and buttons by
 * member name, the requests the server received and their JSON bodies, and shared state such as
 * Data.ArenaData and the home notifications. The constructor sets the colosseum entry reply for
 * every test, and Dispose stops the server before the world is torn down.
 */
using System.Linq;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Xunit;
using static CompetitionTests;

/// <summary>The home screen's arena item: its cards from the arena's reply, the colosseum's paid and free entry, the tournament's entry window and free battle.</summary>
public class CompetitionEntryCardTests : TestWorld
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own server
    /// and received list.
    /// </summary>
    readonly GameServerStandIn server = new GameServerStandIn();

    public CompetitionEntryCardTests()
    {
        // Every entry request sent in these tests is answered with result_code 1 and empty data.
        server.Put("arena_colosseum/entry", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    // The arena's reply file with some of its values changed.
    void PutArena(string from, string to)
    {
        // Assert.Contains makes a field that is missing from the shipped reply fail here, instead
        // of Replace quietly leaving the reply unchanged.
        string reply = ShippedReply("arena_colosseum/top");
        Assert.Contains(from, reply);
        server.Put("arena_colosseum/top", reply.Replace(from, to));
    }

    // From the program's start: the player's counts are those of the shipped load reply.
    MyPageItemArena OpenArena()
    {
        TitleStepsTests.BootToTitle(server);
        Assert.True(Engine.RunUntil(AtHome, 3000));
        UIManager.GetInstance()._Footer._underButtons[(int)MyPageMenu.MenuIndex.Arena].gameObject.SendMessage("OnClick");
        var item = (MyPageItemArena)MyPageMenu.Instance.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
        // The wait's result is not asserted, so an arena load that never finishes shows up in the
        // test's later checks.
        Engine.RunUntil(() => item.IsArenaDataLoaded, 120);
        Engine.RunFrames(1);
        return item;
    }

    static ColosseumEntry ColosseumCard(MyPageItemArena item) => Get<ColosseumEntry>(item, "_colosseumEntry");

    ColosseumEntryDialog PressEntry(ColosseumEntry entry)
    {
        // The dialog is looked up right after the click, before any frame runs; Single fails if
        // none or more than one was made.
        entry.ButtonEntry.OnClick();
        var dialog = Object.FindObjectsOfType<ColosseumEntryDialog>().Single();
        Engine.RunFrames(2);
        return dialog;
    }

    [Fact]
    public void ArenaTabShowsTheColosseumAndTheTournamentFromTheArenaReply()
    {
        var item = OpenArena();
        var entry = ColosseumCard(item);
        Assert.True(item._colosseumCardPanel.gameObject.activeSelf);
        Assert.True(Get<GameObject>(item._colosseumCardPanel, "_freeEntryIcon").activeSelf);
        Assert.Equal("Colosseum_0103", entry.ButtonEntry.GetComponentInChildren<UILabel>().text);
        var competition = Get<CompetitionCardPanel>(item, "_competitionCardPanel");
        Assert.True(competition.gameObject.activeSelf);
        Assert.Equal("Cup", Get<UILabel>(competition, "_nameLabel").text);
        Assert.Equal("Competition_0064", Get<UILabel>(competition, "_infoTitleLabel").text);
        // The shipped reply's entry_end_unix_time is 87400, as the entry-window test's replacement
        // also shows.
        Assert.Equal(87400, Data.ArenaData.CompetitionData.EntryRemainingUnixTime);
    }

    [Fact]
    public void WithoutAColosseumHeldOnlyTheTournamentShows()
    {
        // Renaming the colosseum_info key leaves the reply without colosseum data, so
        // ColosseumData stays null and its card is hidden.
        PutArena("\"colosseum_info\"", "\"no_colosseum\"");
        var item = OpenArena();
        Assert.Null(Data.ArenaData.ColosseumData);
        Assert.False(item._colosseumCardPanel.gameObject.activeSelf);
        Assert.True(Get<CompetitionCardPanel>(item, "_competitionCardPanel").gameObject.activeSelf);
    }

    [Fact]
    public void PayingWithATicketEntersTheColosseumAndTheDialogCloses()
    {
        // With is_free_entry 0 the button reads Arena_0034 instead of the free entry's
        // Colosseum_0103, and pressing it opens the payment dialog.
        PutArena("\"is_free_entry\":1", "\"is_free_entry\":0");
        var entry = ColosseumCard(OpenArena());
        Assert.Equal("Arena_0034", entry.ButtonEntry.GetComponentInChildren<UILabel>().text);

        // The head line's ticket count, 2, comes from the shipped load reply.
        Assert.Equal("2", Get<UILabel>(entry.HeadLineObject.GetComponent<ColosseumHeadLine>(), "_ticketNum").text);

        var dialog = PressEntry(entry);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "Colosseum_0003");
        // The load reply's tickets and crystals: both ways are offered.
        Assert.True(Get<UIButton>(dialog, "_crystalButton").isEnabled);
        Get<UIButton>(dialog, "_ticketButton").OnClick();
        // The entry made, the colosseum's deck list opens.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<DeckSelectUI>().Any(), 120));

        // The ticket button sends pay_type 1, while the free entry test sees 4.
        Assert.Equal(1, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_colosseum/entry").Value)["pay_type"]);
        Assert.True(Data.ArenaData.ColosseumData.isJoin);
        Assert.Equal(DataMgr.BattleType.ColosseumNormal, GameMgr.GetIns().GetDataMgr().m_BattleType);
        Engine.RunFrames(2);
        Assert.Empty(Object.FindObjectsOfType<ColosseumEntryDialog>());
    }

    [Fact]
    public void RupiesThePlayerCannotAffordAreRefusedWithoutAnEntry()
    {
        PutArena("\"is_free_entry\":1", "\"is_free_entry\":0");
        string load = ShippedReply("load/index");
        // Cutting user_rupy_count from 1000 to 99 disables the rupy button.
        server.Put("load/index", load.Replace("\"user_rupy_count\":1000", "\"user_rupy_count\":99"));
        var dialog = PressEntry(ColosseumCard(OpenArena()));
        var rupy = Get<UIButton>(dialog, "_rupyButton");
        Assert.False(rupy.isEnabled);
        // OnClick is called on the disabled button directly; no entry request may follow, and the
        // player stays unjoined.
        rupy.OnClick();
        Engine.RunFrames(5);
        Assert.DoesNotContain(server.Received, r => r.Key == "arena_colosseum/entry");
        Assert.False(Data.ArenaData.ColosseumData.isJoin);
    }

    [Fact]
    public void AFreeEntryIsSentWithoutTheDialogAndOfferedOnlyOnce()
    {
        var item = OpenArena();
        var entry = ColosseumCard(item);

        entry.ButtonEntry.OnClick();
        // The free entry skips the payment dialog, and once used, IsFreeEntry turns false, so it
        // is not offered again.
        Assert.Empty(Object.FindObjectsOfType<ColosseumEntryDialog>());
        // The entry made, the colosseum's deck list opens.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<DeckSelectUI>().Any(), 120));
        Assert.Equal(4, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_colosseum/entry").Value)["pay_type"]);
        Assert.False(Data.ArenaData.ColosseumData.IsFreeEntry);
    }

    [Fact]
    public void AClearedPlayerWhoHasNotJoinedCannotEnter()
    {
        // The shipped reply has the player unjoined, so setting is_clear alone closes the entry,
        // and the cost row is hidden.
        PutArena("\"is_clear\":0", "\"is_clear\":1");
        var entry = ColosseumCard(OpenArena());
        Assert.False(entry.ButtonEntry.isEnabled);
        Assert.Equal("Colosseum_0086", Get<UILabel>(entry, "_entryStatusLabel").text);
        Assert.False(Get<GameObject>(entry, "_costRoot").activeSelf);
    }

    [Fact]
    public void TheTournamentCardClosesItsEntryWhenTheEntryWindowRunsOut()
    {
        // Lowering the end from 87400 to 1030 lets the 90 frames of FrameTime 1 that follow run
        // past it.
        PutArena("\"entry_end_unix_time\":87400", "\"entry_end_unix_time\":1030");
        var item = OpenArena();
        var panel = Get<CompetitionCardPanel>(item, "_competitionCardPanel");
        var entry = Get<CompetitionEntry>(panel, "_competitionEntry");
        Assert.Equal("Competition_0064", Get<UILabel>(panel, "_infoTitleLabel").text);
        Assert.Equal("Competition_0063", Get<UILabel>(entry, "_ownBeforeStatusLabel").text);
        // The tournament badge is set while the entry window is open and cleared once it ends.
        Assert.True(Data.MyPageNotifications.data.IsCompetitionBadge);

        Engine.FrameTime = 1f;
        Engine.RunFrames(90);
        Assert.True(panel.IsEntryTimeEnd);
        Assert.Equal("Competition_0010", Get<UILabel>(panel, "_infoTitleLabel").text);
        Assert.Equal("Competition_0075", Get<UILabel>(entry, "_ownAfterStatusLabel").text);
        Assert.False(entry.ButtonEntry.isEnabled);
        Assert.False(Data.MyPageNotifications.data.IsCompetitionBadge);
    }

    [Fact]
    public void TheTournamentCardOffersOnlyResumeWhileTheReplySaysThePlayerIsInBattle()
    {
        PutArena("\"entry_status\":0,\"is_entry\":0", "\"entry_status\":3,\"is_entry\":1");
        var entry = Get<CompetitionEntry>(Get<CompetitionCardPanel>(OpenArena(), "_competitionCardPanel"), "_competitionEntry");

        // The three buttons are read in the order entry, resume, free battle; only Resume is
        // active while the player is in battle.
        Assert.Equal(new[] { false, true, false }, new[] { entry.ButtonEntry, entry.ButtonResume, Get<UIButton>(entry, "_buttonFreeBattle") }.Select(b => b.gameObject.activeSelf));
        Assert.Equal("Arena_0024", entry.ButtonResume.GetComponentInChildren<UILabel>().text);
        entry.ButtonResume.OnClick();
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.CompetitionLobby));
    }

    [Fact]
    public void TheTournamentsFreeBattleEntersThenJoinsAndOffersTheDeckList()
    {
        // The stored id is reset to 0 so the join below can be seen raising it to 1.
        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.COMPETITION_JOIN_BUTTON_LATEST_ID, 0);
        var item = OpenArena();
        var panel = Get<CompetitionCardPanel>(item, "_competitionCardPanel");
        panel.GetComponent<UIButton>().OnClick();
        Engine.RunFrames(1);
        Assert.False(item._colosseumCardPanel.gameObject.activeSelf);
        var entry = Get<CompetitionEntry>(panel, "_competitionEntry");
        Assert.True(entry.gameObject.activeInHierarchy);
        var freeBattle = Get<UIButton>(entry, "_buttonFreeBattle");
        Assert.Equal(new[] { false, false, true }, new[] { entry.ButtonEntry, entry.ButtonResume, freeBattle }.Select(b => b.gameObject.activeSelf));

        freeBattle.OnClick();
        // Waiting for a deck request lets both tournament requests arrive first; the check then
        // needs exactly entry and then join under that prefix.
        Engine.RunUntil(() => server.Received.Any(r => r.Key == "deck/info" || r.Key.StartsWith("deck")), 120);
        Assert.Equal(new[] { "arena_competition/entry", "arena_competition/join" },
            server.Received.Select(r => r.Key).Where(k => k.StartsWith("arena_competition/")));
        Assert.True(panel.IsEntry);
        Assert.Equal("Competition_0071", Get<UILabel>(panel, "_infoTitleLabel").text);
        Assert.Equal(1, PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.COMPETITION_JOIN_BUTTON_LATEST_ID));
    }

    [Fact]
    public void APlayerWhoTriedTheFinalRoundAndHasNotJoinedCannotEnter()
    {
        PutArena("\"is_final_round_try\":0", "\"is_final_round_try\":1");
        var entry = ColosseumCard(OpenArena());
        Assert.False(entry.ButtonEntry.isEnabled);
        Assert.Equal("Colosseum_0086", Get<UILabel>(entry, "_entryStatusLabel").text);
    }

    // A colosseum that lets unowned cards in and has decks of 30: its deck list is told so, and the
    // chosen deck's card list holds 30.
    [Fact]
    public void TheColosseumsDeckRulesReachItsDeckListAndTheChosenDecksCards()
    {
        // The three fields are replaced as one string, so they must appear together in this order
        // in the shipped reply.
        PutArena("\"can_use_non_possession_card\":0,\"is_deck_max_number_change\":0,\"deck_max_number\":40",
            "\"can_use_non_possession_card\":1,\"is_deck_max_number_change\":1,\"deck_max_number\":30");
        ColosseumCard(OpenArena()).ButtonEntry.OnClick();
        DeckUI tile = null;
        // The first active DeckUI holding a deck is taken; inactive or empty tiles are passed
        // over.
        Assert.True(Engine.RunUntil(() => (tile = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.gameObject.activeInHierarchy && d.Deck != null)) != null, 120));
        Assert.True(Get<bool>(Object.FindObjectOfType<DeckSelectUI>(), "_canUseNonPossessionCard"));

        tile.gameObject.SendMessage("OnClick");
        Engine.RunFrames(2);
        // The second button, index 1, of the dialog holding DeckDecisionUI opens the chosen deck's
        // card list.
        Object.FindObjectOfType<DeckDecisionUI>().GetComponentInParent<DialogBase>().ClickButton(1);
        UICardList cardList = null;
        Assert.True(Engine.RunUntil(() => (cardList = Object.FindObjectOfType<UICardList>()) != null, 60));
        // MaxPage matches the reply's changed deck_max_number of 30.
        Assert.Equal(30, cardList.MaxPage);
    }

    // The shipped tournament has an entry reward and an announcement: its details show the reward and
    // open the announcement, and the entry made shows the reward again.
    [Fact]
    public void TheTournamentsDetailsAndEntryShowItsEntryRewardAndAnnouncement()
    {
        PutArena("\"freebie_status\":1", "\"freebie_status\":3");
        var panel = Get<CompetitionCardPanel>(OpenArena(), "_competitionCardPanel");
        panel.GetComponent<UIButton>().OnClick();
        Engine.RunFrames(1);
        var entry = Get<CompetitionEntry>(panel, "_competitionEntry");

        Get<UIButton>(entry, "_detailButton").OnClick();
        var detail = Object.FindObjectsOfType<CompetitionDetail>().Single(d => d.GetComponentInParent<DialogBase>() != null);
        // Reward id 10001 comes from the shipped tournament, and the same id is checked again in
        // the dialog shown after the entry.
        Assert.Equal(10001, detail.GetComponentInChildren<RewardBase>().RewardGoodsList.Single().Id);
        detail.GetComponentInParent<DialogBase>().ClickButton(0);
        // The detail dialog's first button opens the announcement, and the web view helper's
        // LastUrl records its key.
        Assert.Equal("competition_1", UIManager.GetInstance().WebViewHelper.LastUrl);

        entry.ButtonEntry.OnClick();
        Engine.RunFrames(2);
        // Only the entry dialog inside a DialogBase is taken, so Single ignores any
        // CompetitionEntryDialog outside one.
        Get<UIButton>(Object.FindObjectsOfType<CompetitionEntryDialog>().Single(d => d.GetComponentInParent<DialogBase>() != null), "_ticketButton").OnClick();
        DialogBase done = null;
        // The test waits up to 120 frames for the dialog titled Competition_0018 that follows the
        // ticket entry.
        Assert.True(Engine.RunUntil(() => (done = Object.FindObjectsOfType<DialogBase>().SingleOrDefault(d => d.Title == "Competition_0018")) != null, 120));
        Assert.Equal(10001, done.GetComponentInChildren<RewardBase>().RewardGoodsList.Single().Id);
    }
}
