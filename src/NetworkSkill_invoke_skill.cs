/*
 * Before the base invoke_skill logic runs, this marks skills on each target card as already
 * invoked. A skill is marked when received network data has an entry with the same published skill
 * count that is flagged as invoked, found in either the condition-check list or the unapproved
 * list. The check runs only when the game reports that the owner's side uses the unapproved list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Wizard.Battle.View.Vfx;

class NetworkSkill_invoke_skill : Skill_invoke_skill
{
    public NetworkSkill_invoke_skill(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
    public override VfxWithLoading Start(CallParameter parameter)
    {
        // When this is false, nothing is marked and the base Start runs unchanged.
        if (GameMgr.GetIns().IsUseUnapprovedList(SkillPrm.ownerCard.IsPlayer))
        {
            // A missing invoke_type option falls back to an empty string, which is passed as is to
            // IsInvokableSkill.
            string invokeType = OptionValue.GetString(SkillFilterCreator.ContentKeyword.invoke_type, "");
            NetworkBattleManagerBase mgr = (NetworkBattleManagerBase)SkillPrm.ownerCard.SelfBattlePlayer.BattleMgr;
            List<CardDataModel> skillConditionCheckList = mgr.networkBattleData.GetReceiveData().SkillConditionCheckList;
            List<CardDataModel> unapprovedList = mgr.networkBattleData.GetReceiveData().unapprovedList;

            foreach (BattleCardBase card in parameter.targetCards)
            {
                IEnumerable<SkillBase> invokableSkillList = card.Skills.Where(s => IsInvokableSkill(s, invokeType));
                foreach (var skill in invokableSkillList)
                {
                    // SkillConditionCheckListまたはunapprovedListに含まれる場合、invoke_skillは発動しているのでSkillを発動済みにする
                    if (skillConditionCheckList.Any(c => (skill.PublishedActiveSkillCount == c.publishedActiveSkillCount) && c.IsInvoked))
                    {
                        skill.SetInvoked(true);
                    }
                    else if (unapprovedList.Any(c => (skill.PublishedActiveSkillCount == c.publishedActiveSkillCount) && c.IsInvoked))
                    {
                        skill.SetInvoked(true);
                    }
                }
            }
        }
        // Marking happens first, so the base Start sees the skills flagged above with their
        // invoked state already set.
        return base.Start(parameter);
    }
}
