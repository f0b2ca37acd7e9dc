/*
 * Marks each target card with random attack on Start and clears the mark on Stop, with no effect
 * shown either time. Each inherited container entry stores only the card, with no buff info, and
 * Stop walks that list to undo each grant.
 */
using System.Linq;

public class Skill_random_attack : SkillBase
{
    public Skill_random_attack(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Start(CallParameter parameter)
    {
        var list = parameter.targetCards.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            var card = list[i];
            // card=card assigns the variable to itself, so the first argument is just the card.
            this.buffInfoContainer.Add(new BuffInfoContainer(card=card, null, -1, "", null, 0, null, null, null, null));

            card.SkillApplyInformation.GiveRandomAttack();
        }
        return Wizard.Battle.View.Vfx.NullVfxWithLoading.GetInstance();
    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        for(int i=0; i<buffInfoContainer.Count; i++)
        {
            this.buffInfoContainer[i]._targetCard.SkillApplyInformation.DepriveRandomAttack();
        }
        this.buffInfoContainer.Clear();

        return Wizard.Battle.View.Vfx.NullVfxWithLoading.GetInstance();
    }
}
