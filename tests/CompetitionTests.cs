using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>Tournaments: the lobby, its paid full entry and the headlines.</summary>
public class CompetitionTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();

    public CompetitionTests()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        BuildGameManagers();
        // The arena's data, as the home screen's arena tab gets it: the tournament costs 300 crystals or a ticket.
        var arena = new ColosseumTopTask();
        UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(arena));
        Engine.RunUntil(() => arena.IsResultSuccess, 100);
        PlayerStaticData.UserCrystalCount = 500;
        PlayerStaticData.UserColosseumTicketNum = 0;
        PlayerStaticData.UserRupyCount = 0;
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    internal static void Set(object target, string name, object value)
    {
        Field(target.GetType(), name).SetValue(target, value);
    }

    internal static T Get<T>(object target, string name)
    {
        return (T)Field(target.GetType(), name).GetValue(target);
    }

    static FieldInfo Field(System.Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var f = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f;
        }
        return null;
    }

    static string Reply(string data)
    {
        return "{\"data_headers\":{\"result_code\":1},\"data\":" + data + "}";
    }

    // Free battles over, the full entry offered: freebie_status 3 is CanPermanentEntry.
    void PutLobby(int finishDialog)
    {
        server.Put("arena_competition/top", Reply("{\"competition_info\":{\"competition_id\":12,\"name\":\"Cup\",\"deck_format\":2," +
            "\"freebie_status\":3,\"freebie_challenge_count\":3,\"current_win_count\":1,\"max_freebie_challenge_count\":3,\"max_challenge_count\":5," +
            "\"max_battle_count\":7,\"max_lose_count\":2,\"max_entry_count\":1000,\"end_time\":\"12/31\"}," +
            "\"deck\":{\"deck_no\":4,\"class_id\":2,\"leader_skin_id\":5},\"win_count\":2,\"lose_count\":1,\"max_win_count\":7,\"max_lose_count\":2," +
            "\"best_win_count\":2,\"challenge_count\":4,\"is_enable_battle\":0,\"is_tournament_win\":0,\"have_any_reward\":0,\"freebie_finish_dialog\":" + finishDialog + "}"));
    }

    CompetitionLobby OpenLobby(int finishDialog = 0)
    {
        PutLobby(finishDialog);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CompetitionLobby);
        var lobby = (CompetitionLobby)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        Engine.RunUntil(() => Get<UILabel>(lobby, "_winCountLabel").text == "2", 120);
        return lobby;
    }

    CompetitionEntryDialog PressFullEntry(CompetitionLobby lobby)
    {
        Get<UIButton>(lobby, "_battleButton").OnClick();
        Engine.RunFrames(2);
        return Object.FindObjectOfType<CompetitionEntryDialog>();
    }

    [Fact]
    public void LobbyOffersTheFullEntryAndPayingWithCrystalsEntersAndReturnsToTheLobby()
    {
        server.Put("arena_competition/permanent_entry", Reply("{}"));
        var lobby = OpenLobby();
        Assert.Equal("Competition_0068", Get<UILabel>(lobby, "_battleButtonLabel").text);
        Assert.Equal(7, lobby.GetComponentsInChildren<CompetitionOrb>(true).Count(o => o.Data.Status != CompetitionOrbData.OrbStatus.Lose && o.transform.localScale.x == 1f));

        var entry = PressFullEntry(lobby);
        Get<UIButton>(entry, "_crystalButton").OnClick();
        Engine.RunUntil(() => server.Received.Any(r => r.Key == "arena_competition/permanent_entry"), 120);
        Assert.Equal(3, (int)JsonMapper.ToObject(server.Received.Last().Value)["pay_type"]);

        Engine.RunUntil(() => Object.FindObjectsOfType<DialogBase>().Any(d => d.Title == "Competition_0018"), 60);
        var done = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Competition_0018");
        done.OnClickButton(0);
        Engine.RunFrames(2);
        Assert.NotSame(lobby, UIManager.GetInstance().GetUiBaseOfCurrentScene());
        Assert.True(UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.CompetitionLobby));
    }

    [Fact]
    public void LobbyBackButtonReturnsToTheArenasCompetitionPage()
    {
        server.Put("mypage/index", Reply("{\"server_time\":1000}"));
        var lobby = OpenLobby();
        var back = lobby.GetComponentInChildren<TopBar>().BackButton;
        UIEventListener.Get(back.gameObject).onClick(back.gameObject);
        var menu = (MyPageMenu)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        var arena = (MyPageItemArena)menu.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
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
        OpenLobby(2);
        var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "Competition_0060");
        var content = dialog.GetComponentInChildren<CompetitionFreeBattleDialog>();
        Assert.Equal("competition_dialog_0012_lose", content.GetComponentInChildren<UITexture>(true).mainTexture.name);

        dialog.OnClickButton(0);
        Engine.RunFrames(2);
        Assert.NotNull(Object.FindObjectOfType<CompetitionEntryDialog>());
    }

    [Fact]
    public void AWayToPayThePlayerCannotAffordIsGreyedAndSendsNoEntry()
    {
        PlayerStaticData.UserCrystalCount = 299;
        var entry = PressFullEntry(OpenLobby());
        var crystal = Get<UIButton>(entry, "_crystalButton");
        Assert.False(crystal.isEnabled);
        Assert.False(Get<UIButton>(entry, "_rupyButton").gameObject.activeSelf);
        crystal.OnClick();
        Engine.RunFrames(5);
        Assert.DoesNotContain(server.Received, r => r.Key == "arena_competition/permanent_entry");
    }

    [Fact]
    public void LobbyDetailButtonShowsTheTournamentsLimits()
    {
        var lobby = OpenLobby();
        Get<UIButton>(lobby, "_detailButton").OnClick();
        var detail = Object.FindObjectsOfType<CompetitionDetail>().Single();
        Assert.Equal("Competition_0023", Get<UILabel>(detail, "_maxNumLabel").text);
        Assert.Contains(Object.FindObjectsOfType<DialogBase>(), d => d.Title == "Common_0022");
    }

    [Fact]
    public void HeadlinesShowOwnedCountsAndCostsAndTheColosseumCrystalLabelIsListedWhileAlive()
    {
        // The colosseum of the arena's reply costs a ticket, 100 rupies or 50 crystals.
        PlayerStaticData.UserColosseumTicketNum = 2;
        PlayerStaticData.UserRupyCount = 80;
        var go = new GameObject("HeadLine");
        var head = go.AddComponent<ColosseumHeadLine>();
        Engine.RunFrames(1);
        Assert.Equal("2", Get<UILabel>(head, "_ticketNum").text);
        Assert.Equal("80", Get<UILabel>(head, "_rupyNum").text);
        Assert.Equal("500", Get<UILabel>(head, "_crystalNum").text);
        Assert.Contains(Get<UILabel>(head, "_crystalNum"), UIManager.GetInstance().m_CrystalLabelList);
        Object.Destroy(go);
        Engine.RunFrames(1);
        Assert.Empty(UIManager.GetInstance().m_CrystalLabelList);

        var competitionHead = new GameObject("CompetitionHeadLine").AddComponent<CompetitionHeadLine>();
        Engine.RunFrames(1);
        Assert.Equal("500", Get<UILabel>(competitionHead, "_crystalNum").text);
    }
}
