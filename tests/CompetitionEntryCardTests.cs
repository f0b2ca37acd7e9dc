using System.Linq;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Xunit;
using static CompetitionTests;

/// <summary>The home screen's entry cards: the colosseum's paid and free entry, the tournament's entry window.</summary>
public class CompetitionEntryCardTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();

    public CompetitionEntryCardTests()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        Data.ArenaData.ColosseumData = new ArenaColosseum { Rule = ArenaColosseum.eRule.TwoPick, ticketCost = 1, rupyCost = 1000, crystalCost = 100, RetryRemainingNum = 2, IsRoundPeriod = true };
        PlayerStaticData.UserColosseumTicketNum = 2;
        PlayerStaticData.UserRupyCount = 999;
        PlayerStaticData.UserCrystalCount = 500;
        server.Put("arena_colosseum/entry", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    static void Caption(params UIButton[] buttons)
    {
        foreach (var button in buttons) new GameObject("Label").AddComponent<UILabel>().transform.SetParent(button.transform);
    }

    // The card as its prefab holds it: one entry button, the headline on the cost root, the arena item's colosseum panel.
    ColosseumEntry CreateColosseumEntry()
    {
        var go = new GameObject("ColosseumEntry");
        go.SetActive(false);
        var entry = go.AddComponent<ColosseumEntry>();
        Caption(entry.ButtonEntry, entry.ButtonResume);
        Set(entry, "_entryButton", entry.ButtonEntry);
        Get<GameObject>(entry, "_costRoot").AddComponent<ColosseumHeadLine>();
        Get<MyPageItemArena>(entry, "_myPageItemArena")._colosseumCardPanel.gameObject.AddComponent<ColosseumCardPanel>();
        go.SetActive(true);
        Engine.RunFrames(1);
        return entry;
    }

    ColosseumEntryDialog PressEntry(ColosseumEntry entry)
    {
        entry.ButtonEntry.OnClick();
        var dialog = Object.FindObjectsOfType<ColosseumEntryDialog>().Single();
        Caption(Get<UIButton>(dialog, "_ticketButton"));
        Engine.RunFrames(2);
        return dialog;
    }

    [Fact]
    public void PayingWithATicketEntersTheColosseumAndTheDialogCloses()
    {
        var entry = CreateColosseumEntry();
        Assert.True(entry.ButtonEntry.gameObject.activeSelf);
        Assert.Equal("Arena_0034", entry.ButtonEntry.GetComponentInChildren<UILabel>().text);
        Assert.Equal("2", Get<UILabel>(entry.HeadLineObject.GetComponent<ColosseumHeadLine>(), "_ticketNum").text);

        var dialog = PressEntry(entry);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "Colosseum_0003");
        Get<UIButton>(dialog, "_ticketButton").OnClick();
        Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Colosseum), 120);

        Assert.Equal(1, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_colosseum/entry").Value)["pay_type"]);
        Assert.True(Data.ArenaData.ColosseumData.isJoin);
        Assert.Equal(DataMgr.BattleType.ColosseumTwoPick, GameMgr.GetIns().GetDataMgr().m_BattleType);
        Engine.RunFrames(2);
        Assert.Empty(Object.FindObjectsOfType<ColosseumEntryDialog>());
    }

    [Fact]
    public void RupiesThePlayerCannotAffordAreRefusedWithoutAnEntry()
    {
        var dialog = PressEntry(CreateColosseumEntry());
        var rupy = Get<UIButton>(dialog, "_rupyButton");
        Assert.False(rupy.isEnabled);
        rupy.OnClick();
        Engine.RunFrames(5);
        Assert.DoesNotContain(server.Received, r => r.Key == "arena_colosseum/entry");
        Assert.False(Data.ArenaData.ColosseumData.isJoin);
    }

    [Fact]
    public void AFreeEntryIsSentWithoutTheDialogAndOfferedOnlyOnce()
    {
        Data.ArenaData.ColosseumData.IsFreeEntry = true;
        var entry = CreateColosseumEntry();
        var panel = Get<MyPageItemArena>(entry, "_myPageItemArena")._colosseumCardPanel.GetComponent<ColosseumCardPanel>();
        Assert.Equal("Colosseum_0103", entry.ButtonEntry.GetComponentInChildren<UILabel>().text);

        entry.ButtonEntry.OnClick();
        Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Colosseum), 120);
        Assert.Empty(Object.FindObjectsOfType<ColosseumEntryDialog>());
        Assert.Equal(4, (int)JsonMapper.ToObject(server.Received.Single(r => r.Key == "arena_colosseum/entry").Value)["pay_type"]);
        Assert.False(Data.ArenaData.ColosseumData.IsFreeEntry);
        Assert.False(Get<GameObject>(panel, "_freeEntryIcon").activeSelf);
    }

    [Fact]
    public void AClearedPlayerWhoHasNotJoinedCannotEnter()
    {
        Data.ArenaData.ColosseumData.IsClear = true;
        var entry = CreateColosseumEntry();
        Assert.False(entry.ButtonEntry.isEnabled);
        Assert.Equal("Colosseum_0086", Get<UILabel>(entry, "_entryStatusLabel").text);
        Assert.False(Get<GameObject>(entry, "_costRoot").activeSelf);
    }

    [Fact]
    public void TheTournamentCardClosesItsEntryWhenTheEntryWindowRunsOut()
    {
        Data.ArenaData.CompetitionData = new ArenaCompetition { CompetitionId = 5, CompetitionName = "Cup", RestEntryCount = 1, RestChallangeCount = 3, EntryRemainingUnixTime = 30, RemainingUnixTime = 7200, RemainingSinceTime = Time.realtimeSinceStartup };
        var go = new GameObject("CompetitionCard");
        go.SetActive(false);
        var entry = go.AddComponent<CompetitionEntry>();
        Caption(entry.ButtonEntry, entry.ButtonResume, Get<UIButton>(entry, "_buttonFreeBattle"));
        var panel = go.AddComponent<CompetitionCardPanel>();
        Set(panel, "_competitionEntry", entry);
        go.SetActive(true);
        Engine.RunFrames(1);
        Assert.Equal("Competition_0064", Get<UILabel>(panel, "_infoTitleLabel").text);
        Assert.Equal("Competition_0063", Get<UILabel>(entry, "_ownBeforeStatusLabel").text);
        Assert.True(Data.MyPageNotifications.data.IsCompetitionBadge);

        Engine.FrameTime = 1f;
        Engine.RunFrames(61);
        Assert.True(panel.IsEntryTimeEnd);
        Assert.Equal("Competition_0010", Get<UILabel>(panel, "_infoTitleLabel").text);
        Assert.Equal("Competition_0075", Get<UILabel>(entry, "_ownAfterStatusLabel").text);
        Assert.False(entry.ButtonEntry.isEnabled);
        Assert.False(Data.MyPageNotifications.data.IsCompetitionBadge);
    }
}
