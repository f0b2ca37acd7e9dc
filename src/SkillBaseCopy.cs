/*
 * Lets a card use another skill kind under the name copy. The constructor reads the skill option
 * into SkillType. The first Start builds that inner skill once, using this skill's owner, players,
 * timing, target and option, and later calls reuse it. Each Start runs the inner skill on the
 * targets, then swaps the buff the inner skill left on each target for this skill's recorded buff,
 * marked IsCopied.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 他のカードから写したスキル。skillオプションの種類のスキルを同じ対象・オプションで作って発動し、
/// 対象には写したスキルとしてのバフ(IsCopied)を付ける。Stopか、対象がスキルを失った時に戻す
/// </summary>
public class SkillBaseCopy : RestoringSkillBase
{
    /// <summary>
    /// Null until the first Start, so Stop returns the null vfx if Start never ran.
    /// </summary>
    SkillBase _copiedSkill;

    public SkillBaseCopy(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
        SkillType = OptionValue.GetString(SkillFilterCreator.ContentKeyword.skill, "");
        // Only these three kinds set IsNeedDetail; any other value, or a missing skill option,
        // leaves it false.
        IsNeedDetail = SkillType == "rush" || SkillType == "quick" || SkillType == "killer";
    }

    /// <summary>The copied skill's kind, as "rush", "quick" or "killer".</summary>
    public string SkillType { get; set; }

    /// <summary>True when the copy adds a line to the card's buff details.</summary>
    public bool IsNeedDetail { get; set; }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        if (_copiedSkill == null)
        {
            var buildInfo = SkillPrm.buildInfo;
            // The inner skill reads its keys from the same option string as the copy. An unknown
            // SkillType makes SkillCreator throw.
            _copiedSkill = SkillCreator.Create(new SkillParameter(SkillPrm.ownerCard, SkillPrm.selfBattlePlayer, SkillPrm.opponentBattlePlayer, SkillPrm.resourceMgr,
                new SkillBuildInfo(SkillType, buildInfo._timing, buildInfo._target, buildInfo._option)));
            // SkillCreateEnd runs once, right after creation, as Skill_attach_skill also does for
            // its child skills.
            _copiedSkill.SkillCreateEnd();
        }
        var vfx = _copiedSkill.Start(parameter);
        foreach (var target in parameter.targetCards.ToList())
        {
            // 写したスキルのバフを、写したことが分かるこのスキルのバフに置き換える
            var copiedBuff = target.BuffInfoList.FirstOrDefault(b => b.Skill == _copiedSkill);
            if (copiedBuff != null)
            {
                target.RemoveBuffInfo(copiedBuff);
            }
            Record(target)._buffInfo.IsCopied = true;
        }
        return vfx;
    }

    public override VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        base.Stop(skillProcessor);
        return _copiedSkill != null ? _copiedSkill.Stop(skillProcessor) : NullVfxWithLoading.GetInstance();
    }

    protected override VfxBase Restore(BuffInfoContainer container, SkillProcessor skillProcessor, bool isLose)
    {
        return NullVfx.GetInstance();
    }
}
