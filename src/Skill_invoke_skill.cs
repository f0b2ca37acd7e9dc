/*
 * Reads the invoke_type timing once and, for each target card, marks each matching skill that is
 * not yet invoked as invoked and queues it on the skill processor as its own activation.
 */
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のカードが持つ、invoke_typeオプションのタイミングのスキルのうち、まだ発動していないものを発動させる
/// (スキルプロセッサーに登録し、発動済みにする)
/// </summary>
public class Skill_invoke_skill : SkillBase
{
    public Skill_invoke_skill(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // The default is an empty string, so without the option only skills whose timing is itself
        // an empty string match.
        string invokeType = OptionValue.GetString(SkillFilterCreator.ContentKeyword.invoke_type, "");
        foreach (var card in parameter.targetCards.ToList())
        {
            foreach (var skill in card.Skills.Where(s => IsInvokableSkill(s, invokeType) && !s.IsInvoked).ToList())
            {
                // Marking before registering means a later run of this skill on the same card
                // skips skills already queued here.
                skill.SetInvoked(true);
                // Each skill gets a separate activation with a null target list.
                parameter.skillProcessor.Register(new SkillActivation(new List<SkillBase> { skill }, null));
            }
        }
        return NullVfxWithLoading.GetInstance();
    }

    /// <summary>
    /// このスキル以外の、指定タイミングのスキルか
    /// </summary>
    protected bool IsInvokableSkill(SkillBase skill, string invokeType)
    {
        // Excluding this skill keeps it from queuing itself when it shares the requested timing.
        return skill != this && skill.SkillPrm.buildInfo._timing == invokeType;
    }
}
