using Wizard.Battle.View.Vfx;

/// <summary>
/// 特殊勝利: スキルを持つカードのプレイヤーがバトルに勝つ
/// </summary>
public class Skill_special_win : SkillBase
{
    public Skill_special_win(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return SkillPrm.selfBattlePlayer.BattleMgr.SpecialWin(SkillPrm.selfBattlePlayer.IsPlayer);
    }
}
