/*
 * Gives each target card remove-by-destroy plus a buff entry, logs the gain and plays the skill
 * effect. Stop removes the flag and the buff for every entry still recorded. A lose handler per
 * card does the same through the forced deprive and drops that card's entry, so Stop won't repeat
 * the work.
 */
using Wizard.Battle.View.Vfx;
using Wizard.Battle.UI;
using System.Linq;


public class Skill_remove_by_destroy : SkillBase
{
    public Skill_remove_by_destroy(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var list = parameter.targetCards.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            var card = list[i];
            // The flag is set before the buff exists; Stop and the handler each remove both.
            card.SkillApplyInformation.GiveRemoveByDestroy();

            //SetOnLostCard付与
            var buffInfo = AddBuffInfoIfNeeded(card);
            var buffInfoContainer = new BuffInfoContainer(
                card,
                buffInfo,
                -1,
                "",
                null,
                0,
                null,
                null,
                null,
                null);
            this.buffInfoContainer.Add(buffInfoContainer);
            SetOnLoseEvent(card, buffInfo, buffInfoContainer);
        }

        // バトルログを表示
        if (IsBattleLog)
        {
            // Written once for the whole target list, after every card is processed.
            BattleLogManager.GetInstance().AddLogSkillGain(parameter.targetCards.ToList(), this, SkillGainType.RemoveByDestroy);
        }

        // The skill effect is the whole return value of Start, while Stop returns a null effect.
        return CreateSkillEffect(this.SkillPrm.resourceMgr, parameter.targetCards);
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        // Each entry's buff is removed after the flag. Clearing the list afterwards makes a
        // repeated Stop do nothing.
        for(int i=0; i<buffInfoContainer.Count; i++)
        {
            var buffInfo = buffInfoContainer[i]._buffInfo;
            var targetCard = buffInfoContainer[i]._targetCard;
            targetCard.SkillApplyInformation.DepriveRemoveByDestroy();
            targetCard.RemoveBuffInfo(buffInfo);
        }
        this.buffInfoContainer.Clear();

        return NullVfxWithLoading.GetInstance();
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            card.SkillApplyInformation.ForceDepriveRemoveByDestroy();
            buffInfoContainer.Remove(container);
            card.RemoveBuffInfo(buff);
            return NullVfx.GetInstance();
        };
    }
}
