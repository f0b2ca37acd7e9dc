/*
 * For each target, builds a new child skill from this skill's skill, skill_timing, skill_target
 * and skill_option options, owned by the target and its players, and appends it to the target's
 * Skills. Each child points back here through GetAttachSkill, and this card's id is added to the
 * target's attached-owner list. Restore removes that id. When the skill is not being lost, Restore
 * also removes the child and returns the child's Stop vfx.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象にスキルを付与する。skillオプションのスキルを、skill_timing・skill_targetで、skill_option("/"を"&amp;"、":"を"="として)をオプションにして
/// 対象のスキルに加える。Stopで取り除き、対象がスキルを失えば付与も消える
/// </summary>
public class Skill_attach_skill : RestoringSkillBase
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
            // One child per target, so each one can be removed and stopped on its own; the
            // buildInfo is shared.
            var attachSkill = SkillCreator.Create(new SkillParameter(target, target.SelfBattlePlayer, target.OpponentBattlePlayer, SkillPrm.resourceMgr, buildInfo));
            attachSkill.GetAttachSkill = this;
            attachSkill.HasIndividualId = true;
            attachSkill.SkillCreateEnd();
            target.Skills.Add(attachSkill);
            target.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList.Add(SkillPrm.ownerCard.CardId);
            // The child goes in as the third argument, matching Restore's use of
            // container._attachSkill.
            Record(target, -1, attachSkill);
        }
        return NullVfxWithLoading.GetInstance();
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        container._targetCard.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList.Remove(SkillPrm.ownerCard.CardId);
        // When lost, the child stays in Skills and is not stopped; only the owner id has been
        // removed.
        if (isLose)
        {
            return NullVfx.GetInstance();
        }
        // 付与したスキルが与えたものも戻す
        container._targetCard.Skills.Remove(container._attachSkill);
        return container._attachSkill.Stop(skillProcessor);
    }
}
