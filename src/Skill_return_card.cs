/*
 * Sends each target back to its owner's hand through that player's card management, playing all
 * returns in parallel.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のカードを持ち主の手札に戻す
/// </summary>
public class Skill_return_card : SkillBase
{
    public Skill_return_card(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards.ToList())
        {
            // The player that owns the target runs the return, whichever side owns this skill.
            vfx.Register(target.SelfBattlePlayer.CardManagement(target, parameter.skillProcessor, BattlePlayerBase.CARD_MANAGEMENT.RETURN, UsedRandom));
        }
        return VfxWithLoading.Create(vfx);
    }
}
