/*
 * Plays single battle VFX directly on cards that BattleWorld makes, then checks what each one left
 * in the scene. The checks cover the number particles and started effects for damage and healing,
 * the chant and white ritual counters, the cost labels, and the choice holder and hand for choice
 * selection. Most VFX here are checked right after Play, with no frames run. Only the damage and
 * healing tests run two frames before reading the effect container.
 */
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;
using Xunit;

/// <summary>Job 1: the battle's VFX play through the sequential and parallel players.</summary>
public class BattleVfxTests : BattleWorld
{
    /// <summary>
    /// Reads a number effect. For each active child particle system, in child order, it takes the
    /// texture sheet start frame times 16, giving one value per shown glyph.
    /// </summary>
    private static float[] Frames(GameObject number)
    {
        return Enumerable.Range(0, number.transform.childCount).Select(i => number.transform.GetChild(i))
            .Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<ParticleSystem>().textureSheetAnimation.startFrame.constant * 16).ToArray();
    }

    [Fact]
    public void DamageShowsItsDigitsAndTheDamageSign()
    {
        var card = Card(Me, Me.InPlayCards);
        new DamageVfx(card.BattleCardView, 25).Play();
        Engine.RunFrames(2);

        var number = GameMgr.GetIns().GetEffectMgr().EffectContainer.transform.GetChild(0).gameObject;
        // 25 damage gives 5, 2 and then 11: the digits from the ones place up, followed by the
        // sign's frame. Only CMN_CARD_DAMAGE_3 is started.
        Assert.Equal(new float[] { 5, 2, 11 }, Frames(number));
        Assert.Equal(new[] { EffectMgr.EffectType.CMN_CARD_DAMAGE_3 }, GameMgr.GetIns().GetEffectMgr().StartedEffects);
    }

    [Fact]
    public void HealingShowsTheHealingSign()
    {
        var card = Card(Me, Me.InPlayCards);
        new HealingVfx(card.BattleCardView, 3).Play();
        Engine.RunFrames(2);

        var number = GameMgr.GetIns().GetEffectMgr().EffectContainer.transform.GetChild(0).gameObject;
        // 3 healing gives the single digit 3, followed by a sign frame of 10 rather than the
        // damage sign's 11.
        Assert.Equal(new float[] { 3, 10 }, Frames(number));
    }

    [Fact]
    public void ChantCountIsShownChangedAndRemoved()
    {
        var field = Card(Me, Me.InPlayCards, CardBasePrm.CharaType.CHANT_FIELD);
        var view = (FieldBattleCardView)field.BattleCardView;

        // The chant count label is the first child of the icon. It reads 3 after the show VFX and
        // 2 after the change VFX, which also adds an stt_act_chant_1 effect under the card view.
        new ShowChantCountVfx(field, 3, null).Play();
        Assert.Equal("3", view.ChantCountIcon.transform.GetChild(0).GetComponent<UILabel>().text);

        new ChangeChantCountVfx(field, 2, null).Play();
        Assert.Equal("2", view.ChantCountIcon.transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.NotNull(view.Transform.Find("stt_act_chant_1"));

        new RemoveChantCountVfx(view).Play();
        // Removing the count hides the icon rather than destroying it.
        Assert.False(view.ChantCountIcon.activeSelf);
    }

    [Fact]
    public void WhiteRitualCountIsShownOnTheIcon()
    {
        var card = Card(Me, Me.InPlayCards);
        // The count is first given on the card's skill information. The VFX then shows that count
        // and spawns a btl_stack_up object.
        card.SkillApplyInformation.GiveWhiteRitualCount(2);
        new ChangeWhiteRitualCountVfx(card, 2).Play();

        Assert.Equal(2, ((BattleCardView)card.BattleCardView).ShownWhiteRitualCount);
        Assert.NotNull(GameObject.Find("btl_stack_up"));
    }

    [Fact]
    public void CostChangeShowsTheNewCostWithTheCostDownEffect()
    {
        var card = Card(Me, Me.HandCardList, cost: 3);
        // The card is made with cost 3 and lowered to 1 before the VFX runs. The VFX shows the
        // current cost as the one-digit array {1} and attaches stt_act_costdown_1.
        card.Cost = 1;
        new CostChangeVfx(card, () => false).Play();

        Assert.Equal(new[] { 1 }, ((BattleCardView)card.BattleCardView).ShownCost);
        Assert.NotNull(card.BattleCardView.Transform.Find("stt_act_costdown_1"));
    }

    [Fact]
    public void CostSwitchPutsTheEffectOnTheCostLabelInFrontOfThePlayQueue()
    {
        var card = Card(Me, Me.HandCardList);
        new CostSwitchVfx(card.BattleCardView, () => true, () => true).Play();

        // The stt_act_enhance_1 effect sits under the card's normal cost label and is put on the
        // ForeGround11 layer.
        var effect = card.BattleCardView.CardTemplate.NormalCostLabelTemp.transform.Find("stt_act_enhance_1");
        Assert.Equal((int)Layer.ForeGround11, effect.gameObject.layer);
    }

    [Fact]
    public void ChoiceSelectLaysTheChoicesOutAndShowsTheChoiceUi()
    {
        var act = Card(Me, Me.HandCardList);
        var choices = new[] { Card(Me, null), Card(Me, null) }.ToList();
        // Both choices become the view's ChoiceCards and are parented to the choice card holder.
        // SYS_HAND_MOVE_CENTER is the last sound played.
        new StartChoiceSelectVfx(act, choices, null, null).Play();

        Assert.Equal(choices, Me.PlayerBattleView.ChoiceCards);
        Assert.All(choices, c => Assert.Same(Mgr.ChoiceCardHolder.transform, c.BattleCardView.Transform.parent));
        Assert.Equal(Se.TYPE.SYS_HAND_MOVE_CENTER, GameMgr.GetIns().GetSoundMgr().LastSe);
    }

    [Fact]
    public void CancelledTransformChoiceHidesTheTransformCardAndUnlocksTouch()
    {
        var act = Card(Me, Me.HandCardList);
        var transform = Card(Me, null);
        // Cancelling hides the transform card and leaves it under the choice holder. It also
        // returns the acting card to the hand deck and releases the touch locks, leaving LockCount
        // at 0.
        new CancelChoiceTransformSkillTargetSelectVfx(act, transform).Play();

        Assert.False(transform.BattleCardView.GameObject.activeSelf);
        Assert.Same(Mgr.ChoiceCardHolder.transform, transform.BattleCardView.Transform.parent);
        Assert.Same(Me.PlayerBattleView.HandDeck.transform, act.BattleCardView.Transform.parent);
        Assert.Equal(0, CanNotTouchCardVfx.LockCount);
    }
}
