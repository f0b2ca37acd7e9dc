/*
 * Raises attack and life of each target by the offense and life options and plays this skill's
 * effect before the per-target changes, which run in parallel.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// パワーアップ: 対象の攻撃力とライフを上げる(offense/lifeオプション)
/// </summary>
public class Skill_powerup : SkillBase
{
    public Skill_powerup(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Both modifiers are built once and the same objects are passed for every target; a
        // missing option gives 0.
        var offenseModifier = new CardOffenseAddModifier(OptionValue.GetInt(SkillFilterCreator.ContentKeyword.offense, 0));
        var lifeModifier = new CardLifeAddModifier(OptionValue.GetInt(SkillFilterCreator.ContentKeyword.life, 0));
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards.ToList())
        {
            // Going through the virtual GiveCombatModifier lets a subclass change how each single
            // card is buffed.
            vfx.Register(GiveCombatModifier(target, offenseModifier, lifeModifier, parameter));
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }

    /// <summary>
    /// 1枚に付与する。バフも付ける
    /// </summary>
    protected virtual VfxBase GiveCombatModifier(BattleCardBase card, ICardOffenseModifier offenseModifier, ICardLifeModifier lifeModifier, CallParameter parameter)
    {
        // The buff record is added before the stats change, so the card carries it even when both
        // amounts are 0.
        AddBuffInfoIfNeeded(card);
        return card.SkillApplyInformation.GiveCombatModifier(offenseModifier, lifeModifier);
    }
}
