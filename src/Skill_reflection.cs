/*
 * Gives each target card a reflection setting built from the target and type options, and removes
 * it on Stop or when the card loses the skill. A nested container subclass keeps the
 * ReflectionInfo next to the card and buff, so Stop deprives exactly the setting it gave. Class
 * cards go through UpdateClassBuffIfActive after each buff change, both in Start and in Stop.
 * Start plays the skill effect as the loading part and the per-card give effects in parallel as
 * the main part.
 */
using System.Linq;
using System.Collections.Generic;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.UI;

public class Skill_reflection : SkillBase
{
    /// <summary>
    /// Adds the shared ReflectionInfo to the usual card and buff pair; Stop casts each entry back
    /// to this type to read it.
    /// </summary>
    private class ReflectionBuffContainer : BuffInfoContainer
    {
        public ReflectionInfo ReflectionInfo{ get; private set; }

        public ReflectionBuffContainer(BattleCardBase card, BuffInfo info, ReflectionInfo reflectionInfo)
            : base(card, info, -1, "", null, 0, null, null, null, null)
        {
            this.ReflectionInfo = reflectionInfo;
        }
    }

    public Skill_reflection(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    public override Wizard.Battle.View.Vfx.VfxWithLoading Start(CallParameter callParameter)
    {
        var target = OptionValue.GetString(SkillFilterCreator.ContentKeyword.target, string.Empty);
        var type = OptionValue.GetString(SkillFilterCreator.ContentKeyword.type, string.Empty);

        var vfx = ParallelVfxPlayer.Create(new VfxBase[]{});
        // An empty target option gives no reflection at all. It returns a null effect before any
        // card is touched, while type may still be empty.
        if(target==""){
            return NullVfxWithLoading.GetInstance();
        }

        // One ReflectionInfo instance is shared by every target in this Start call.
        var reflectionInfo = new ReflectionInfo(target, type);
        for (int i = 0; i < callParameter.targetCards.Count(); i++)
        {
            var targetCard = callParameter.targetCards.ElementAt(i);
            var vfxGiveReflection = targetCard.SkillApplyInformation.GiveReflection(reflectionInfo);
            vfx.Register(vfxGiveReflection);

            var buffInfo = AddBuffInfoIfNeeded(targetCard);
            // Class cards are refreshed after their buff list changes. Stop repeats this after the
            // buff is removed.
            if (targetCard.IsClass)
            {
                UpdateClassBuffIfActive(targetCard);
            }

            var buffInfoContainer = new ReflectionBuffContainer(targetCard, buffInfo, reflectionInfo);
            this.buffInfoContainer.Add(buffInfoContainer);
            SetOnLoseEvent(targetCard, buffInfo, buffInfoContainer);
        }

        var vfx2 = VfxWithLoadingSequential.Create(new VfxBase[]{});
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(this.SkillPrm.resourceMgr, callParameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);

        return vfx2;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        for (int i = 0; i < buffInfoContainer.Count; i++)
        {
            // Start adds only ReflectionBuffContainer entries, so the cast yields the info needed
            // for DepriveReflection.
            var container = (buffInfoContainer[i] as ReflectionBuffContainer);
            var vfxDepriveReflection = container._targetCard.SkillApplyInformation.DepriveReflection(container.ReflectionInfo);
            container._targetCard.RemoveBuffInfo(container._buffInfo);
            if (container._targetCard.IsClass)
            {
                UpdateClassBuffIfActive(container._targetCard);
            }
            vfx.Register(vfxDepriveReflection);
        }

        buffInfoContainer.Clear();

        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        // The handler uses ForceDepriveReflection with no info argument. It drops the container so
        // that Stop skips this card.
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            card.RemoveBuffInfo(buff);
            buffInfoContainer.Remove(container);
            return card.SkillApplyInformation.ForceDepriveReflection();
        };
    }
}
