using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にスキルを付与する。skillオプションのスキルを、skill_timing・skill_targetで、skill_option("/"を"&amp;"、":"を"="として)をオプションにして
/// 対象のスキルに加える。Stopで取り除き、対象がスキルを失えば付与も消える
/// </summary>
public class Skill_attach_skill : SkillBase
{
    public Skill_attach_skill(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var buildInfo = new SkillBuildInfo(
            OptionValue.GetString(SkillFilterCreator.ContentKeyword.skill, ""),
            OptionValue.GetString(SkillFilterCreator.ContentKeyword.skill_timing, ""),
            OptionValue.GetString(SkillFilterCreator.ContentKeyword.skill_target, ""),
            OptionValue.GetString(SkillFilterCreator.ContentKeyword.skill_option, "").Replace('/', '&').Replace(':', '='));
        foreach (var target in parameter.targetCards.ToList())
        {
            var attachSkill = SkillCreator.Create(new SkillParameter(target, target.SelfBattlePlayer, target.OpponentBattlePlayer, SkillPrm.resourceMgr, buildInfo));
            attachSkill.GetAttachSkill = this;
            attachSkill.HasIndividualId = true;
            attachSkill.SkillCreateEnd();
            target.Skills.Add(attachSkill);
            target.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList.Add(SkillPrm.ownerCard.CardId);

            var buffInfo = AddBuffInfoIfNeeded(target);
            var container = new BuffInfoContainer(target, buffInfo, -1, "", attachSkill);
            buffInfoContainer.Add(container);
            SetOnLoseEvent(target, buffInfo, container);
        }
        return NullVfxWithLoading.GetInstance();
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);

        var vfx = ParallelVfxPlayer.Create();
        foreach (var each in buffInfoContainer)
        {
            // 付与したスキルが与えたものも戻す
            vfx.Register(each._attachSkill.Stop(skillProcessor));
            each._targetCard.Skills.Remove(each._attachSkill);
            Detach(each);
        }
        buffInfoContainer.Clear();
        return VfxWithLoading.Create(vfx);
    }

    public override void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
        targetCard.OnLoseSkillOneTime += (SkillBase loseSkill, SkillProcessor skillProcessor, BattleCardBase card) => {
            // Stopで戻し済みなら何もしない
            if (buffInfoContainer.Remove(container))
            {
                Detach(container);
            }
            return NullVfx.GetInstance();
        };
    }

    void Detach(BuffInfoContainer container)
    {
        container._targetCard.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList.Remove(SkillPrm.ownerCard.CardId);
        container._targetCard.RemoveBuffInfo(container._buffInfo);
    }
}
