/*
 * Simulates, for the AI, a played card's effect that bounces cards from the field, and predicts
 * which cards that effect will remove. Execute collects targets through GetTargetsFromField and
 * branches on SelectType: all targets are bounced together, random picks go to a utility with a
 * select count, and targeted selections either reuse a target already stored in the situation or
 * predict the best one. The life-prediction overrides mark a card as leaving play by setting its
 * CurrentLife to 0, but only for ALL_SELECT, and for RANDOM_SELECT when every candidate must be
 * picked.
 */
namespace Wizard
{
/// <summary>
/// AI登場時修正（バウンス）ターゲットクラス
/// </summary>
public class AIWhenPlayBounce : AIWhenPlayTagArgument
{
	/// <summary>
	/// Returns true, marking this tag as one that takes a select count; the random and targeted
	/// paths read that count through GetSelectCount.
	/// </summary>
	protected override bool _isSelectCountImplemented
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// 指定テキストで初期化します
	/// </summary>
	/// <param name="text">タグの引数に含まれるスペルスクリプト文字列</param>
	public AIWhenPlayBounce(string text) : base(text) {}

	/// <summary>
	/// 指定できるセレクト種別パターンリストを作成します
	/// </summary>
	protected override void CreateLegalSelectTypes()
	{
		// Exactly these four select types are allowed, and each has its own case in Execute's
		// switch.
		LegalSelectTypes = new[]
		{
			AIScriptTokenArgType.ALL_SELECT,
			AIScriptTokenArgType.RANDOM_SELECT,
			AIScriptTokenArgType.TARGET_SELECT,
			AIScriptTokenArgType.SECOND_TARGET_SELECT,
		};
	}

	/// <summary>
	/// 送還を実行します
	/// </summary>
	/// <param name="tagOwner">当該タグの保持者</param>
	/// <param name="field">ゲーム進行状況</param>
	/// <param name="playPtn">攻撃対象領域</param>
	/// <param name="situation">攻撃情報</param>
	public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation = null)
	{
		System.Collections.Generic.List<AIVirtualCard> targets = this.GetTargetsFromField(tagOwner, field, playPtn, situation, true);
		// A null or empty target list ends the method with the situation left unchanged.
		if (targets == null || targets.Count <= 0)
		{
			return;
		}

		switch (this.SelectType)
		{
			case AIScriptTokenArgType.ALL_SELECT:    // 全対象の場合
				this.UpdateSituationRemovalType(situation);
				AIBounceSimulationUtility.BounceAll(targets, situation);
				break;
			case AIScriptTokenArgType.RANDOM_SELECT:    // ランダム选択の场合
				// The random path is the only Execute branch that reads the count directly; the
				// targeted path reads it inside ExecuteTargetSelectBounce.
				int selectCount = this.GetSelectCount(tagOwner, field, playPtn, situation);
				AIBounceSimulationUtility.BounceRandom(targets, tagOwner, field, playPtn, situation, selectCount);
				break;
			case AIScriptTokenArgType.TARGET_SELECT:    // ターゲット選択の場合
			// Target and second-target selection share one path, and the SelectType passed along
			// keeps their entries apart in the situation.
			case AIScriptTokenArgType.SECOND_TARGET_SELECT:    // セカンドターゲット選択の場合
				this.ExecuteTargetSelectBounce(tagOwner, targets, situation, field, playPtn);
				break;
		}
	}

	private void ExecuteTargetSelectBounce(AIVirtualCard owner, System.Collections.Generic.List<AIVirtualCard> targets, AISituationInfo situation, AIVirtualField field, System.Collections.Generic.List<int> playPtn)
	{
		// The count is read before the null check, so it is computed even when the method then
		// returns without doing anything.
		int selectCount = this.GetSelectCount(owner, field, playPtn, situation);

		// Without a situation there is nowhere to store or look up a chosen target, so a targeted
		// bounce does nothing.
		if (situation == null)
		{
			return;
		}

		// If a target is already stored for this select type, that target is bounced and no
		// prediction is made.
		if (situation.IsTargetExists(this.SelectType))
		{
			AIBounceSimulationUtility.BounceTarget(situation, targets, this.SelectType);
			return;
		}

		// Before predicting, the selection slot is tagged with this tag's removal type, which is
		// Bounce.
		situation.SelectedTargets.UpdateRemovalType(this.SelectType, this.GetRemovalType());
		this.BounceTargetPrediction(situation, targets, owner, field, playPtn, selectCount);
	}

	private void BounceTargetPrediction(AISituationInfo situation, System.Collections.Generic.List<AIVirtualCard> candidates, AIVirtualCard bounceOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, int selectCount)
	{
		// Forced-targeting rules narrow the candidates before the best target is chosen, but the
		// single-target bounce below still receives the unfiltered list.
		System.Collections.Generic.List<AIVirtualCard> filteredCandidates = AITargetSelectFilteringUtility.SelectCandidatesWithForceTargeting(candidates, bounceOwner, playPtn);

		// A count of 0 or 1 takes the single-target path: the best target is stored in the
		// situation and then bounced through it. With a count of 2, two best targets are chosen
		// and bounced together, and none is stored as a single target.
		if (selectCount <= 1)
		{
			AIVirtualCard target = AISimulationRemovalUtility.SelectRemovalTarget(filteredCandidates, bounceOwner, field, playPtn, AISelectTargetPattern.Best, AIRemovalType.Bounce);
			situation.SetSingleTargetInInfo(target, TargetSelectType.Default, this.SelectType);
			AIBounceSimulationUtility.BounceTarget(situation, candidates, this.SelectType);
			return;
		}

		System.Collections.Generic.List<AIVirtualCard> resultTargets = AISimulationRemovalUtility.SelectMultipleRemovalTargets(filteredCandidates, field, playPtn, AISelectTargetPattern.Best, AIRemovalType.Bounce, selectCount);
		AIBounceSimulationUtility.BounceAll(resultTargets, situation);
	}

