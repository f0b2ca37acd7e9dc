/*
 * Gives each target card a union burst count modifier holding the negated skill option value. For
 * targets with a union burst that the viewer owns or watches as admin, it also queues a cost-down
 * effect and sound. The sequence holding both is returned.
 */
using Ram2;
using UnityEngine;
using Wizard;
using Wizard.Battle.View.Vfx;

public class Skill_change_union_burst_count : SkillBase
{


    // 消費行動回数減少時
    // ユナイトバーストの消費行動が変化した時
    private const string EFFECT_FILE_NAME = "stt_act_costdown_1";
    private const string SE_FILE_NAME = "se_stt_act_costdown_1";
    public const int DEFAULT_UNION_BURST_COUNT = 10;

    //カードベースから渡ってきたパラメーター取得
    public Skill_change_union_burst_count(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    //開始処理
    public override VfxWithLoading Start(SkillBase.CallParameter parameter)
    {
        //渡ってきたパラメータ取得、回数取得
        int addValue = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_union_burst_count, -1, true);

        //エフェクト用のエフェクト生成と、カードエフェクトの生成を行う
        VfxWithLoadingSequential effect = VfxWithLoadingSequential.Create();

        foreach (BattleCardBase targetCard in parameter.targetCards)
        {
            // There is no virtual-battle check here, so the modifier is given in every battle;
            // option 3 becomes a modifier of -3.
            targetCard.SkillApplyInformation.GiveUnionBurstCount(new UnionBurstCountAddModifier(-addValue));

            if (targetCard.HasUnionBurst && (targetCard.IsPlayer || GameMgr.GetIns().IsAdminWatch))
            {
                GameObject effectGameObject = null;
                // The callback stores the loaded object, and the play step reads it through the
                // lambda, since it is still null at registration.
                effect.RegisterToLoadingVfx(new WaitLoadEffectAndSetSeVfx(EFFECT_FILE_NAME, SE_FILE_NAME, loaded => effectGameObject = loaded));
                effect.RegisterToMainVfx(new PlayEffectAndSeVfx(() => effectGameObject, targetCard.BattleCardView.Transform, false, false, true));
            }
        }
        return effect;
    }

    public int GetGainUnionBurstCount() {
		return OptionValue.GetInt(SkillFilterCreator.ContentKeyword.gain_union_burst_count, 0);
	}
}
