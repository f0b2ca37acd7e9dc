/*
 * Drives the battle's DetailPanelControl directly. Each test opens a battle, writes a small
 * SystemText file so some labels resolve to readable text, and adds follower cards with set
 * parameters. It then calls ShowList or taps a card and runs frames before reading the panel's
 * labels and state. Keys with no line in that file show as the key itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The battle's card detail panel, made by the detail manager of a battle the battle scene opened.</summary>
public class CardDetailPanelTests : BattleWorld
{
    /// <summary>
    /// Resources.RootPath is static, so its value before the test is kept and put back in Dispose;
    /// otherwise later tests would read text from this test's temporary folder.
    /// </summary>
    private readonly string _savedRoot = Resources.RootPath;
    private readonly DetailPanelControl _panel;

    public CardDetailPanelTests()
    {
        OpenBattle(1);
        // A new GUID folder for each test keeps one test's text file from being read by another.
        Resources.RootPath = Path.Combine(Path.GetTempPath(), "carddetail-panel-" + System.Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Resources.RootPath, "Text"));
        // Battle_0114 holds {0}, which the evolve test sees filled with the number of turns left.
        File.WriteAllText(Path.Combine(Resources.RootPath, "Text/SystemText.txt"),
            "Card_0038,Evolved\nBattle_0114,Evolve in {0} turns\nClan_0,Neutral\n");
        Data.SystemText.Initialize();
        Engine.Frame();
        _panel = Mgr.DetailMgr.DetailPanelControl;
    }

    public override void Dispose()
    {
        Resources.RootPath = _savedRoot;
        base.Dispose();
    }

    /// <summary>
    /// Adds a card to the given zone through Card and fills in its parameter. The resource and
    /// normal ids point at its own id, the evolved stats are 4 and 5, and both skill texts are
    /// built from the name so labels can be matched. Registering the parameter in the battle's
    /// CardMaster lets lookups by id find these values.
    /// </summary>
    private static BattleCardBase Follower(BattlePlayerBase player, List<BattleCardBase> zone, string name)
    {
        var card = Card(player, zone);
        var prm = card.BaseParameter;
        prm.CardName = name;
        prm.ResourceCardId = prm.CardId;
        prm.NormalCardId = prm.CardId;
        prm.EvoAtk = 4;
        prm.EvoLife = 5;
        prm.SkillDescription = name + " text";
        prm.EvoSkillDescription = name + " evolved text";
        CardMaster.GetInstanceForBattle().AddCardParameter(prm);
        return card;
    }

    /// <summary>
    /// Find takes a slash path of child names; a wrong path returns null, and the GetComponent call
    /// on it throws, failing the test.
    /// </summary>
    private static string Text(Component panel, string path)
    {
        return panel.transform.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void ShowListFillsTheMainPanelAndItsChainedPanel()
    {
        var first = Follower(Me, Me.InPlayCards, "Knight");
        var second = Follower(Foe, Foe.HandCardList, "Archer");

        // ShowList puts the list's first card in _panel and the second in another
        // DetailPanelControl under BtlUIContainer, which is found below by the card it holds.
        _panel.ShowList(Mgr, Mgr.OperateMgr, new List<BattleCardBase> { first, second }, DetailPanelControl.ShowRequest.NORMAL, false);
        Engine.RunFrames(5);

        Assert.True(_panel.IsShow);
        Assert.Same(first, _panel._card);
        Assert.Equal("Knight", Text(_panel, "_followerPanel/_nameLabel"));
        Assert.Equal("Knight text", Text(_panel, "_followerPanel/_detailLabel"));
        Assert.Equal("Knight evolved text", Text(_panel, "_followerEvoPanel/_detailLabel"));
        Assert.Equal("2", Text(_panel, "FollowerAtkLabel"));
        Assert.Equal("4", Text(_panel, "EvoAtkLabel"));
        Assert.Equal("Evolved", Text(_panel, "EvoTitleLabel"));
        Assert.Equal(Se.TYPE.SYS_CARD_INFO_SMALL, GameMgr.GetIns().GetSoundMgr().LastSe);
        var chained = Mgr.BtlUIContainer.GetComponentsInChildren<DetailPanelControl>().Single(p => p._card == second);
        Assert.True(chained.IsShow);
        Assert.Equal("Archer", Text(chained, "_followerPanel/_nameLabel"));

        // Hiding the head hides the whole chain.
        _panel.Hide();
        Assert.False(_panel.IsShow);
        Assert.False(chained.IsShow);
        Assert.False(chained.gameObject.activeSelf);
    }

    [Fact]
    public void EvolveButtonWaitsTheEvolveTurnThenAsksBeforeEvolving()
    {
        var card = Follower(Me, Me.InPlayCards, "Knight");
        card.AttackableCount = 1;
        var evolve = _panel.EvolveButton;

        // The side that goes first evolves from its 5th turn.
        _panel.ShowList(Mgr, Mgr.OperateMgr, new List<BattleCardBase> { card }, DetailPanelControl.ShowRequest.NORMAL, false);
        Engine.RunFrames(5);
        Assert.False(evolve.gameObject.activeSelf);
        // Four turns remain before the first side may evolve; setting EvolveWaitTurnCount to 0 and
        // showing the card again makes the button active.
        Assert.Equal("Evolve in 4 turns", Text(_panel, "EvolutionComment"));

        Me.EvolveWaitTurnCount = 0;
        _panel.ShowList(Mgr, Mgr.OperateMgr, new List<BattleCardBase> { card }, DetailPanelControl.ShowRequest.NORMAL, false);
        Engine.RunFrames(5);
        Assert.True(evolve.gameObject.activeSelf);
        evolve.OnClick();

        // Evolving asks first unless the player turned that off; the panel closes on the answer.
        Assert.True(_panel.IsShow);
        Assert.True(Me.PlayerBattleView.IsEvolveDialogueOpen);
        Assert.False(card.IsEvolution);
        _panel._evolutionConfirmation.Shown.onPushButton1();
        Assert.False(_panel.IsShow);
        // The evolved values are Follower's EvoAtk 4 and EvoLife 5.
        Assert.Equal(new[] { 4, 5 }, new[] { card.Atk, card.Life });
        Assert.Equal(1, Me.Ep);
        Assert.True(Mgr.BattleUIContainer.IsMenuDisabled);
    }

    [Fact]
    public void ATappedCardWithAPowerUpShowsItsBuffDetailText()
    {
        // The sides play until a card's power-up (the Knight's) is on the board.
        var view = (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
        BattleCardBase buffed = null;
        // PlayUntil plays the battle until the lambda is true; the assignment inside the lambda
        // keeps the first card on either side that BuffDetailInfoUI.NeedBuffDetailText accepts.
        Assert.True(PlayUntil(view, () => (buffed = Me.InPlayCards.Concat(Foe.InPlayCards).FirstOrDefault(BuffDetailInfoUI.NeedBuffDetailText)) != null));

        Tap(buffed.BattleCardView.GameObject);
        Engine.RunFrames(5);
        Assert.Same(buffed, _panel._card);
        var detail = _panel.GetComponentInChildren<BuffDetailInfoUI>(true);
        Assert.True(detail.gameObject.activeSelf);
        // The labels show raw keys because this test's SystemText file has no lines for them.
        Assert.Equal("BattleLog_0268", Text(detail, "_titleLabel"));
        Assert.Equal("BattleLog_0040", Text(detail, "_buffLabel"));
    }

    [Fact]
    public void OnlyTheShownCardsDestructionClosesThePanel()
    {
        var other = Follower(Me, Me.InPlayCards, "Squire");
        var shown = Follower(Me, Me.InPlayCards, "Knight");
        _panel.ShowList(Mgr, Mgr.OperateMgr, new List<BattleCardBase> { other }, DetailPanelControl.ShowRequest.NORMAL, false);
        Engine.RunFrames(5);
        _panel.ShowList(Mgr, Mgr.OperateMgr, new List<BattleCardBase> { shown }, DetailPanelControl.ShowRequest.NORMAL, false);
        Engine.RunFrames(5);

        // The panel was last filled with shown, so destroying other must leave it open; only
        // shown's destruction closes it.
        other.Destroy(null).Play();
        Assert.True(_panel.IsShow);

        shown.Destroy(null).Play();
        Assert.False(_panel.IsShow);
    }
}
