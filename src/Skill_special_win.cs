/*
 * Ends the battle as a special win for the skill owner's player, and offers a static helper that
 * moves the main camera.
 */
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
        // IsPlayer is passed as it stands, whereas Skill_special_lose passes its negation.
        return SkillPrm.selfBattlePlayer.BattleMgr.SpecialWin(SkillPrm.selfBattlePlayer.IsPlayer);
    }

    /// <summary>Shakes the battle camera, harder for a bigger number.</summary>
    public static void ShakeScreen(int value)
    {
        // Nothing happens when there is no main camera.
        if (UnityEngine.Camera.main != null)
        {
            // The move takes 0.05 s per unit of value, so 4 gives 0.2 s.
            iTween.MoveTo(UnityEngine.Camera.main.gameObject, iTween.Hash("position", UnityEngine.Camera.main.transform.position, "time", 0.05f * value));
        }
    }
}
