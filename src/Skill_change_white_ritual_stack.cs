/*
 * Changes the white ritual stack of one card: the last in-play card of the skill owner that has
 * the white ritual tribe and a white ritual skill stack. Its count changes by the option value and
 * a change vfx is queued. If the count falls to zero or below, the card is flagged and a destroy
 * is queued after that vfx. Battle logging then picks a death, gain or loss entry.
 */
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;
using System;
using System.Linq;
using Wizard.Battle;

public class Skill_change_white_ritual_stack : SkillBase
{
	//カードベースから渡ってきたパラメーター取得
	public Skill_change_white_ritual_stack(SkillParameter skillPrm, string option) : base(skillPrm, option)
	{

	}

	//開始処理
	public override VfxWithLoading Start(SkillBase.CallParameter parameter)
    {
		VfxWithLoadingSequential vfx = VfxWithLoadingSequential.Create();
        SequentialVfxPlayer vfxQueue = SequentialVfxPlayer.Create();
		//スキルフィルターから個数取得(加算したい場合は2のように正の値、減らしたい場合は-1の用に負の値を入れる)
		Int32 addWhiteRitualStack = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.add);

		//①自分の場にいる白儀カードを取得する
		BattleCardBase newestInplayStack =
			SkillPrm.selfBattlePlayer.InPlayCards
			//1-1 白儀タイプのカードのみ絞る
			.Where(c => c.IsTribe(CardBasePrm.TribeType.WHITE_RITUAL))
			//1-2 スキルスタックを持っているカードのみ絞る
			.Where(c => c.HasSkillStackWhiteRitual)
			//1-3 最後に追加されたカードを取得する
			.LastOrDefault();

		// With no matching card nothing changes, and a sequence with an empty queue is still
		// returned.
		if (newestInplayStack != null)
		{
			//②白儀スキルスタックを1つ増やす / 減らす
			newestInplayStack.SkillApplyInformation.GiveWhiteRitualCount(addWhiteRitualStack);
			//③最後に追加されたカードを変化させる
			vfxQueue.Register(new ChangeWhiteRitualCountVfx(
				newestInplayStack,
				addWhiteRitualStack));

			// Count 1 with option -1 gives 0, so the card is destroyed; count 3 with -1 gives 2,
			// and the card stays.
			if (newestInplayStack.SkillApplyInformation.WhiteRitualCount <= 0) {
				newestInplayStack.FlagCardAsDestroyedBySkill();
				vfxQueue.Register(newestInplayStack.SelfBattlePlayer.CardManagement(
					newestInplayStack,
					parameter.skillProcessor,
					BattlePlayerBase.CARD_MANAGEMENT.DESTROY,
					false,
					null,
					null,
					this));
			}

			// ログ出力 ------------------------------------------------
			if (IsBattleLog)
			{
				// If the card is in the owner's skill cemetery list, a death log is written
				// instead of either stack log.
				bool isLogSkillDeath = SkillPrm.selfBattlePlayer.SkillInfoCemeterys.Any(c => c == newestInplayStack);
				if (isLogSkillDeath)
				{
					//墓地にいる場合はスキルデスログを出す
					BattleLogManager.GetInstance().AddLogSkillDeath(
						new System.Collections.Generic.List<BattleCardBase>() { newestInplayStack },
						this);
				}
				else if (addWhiteRitualStack >= 0)
				{
					//白儀スタック付与ログを出す
					BattleLogManager.GetInstance().AddLogGiveWhiteRitualStack(
						addWhiteRitualStack,
						newestInplayStack,
						this);
				}
				else
				{
					//白儀スタック減少ログを出す
					BattleLogManager.GetInstance().AddLogDepriveWhiteRitualStack(
						addWhiteRitualStack,
						newestInplayStack,
						this);
				}
			}
        }
        vfx.RegisterToMainVfx(vfxQueue);
        return vfx;
    }
}