	/// <summary>
	/// ターゲット死生予測を実行します
	/// </summary>
	/// <param name="target">確認するカード</param>
	/// <param name="owner">当該タグの保持者</param>
	/// <param name="field">ゲーム進行状況</param>
	/// <param name="playPtn">攻撃対象領域</param>
	/// <param name="situation">攻撃情報</param>
	/// <param name="targetLifeRecord">ライフ記録</param>
	public override void TargetLifePrediction(AIVirtualCard target, AIVirtualCard owner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, LifeRecord targetLifeRecord)
	{
		// Only the random and all-target modes are predicted; for targeted selections the life
		// record is left unchanged.
		switch (this.SelectType)
		{
			case AIScriptTokenArgType.RANDOM_SELECT:
				this.TargetLifePredictionForRandomSelect(target, owner, field, playPtn, situation, targetLifeRecord);
				break;
			case AIScriptTokenArgType.ALL_SELECT:
				this.TargetLifePredictionForAllSelect(target, owner, field, playPtn, situation, targetLifeRecord);
				break;
		}
	}

	/// <summary>
	/// ターゲット死生予測を実行します
	/// 全対象全体予測処理
	/// </summary>
	/// <param name="target">確認するカード</param>
	/// <param name="owner">当該タグの保持者</param>
	/// <param name="field">ゲーム進行状況</param>
	/// <param name="playPtn">攻撃対象領域</param>
	/// <param name="situation">攻撃情報</param>
	/// <param name="targetLifeRecord">ライフ記録</param>
	private void TargetLifePredictionForAllSelect(AIVirtualCard target, AIVirtualCard owner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, LifeRecord targetLifeRecord)
	{
		// Leaders are never treated as bounced, and neither is any card that fails this tag's
		// filters.
		if (target.IsLeader || !AIFilteringUtility.CheckMatchTargetFiltering(target, field.CardListSet.BothClassAndInplayCards, this.Filters, playPtn, owner, situation))
		{
			return;
		}

		// Independent cards keep their life; a CurrentLife of 0 marks any other card as gone from
		// the field.
		if (!target.IsIndependent)
		{
			targetLifeRecord.CurrentLife = 0;
		}
	}

	/// <summary>
	/// ターゲット死生予測を実行します
	/// ランダム選択予測処理
	/// </summary>
	/// <param name="target">確認するカード</param>
	/// <param name="owner">当該タグの保持者</param>
	/// <param name="field">ゲーム進行状況</param>
	/// <param name="playPtn">攻撃対象領域</param>
	/// <param name="situation">攻撃情報</param>
	/// <param name="targetLifeRecord">ライフ記録</param>
	private void TargetLifePredictionForRandomSelect(AIVirtualCard target, AIVirtualCard owner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, LifeRecord targetLifeRecord)
	{
		if (target.IsIndependent)
		{
			return;
		}

		System.Collections.Generic.List<AIVirtualCard> candidates = this.GetTargetsFromField(owner, field, playPtn, situation, true);
		int selectCount = this.GetSelectCount(owner, field, playPtn, situation);
		// Example: with two candidates and a count of 2, both must be bounced, so a listed target
		// gets 0. With three candidates and the same count the outcome is random, so the record
		// stays unchanged.
		if (candidates.Count <= selectCount && candidates.Contains(target))
		{
			targetLifeRecord.CurrentLife = 0;
		}
	}

	/// <summary>
	/// ターゲット死生予測を実行します
	/// 複数候補
	/// </summary>
	/// <param name="targetList">確認するカード</param>
	/// <param name="owner">当該タグの保持者</param>
	/// <param name="field">ゲーム進行状況</param>
	/// <param name="playPtn">攻撃対象領域</param>
	/// <param name="situation">攻撃情報</param>
	/// <param name="lifeList">ライフ記録</param>
	public override void MultipleTargetLifePrediction(System.Collections.Generic.List<AIVirtualCard> targetList, AIVirtualCard owner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, System.Collections.Generic.List<LifeRecord> lifeList)
	{
		// Repeats the all-target check over lists, with lifeList read in parallel by index, so it
		// must be at least as long as targetList.
		if (this.SelectType != AIScriptTokenArgType.ALL_SELECT)
		{
			return;
		}

		for (int index = 0; index < targetList.Count; index++)
		{
			var target = targetList[index];
			var targetLifeRecord = lifeList[index];

			if (target.IsLeader || !AIFilteringUtility.CheckMatchTargetFiltering(target, field.CardListSet.BothClassAndInplayCards, this.Filters, playPtn, owner, situation))
			{
				continue;
			}

			if (!target.IsIndependent)
			{
				targetLifeRecord.CurrentLife = 0;
			}
		}
	}

	/// <summary>
	/// The pool of candidates is the in-play cards of both sides.
	/// </summary>
	protected override System.Collections.Generic.List<AIVirtualCard> GetCandidateRange(AIVirtualField field)
	{
		return field.CardListSet.BothInplayCards;
	}

	/// <summary>
	/// 処理を行ったときの除去種別を返す
	/// </summary>
	public override AIRemovalType GetRemovalType()
	{
		return AIRemovalType.Bounce;
	}
}
}
