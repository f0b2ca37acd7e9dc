/*
 * Fusion removes the chosen cards from their owner's hand and adds each one to the owning card's
 * FusedCards list, with no visual effect of its own.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 融合: 対象のうち、このカードと同じ手札にある他のカードを手札から除き、このカードの融合したカードにする
/// </summary>
public class Skill_fusion : SkillBase
{
    public Skill_fusion(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var owner = SkillPrm.ownerCard;
        // Only other cards in the owner's own hand qualify, and the filtered set is copied into a
        // list before any card is removed from a hand.
        foreach (var target in parameter.targetCards.Where(c => c != owner && c.IsInHand && c.SelfBattlePlayer == owner.SelfBattlePlayer).ToList())
        {
            target.SelfBattlePlayer.HandCardList.Remove(target);
            owner.SkillApplyInformation.FusedCards.Add(target);
            // IsActivity is set only when at least one card was fused; with no qualifying target
            // it keeps its earlier value.
            IsActivity = true;
        }
        return NullVfxWithLoading.GetInstance();
    }
}
