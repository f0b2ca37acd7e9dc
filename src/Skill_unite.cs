/*
 * Moves the stats of each other target onto the owning card and then removes that target through
 * card management with the UNITE action, playing everything in parallel.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 合体: 対象のカードを場から外し、スキルを持つカードに攻撃力とライフを足す
/// </summary>
public class Skill_unite : SkillBase
{
    public Skill_unite(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var owner = SkillPrm.ownerCard;
        var vfx = ParallelVfxPlayer.Create();
        // The owner is excluded, so it never merges into itself.
        foreach (var target in parameter.targetCards.Where(c => c != owner).ToList())
        {
            // Stats are read before the removal on the next line; with Atk 2 and Life 3 the owner
            // gains +2/+3.
            vfx.Register(owner.SkillApplyInformation.GiveCombatModifier(new CardOffenseAddModifier(target.Atk), new CardLifeAddModifier(target.Life)));
            vfx.Register(target.SelfBattlePlayer.CardManagement(target, parameter.skillProcessor, BattlePlayerBase.CARD_MANAGEMENT.UNITE, UsedRandom, null, null, this));
        }
        return VfxWithLoading.Create(vfx);
    }
}
