/*
 * Marks each target card with remove-by-banish on Start and clears the mark on Stop, returning a
 * null effect both times. Each inherited container entry holds only the card, with no buff info.
 * Stop walks that list once and then clears it.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;


public class Skill_remove_by_banish : SkillBase
{
    public Skill_remove_by_banish(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Start(CallParameter parameter)
    {
        var list = parameter.targetCards.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            var card = list[i];
            // card=card is a self-assignment, so the entry simply holds the card.
            this.buffInfoContainer.Add(new BuffInfoContainer(card=card, null, -1, "", null, 0, null, null, null, null));

            card.SkillApplyInformation.GiveRemoveByBanish();
        }
        return Wizard.Battle.View.Vfx.NullVfxWithLoading.GetInstance();
    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        for(int i=0; i<buffInfoContainer.Count; i++)
        {
            this.buffInfoContainer[i]._targetCard.SkillApplyInformation.DepriveRemoveByBanish();
        }
        this.buffInfoContainer.Clear();

        return Wizard.Battle.View.Vfx.NullVfxWithLoading.GetInstance();
    }
}
