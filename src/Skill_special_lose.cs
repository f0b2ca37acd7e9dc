/*
 * Ends the battle as a special win for the side opposite to the skill owner's player.
 */
using Wizard.Battle.View.Vfx;

/// <summary>
/// 特殊敗北: スキルを持つカードのプレイヤーがバトルに負ける
/// </summary>
public class Skill_special_lose : SkillBase
{
    public Skill_special_lose(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return SkillPrm.selfBattlePlayer.BattleMgr.SpecialWin(!SkillPrm.selfBattlePlayer.IsPlayer);
    }
}
