/*
 * Reads a skybound art count from the skill option. Outside virtual battles, it gives each target
 * card a modifier carrying that count with its sign flipped. The returned sequence has no effects
 * registered.
 */
using Wizard.Battle.View.Vfx;
using UnityEngine;
using Ram2;
using Wizard;

public class Skill_change_skybound_art_count : SkillBase
{
    //消費行動回数減少時
    private const string EFFECT_FILE_NAME = "stt_act_costdown_1";
    private const string SE_FILE_NAME = "se_stt_act_costdown_1";
    public const int DEFAULT_SKYBOUND_ART_COUNT = 10;

    //カードベースから渡ってきたパラメーター取得
    public Skill_change_skybound_art_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    //開始処理
    public override VfxWithLoading Start(SkillBase.CallParameter parameter)
    {
        //渡ってきたパラメータ取得、回数取得
        int addValue = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_skybound_art_count, -1, true);

        VfxWithLoadingSequential effect = VfxWithLoadingSequential.Create();

        foreach (BattleCardBase targetCard in parameter.targetCards)
        {
            if (!BattleManagerBase.GetIns().IsVirtualBattle)
            {
                // The modifier takes the negated option value, so option 2 becomes -2.
                targetCard.SkillApplyInformation.GiveSkyboundArtCount(new SkyboundArtCountAddModifier(-addValue));
            }
        }
        return effect;
    }

    /// <summary>
    /// Reads the same option key with default 0, unlike Start, which passes -1 and a third
    /// argument.
    /// </summary>
    public int GetGainSkyboundArtCount() {
		return OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_skybound_art_count, 0);
	}
}
