using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Evolving a follower in a battle the battle scene opened: a tap opens its detail, whose evolve button evolves it.</summary>
public class BattleEvolveTests : BattleWorld
{
    [Fact]
    public void PlayerTapsAFollowerAndEvolvesItFromItsDetailOnTheEvolveTurn()
    {
        var view = OpenBattle(1);
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.CONFIRM_EVOLVE, false);
        // The player plays what it can and ends its turns until its 5th, the first it may evolve on.
        Assert.True(PlayUntil(view, () => Mgr.TurnPlayer == Me && !Mgr.IsBattleEnd && Me.Turn == 5));
        var followers = Me.InPlayCards.Where(c => c.IsUnit).ToList();
        var card = followers[0];
        var panel = Mgr.DetailMgr.DetailPanelControl;
        var prm = card.BaseParameter;
        var evolved = new[] { card.Atk + prm.EvoAtk - prm.Atk, card.Life + prm.EvoLife - prm.Life };

        Tap(card.BattleCardView.GameObject);
        Engine.RunFrames(5);
        Assert.True(panel.IsShow);
        Assert.Same(card, panel._card);
        Assert.True(panel.EvolveButton.isEnabled);
        panel.EvolveButton.OnClick();

        Assert.True(card.IsEvolution);
        Assert.Equal(evolved, new[] { card.Atk, card.Life });
        var cardView = (BattleCardView)card.BattleCardView;
        Assert.Equal(new[] { card.Atk, card.Life }, new[] { cardView.ShownOffence, cardView.ShownLife });
        Assert.Equal(1, Me.Ep);

        // One follower evolves a turn.
        Tap(followers[1].BattleCardView.GameObject);
        Engine.RunFrames(5);
        Assert.Same(followers[1], panel._card);
        Assert.False(panel.EvolveButton.isEnabled);
        Assert.False(Mgr.CanEvolve(followers[1]));
    }
}
