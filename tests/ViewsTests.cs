using System.Linq;
using GameServer;
using UnityEngine;
using Wizard;
using Wizard.Dialog.Setting;
using Xunit;
using static CompetitionTests;

/// <summary>The screens the home screen's items and dialogs open: the card list, the colosseum, the tournament decks' panels, the matching screen and the convention list.</summary>
public class ViewsTests : TestWorld
{
    /// <summary>The card list, opened by the home screen's card item's card list button.</summary>
    internal static CardAllListUI OpenCardList(GameServerStandIn server)
    {
        // Both first-time guide flags are stored as finished before the home screen is opened.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.Card);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_DECK_CARD_FIRST_TIPS_GUIDE, true);
        var menu = MyPageTests.OpenMyPage(server, (int)MyPageMenu.MenuIndex.NtCard);
        // The card list built on the click below is compared against this master in the test, so
        // it is loaded first.
        LoadCardMaster();

        // The button's onClick delegates are executed directly, and the scene is checked on the
        // next line with no frames run, so the switch to the card list happens inside this call.
        EventDelegate.Execute(Get<UIButton>(menu.MenuItems[(int)MyPageMenu.MenuIndex.NtCard], "_cardListButton").onClick);
        Assert.Equal(UIManager.ViewScene.CardAllList, UIManager.GetInstance().GetCurrentScene());
        // The cast holds only because the line above proved the current scene is the card list.
        return (CardAllListUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }

    [Fact]
    public void CardListButtonListsTheCardMasterAndATappedCardOpensItsDetail()
    {
        using (var server = new GameServerStandIn())
        {
            var list = OpenCardList(server);
            Assert.True(UIManager.GetInstance().IsReadyViewScene);
            var cards = Get<UIGrid>(list, "_grid").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
            var ids = CardMaster.GetInstance().GetAllCardIds().OrderBy(id => id).ToList();
            Assert.Equal(ids.Select(id => "Card_" + id), cards.Select(c => c.name));

            var detail = Get<CardDetailUI>(list, "_cardDetail");
            Assert.False(detail.GetIsDetailOn());
            // The second plate is tapped, which needs at least two cards, so the detail is shown
            // to bind the tapped plate and not simply the first one.
            cards[1].SendMessage("OnClick");
            Assert.True(detail.GetIsDetailOn());
            Assert.Same(cards[1], detail.CardBaseGameObject);
        }
    }

    // A complete deck of the format.
    internal static string DeckInfo(Format format) =>
        "{\"data_headers\":{\"result_code\":1},\"data\":{\"deck_groups\":[{\"deck_format\":" + (int)format + ",\"attribute_type\":1,\"decks\":[" +
        "{\"deck_no\":7,\"class_id\":1,\"leader_skin_id\":100,\"deck_name\":\"My deck\",\"is_complete_deck\":1,\"card_id_array\":[" +
        string.Join(",", Enumerable.Repeat("100011010,100011020,100011030,100011040", 10)) + "]}]}]}}";

    // Taps the deck of the deck list opened; the dialog that decides it.
    internal static DialogBase TapTheDeck()
    {
        DeckUI tile = null;
        // Only an instantiated deck tile, whose name Unity suffixes with "(Clone)", counts; the
        // test fails if none appears within the limit of 120.
        Assert.True(Engine.RunUntil(() => (tile = Object.FindObjectsOfType<DeckUI>().FirstOrDefault(d => d.name.EndsWith("(Clone)"))) != null, 120));
        tile.gameObject.SendMessage("OnClick");
        // Two frames pass so the decision dialog exists before it is looked up.
        Engine.RunFrames(2);
        // The dialog is reached from its DeckDecisionUI content by walking up to the enclosing
        // DialogBase.
        return Object.FindObjectOfType<DeckDecisionUI>().GetComponentInParent<DialogBase>();
    }

    internal static void ChooseTheDeck()
    {
        // The dialog's first button is the one these tests click to confirm the chosen deck.
        TapTheDeck().ClickButton(0);
    }

    // The home screen's arena item, its decks those of the unlimited format.
    static MyPageItemArena OpenArena(GameServerStandIn server)
    {
        // Put before the home screen opens so the arena's deck request gets the unlimited deck.
        server.Put("deck/info", DeckInfo(Format.Unlimited));
        var menu = MyPageTests.OpenMyPage(server);
        LoadCardMaster();
        menu.ShowItem((int)MyPageMenu.MenuIndex.Arena);
        var arena = (MyPageItemArena)menu.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
        // The wait's result is not asserted; one more frame follows for the item to settle.
        Engine.RunUntil(() => arena.IsArenaDataLoaded, 120);
        Engine.RunFrames(1);
        return arena;
    }

    static int Published(GameServerStandIn server, string path)
    {
        // Single throws unless exactly one request went to the path; its JSON body's is_published
        // is read as an int, 0 or 1 in these tests.
        return (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == path).Value)["is_published"];
    }

