/*
 * Lowers attack and life of each target by the option amounts, clamping attack at zero, and then
 * destroys any in-play target whose life has fallen to zero or below.
 */
using System;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// パワーダウン: 対象の攻撃力とライフを下げる(offense/lifeオプション、符号に関わらず下げる)。
/// 攻撃力は0未満にならない。ライフが0以下になった場のカードは破壊される
/// </summary>
public class Skill_power_down : SkillBase
{
    public Skill_power_down(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Abs then negate, so offense 3 and offense -3 both give -3.
        var offense = -Math.Abs(OptionValue.GetInt(SkillFilterCreator.ContentKeyword.offense, 0));
        // One life modifier object is shared by every target.
        var lifeModifier = new CardLifeAddModifier(-Math.Abs(OptionValue.GetInt(SkillFilterCreator.ContentKeyword.life, 0)));
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards.ToList())
        {
            AddBuffInfoIfNeeded(target);
            // Math.Max keeps attack from going below zero: with Atk 2 and offense -3 the modifier
            // is max(-3, -2) = -2, ending at 0.
            vfx.Register(target.SkillApplyInformation.GiveCombatModifier(new CardOffenseAddModifier(Math.Max(offense, -target.Atk)), lifeModifier));
            // Life is checked after the modifier is applied; cards outside play are only weakened.
            if (target.Life <= 0 && target.IsInplay)
            {
                // The card is flagged as destroyed by a skill before the destroy step runs.
                target.FlagCardAsDestroyedBySkill();
                vfx.Register(target.SelfBattlePlayer.CardManagement(target, parameter.skillProcessor, BattlePlayerBase.CARD_MANAGEMENT.DESTROY, UsedRandom, null, null, this));
            }
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        // The skill's own effect plays first, then all per-target changes in parallel.
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }
}
