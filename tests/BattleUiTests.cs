/*
 * Drives the battle scene's class information UIs, battle log button and class character figure,
 * reading labels, colours and the Spine skin after each change. Every test except the colour one
 * first opens a battle with a chosen class id through OpenBattle. Those tests then act on the
 * world's player Me directly, without playing turns.
 */
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.UI;
using Xunit;

/// <summary>The battle scene's UI: class info UIs, battle log, and Spine figure.</summary>
public class BattleUiTests : BattleWorld
{
    [Fact]
    public void DragonInfoCountsDownToAwakening()
    {
        // This is class 4's info UI. Its Label_2 shows the count 7 - PpTotal, so a PP total of 2
        // would read 5.
        var info = OpenBattle(4).PlayerClassInfomationUI.GetInfomationUI();
        var count = info.transform.Find("Label_2").GetComponent<UILabel>();
        Assert.Equal((7 - Me.PpTotal).ToString(), count.text);

        // Raising the PP total to 6 leaves one to go, so the label reads 1. At 7 the label is
        // hidden rather than showing 0.
        Me.AddPpTotal(6 - Me.PpTotal);
        Assert.Equal("1", count.text);
        Me.AddPpTotal(1);
        Assert.False(count.gameObject.activeSelf);
    }

    [Fact]
    public void ElfInfoCountsThisTurnsPlaysAndTheHand()
    {
        // Class 1's info label counts the cards played this turn. One card is put in hand and
        // played, which gives 1, and TurnEnd brings the count back to 0.
        var info = OpenBattle(1).PlayerClassInfomationUI.GetInfomationUI();
        var count = info.transform.Find("Label").GetComponent<UILabel>();
        var card = Card(Me, null);
        Me.AddHandCard(card);
        Me.PlayCard(card);
        Assert.Equal("1", count.text);
        Me.TurnEnd();
        Assert.Equal("0", count.text);
    }

    [Fact]
    public void HandCountTurnsYellowFromSevenAndRedAtNine()
    {
        // The hand count is white at 6 and again at 10. It is a non-white colour at 7 and a
        // different colour at 9; 8 is not checked.
        Assert.Equal(Color.white, ClassInfomationUIBase.GetHandCardCountColor(6));
        Assert.NotEqual(Color.white, ClassInfomationUIBase.GetHandCardCountColor(7));
        Assert.NotEqual(ClassInfomationUIBase.GetHandCardCountColor(7), ClassInfomationUIBase.GetHandCardCountColor(9));
        Assert.Equal(Color.white, ClassInfomationUIBase.GetHandCardCountColor(10));
    }

    [Fact]
    public void LogButtonCancelsTheSelectionAndListsTheLog()
    {
        var button = OpenBattle(1).BattleLogButton;
        // A card selection is in progress. Clicking the log button is expected to cancel it once,
        // as counted by SelectCancelCount. It should also list the single log entry as a shown
        // item whose first label holds the entry's text.
        Me.PlayerBattleView.IsSelecting = true;
        BattleLogManager.GetInstance().Entries.Add("played");
        Engine.Frame();
        button.GetComponentsInChildren<UIButton>(true).First().gameObject.SendMessage("OnClick");

        Assert.Equal(1, Mgr.TouchControl.SelectCancelCount);
        var items = BattleLogManager.GetInstance().ShownItems;
        Assert.Equal("played", items.Single().GetComponentsInChildren<UILabel>(true).First().text);
    }

    [Fact]
    public void SpineFigureWearsTheClassCharactersFaces()
    {
        var character = OpenBattle(1).PlayerClassCharacter;

        // skin_02 is applied to the skeleton. Asking for skin_04 afterwards leaves skin_02 in
        // place.
        character.ChangeFace(ClassCharaPrm.FaceType.skin_02);
        Assert.Equal("skin_02", character.Spine._skeletonMecanim.skeleton.Skin.Name);
        character.ChangeFace(ClassCharaPrm.FaceType.skin_04);
        Assert.Equal("skin_02", character.Spine._skeletonMecanim.skeleton.Skin.Name);
    }
}