    // The battle scene opened after the match, played with the deck chosen.
    static void AssertTheBattleIsPlayedWithTheDeck()
    {
        Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle), 300));
        var player = BattleManagerBase.GetIns().BattlePlayer;
        // DeckInfo repeats four card ids ten times, so 4 × 10 = 40 cards, split between the deck
        // and the opening hand.
        Assert.Equal(40, player.DeckCardList.Count + player.HandCardList.Count);
        // 100011010 and 100011040 are the lowest and highest of the four ids in DeckInfo, so any
        // card from that deck passes.
        Assert.All(player.DeckCardList, c => Assert.InRange(c.CardId, 100011010, 100011040));
    }

    [Fact]
    public void ADeckChosenForARankMatchIsMatchedWithAndTheBattleOpens()
    {
        using (var server = new GameServerStandIn())
        {
            // The rotation format here matches the RotationButton pressed below.
            server.Put("deck/info", DeckInfo(Format.Rotation));
            var menu = MyPageTests.OpenMyPage(server);
            LoadCardMaster();
            var item = menu.MenuItems[(int)MyPageMenu.MenuIndex.Battle];

            EventDelegate.Execute(Get<UIButton>(item, "_rankMatchButton").onClick);
            EventDelegate.Execute(Get<UIButton>(Get<object>(item, "_rankMatchLayouts"), "RotationButton").onClick);
            ChooseTheDeck();

            AssertTheBattleIsPlayedWithTheDeck();
            Assert.Equal(DataMgr.BattleType.RankBattle, GameMgr.GetIns().GetDataMgr().m_BattleType);
            // Deck number 7 is the one DeckInfo gives the deck, so this proves the chosen deck
            // reached the matching request.
            Assert.Equal(7, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "rotation_rank_battle/do_matching").Value)["deck_no"]);
        }
    }

    [Fact]
    public void TheColosseumEnteredShowsItsDeckAndItsBattleButtonMatchesWithIt()
    {
        using (var server = new GameServerStandIn())
        {
            // The arena reply's colosseum: a free entry, normal rule, of the unlimited format, in its first stage.
            var arena = OpenArena(server);

            Get<ColosseumEntry>(arena, "_colosseumEntry").ButtonEntry.OnClick();
            ChooseTheDeck();
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Colosseum), 120));
            var colosseum = (ColosseumUI)UIManager.GetInstance().GetUiBaseOfCurrentScene();
            Assert.Equal("Colosseum", Get<UILabel>(colosseum, "_nameLabel").text);
            Assert.Equal("Colosseum_0007Colosseum_0101", Get<UILabel>(colosseum, "_stageLabel").text);
            Assert.Equal("My deck", Get<UILabel>(colosseum, "_deckNameLabel").text);

            Get<UIButton>(colosseum, "_battleButton").OnClick();
            // The battle button first switches to the rank match screen at once; the battle scene
            // follows asynchronously.
            Assert.Equal(UIManager.ViewScene.RankMatch, UIManager.GetInstance().GetCurrentScene());
            AssertTheBattleIsPlayedWithTheDeck();
            Assert.Equal(DataMgr.BattleType.ColosseumNormal, GameMgr.GetIns().GetDataMgr().m_BattleType);
            Assert.Equal(7, (int)LitJson.JsonMapper.ToObject(server.Received.Single(r => r.Key == "colosseum_rank_battle/do_matching").Value)["deck_no"]);
        }
    }

    [Fact]
    public void TheColosseumFinalsDeckPanelSendsItsPublishToggleWithTheDeck()
    {
        using (var server = new GameServerStandIn())
        {
            // The arena reply's colosseum in its final stage (round 4, final A).
            string reply = ShippedReply("arena_colosseum/top");
            // Replace changes every occurrence of round 0 in the shipped reply to round 4.
            server.Put("arena_colosseum/top", reply.Replace("\"round\":0", "\"round\":4"));
            var arena = OpenArena(server);

            Get<ColosseumEntry>(arena, "_colosseumEntry").ButtonEntry.OnClick();
            var dialog = TapTheDeck();
            var toggle = dialog.GetComponentInChildren<DeckDecisionColosseum>().GetComponentInChildren<ItemToggle>();
            Assert.True(toggle.GetValue());
            var check = toggle.GetComponentInChildren<UIToggle>();
            Assert.True(check.gameObject.activeInHierarchy);
            check.gameObject.SendMessage("OnClick");
            Assert.False(toggle.GetValue());
            dialog.ClickButton(0);

            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Colosseum), 120));
            // The unchecked toggle is what the register request carries, as 0.
            Assert.Equal(0, Published(server, "arena_colosseum/register_deck"));
            // Yet the stored competition setting still reads true after the toggle was turned off.
            Assert.True(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.COMPETITION_PUBLISHED_SETTING));
        }
    }

    [Fact]
    public void TheTournamentsDeckPanelSendsItsOwnPublishSetting()
    {
        using (var server = new GameServerStandIn())
        {
            // The colosseum's setting turned off leaves the tournament's on.
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.COLOSSEUM_PUBLISHED_SETTING, false);
            // OpenArena is called with the colosseum's publish setting already false.
            var panel = Get<CompetitionCardPanel>(OpenArena(server), "_competitionCardPanel");
            panel.GetComponent<UIButton>().OnClick();
            Get<UIButton>(Get<CompetitionEntry>(panel, "_competitionEntry"), "_buttonFreeBattle").OnClick();
            var dialog = TapTheDeck();
            // The tournament's toggle is on even though the colosseum's setting was stored as
            // false.
            Assert.True(dialog.GetComponentInChildren<DeckDecisionCompetition>().GetComponentInChildren<ItemToggle>().GetValue());
            dialog.ClickButton(0);

            // The register request is sent after the dialog closes, so the test waits for it
            // before reading it.
            Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Key == "arena_competition/register_deck"), 120));
            Assert.Equal(1, Published(server, "arena_competition/register_deck"));
        }
    }

    [Fact]
    public void TheCompetitionPageListsTheConventionsAndAPickedOnesRoomIsEnteredUnderItsTurnRule()
    {
        using (var server = new GameServerStandIn())
        {
            // No deck reply is put and no card master loaded; the server's default replies supply
            // the arena and conventions.
            var menu = MyPageTests.OpenMyPage(server);
            menu.ShowItem((int)MyPageMenu.MenuIndex.Arena);
            var arena = (MyPageItemArena)menu.MenuItems[(int)MyPageMenu.MenuIndex.Arena];
            Engine.RunUntil(() => arena.IsArenaDataLoaded, 120);
            Get<CompetitionCardPanel>(arena, "_competitionCardPanel").GetComponent<UIButton>().OnClick();
            ConventionListUI list = null;
            Assert.True(Engine.RunUntil(() => (list = arena.GetComponentInChildren<ConventionListUI>()) != null, 120));
            Engine.Frame();

            // The reply's two conventions, one a half: the first playing, the second taking decks until its deadline.
            var plates = Get<GameObject[]>(list, "_layout2").Select(half => half.GetComponentInChildren<ConventionListPlate>()).ToArray();
            Assert.Equal(new[] { "Spring Convention", "Summer Convention" }, plates.Select(p => Get<UILabel>(p, "_conventionName").text));
            // The two plates' button sprites differ by the conventions' states, playing and taking
            // decks.
            Assert.Equal(new[] { "btn_competition", "btn_decklogin" }, plates.Select(p => Get<UIButton>(p, "_button").normalSprite));
            Assert.True(Get<UILabel>(plates[1], "_deckSetTimeLimit").gameObject.activeSelf);

            Get<UIButton>(plates[0], "_button").OnClick();
            // One click disables every plate's button, not only the one clicked.
            Assert.All(plates, p => Assert.False(Get<UIButton>(p, "_button").enabled));
            var dialog = Object.FindObjectsOfType<DialogBase>().Single(d => d.Title == "RoomBattle_0006");
            Get<UIInput>(dialog.GetComponentInChildren<IDInput>(), "_input").value = "12345";
            dialog.ClickButton(0);
            Assert.True(Engine.RunUntil(() => UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Room), 120));
            // The typed room id must appear quoted in the enter_room request body.
            Assert.Contains(server.Received, r => r.Key == "open_room/enter_room" && r.Value.Contains("\"12345\""));
            // Both flags are static on the room's connect controller, so they are read after the
            // room scene opens.
            Assert.True(Wizard.RoomMatch.RoomBase.ConnectController.IsConvention);
            Assert.True(Wizard.RoomMatch.RoomBase.ConnectController.Parameter.IsEnableTurnSelect);
        }
    }
}
