/*
 * Gives each target a super skybound art count modifier built from the negated skill option,
 * except in virtual battles. For targets that have a super skybound art and that the viewer owns
 * or watches as admin, it also queues a cost-down effect and sound. Loading goes into the loading
 * phase and playback into the main phase of the one sequence that is returned.
 */
using Wizard.Battle.View.Vfx;
using UnityEngine;
using Ram2;
using Wizard;

public class Skill_change_super_skybound_art_count : SkillBase
{
    //消費行動回数減少時
    private const string EFFECT_FILE_NAME = "stt_act_costdown_1";
    private const string SE_FILE_NAME = "se_stt_act_costdown_1";
    public const int DEFAULT_SUPER_SKYBOUND_ART_COUNT = 15;

    //カードベースから渡ってきたパラメーター取得
    public Skill_change_super_skybound_art_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    //開始処理
    public override VfxWithLoading Start(SkillBase.CallParameter parameter)
    {
        //渡ってきたパラメータ取得、回数取得
        int addValue = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_super_skybound_art_count, -1, true);

        //エフェクト用のエフェクト生成と、カードエフェクトの生成を行う
        VfxWithLoadingSequential effect = VfxWithLoadingSequential.Create();

        foreach (BattleCardBase targetCard in parameter.targetCards)
        {
            if (!BattleManagerBase.GetIns().IsVirtualBattle)
            {
                targetCard.SkillApplyInformation.GiveSuperSkyboundArtCount(new SuperSkyboundArtCountAddModifier(-addValue));
            }

            // Unlike the modifier, the effect is queued in virtual battles too.
            if (targetCard.HasSuperSkyboundArt && (targetCard.IsPlayer || GameMgr.GetIns().IsAdminWatch))
            {
                GameObject effectGameObject = null;
                // Each target gets its own variable. The loader's callback fills it, and the play
                // step reads it later through the lambda because it is still null at this point.
                effect.RegisterToLoadingVfx(new WaitLoadEffectAndSetSeVfx(EFFECT_FILE_NAME, SE_FILE_NAME, loaded => effectGameObject = loaded));
                effect.RegisterToMainVfx(new PlayEffectAndSeVfx(() => effectGameObject, targetCard.BattleCardView.Transform, false, false, true));
            }
        }
        return effect;
    }

    public int GetGainSkyboundArtCount() {
		return OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_super_skybound_art_count, 0);
	}
}
