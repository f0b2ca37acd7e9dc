/*
 * Estimates which token cards appear on the ally side when a hand card is played and stores them
 * as virtual cards in InplayEstimations. It finds the real acting card through the play-pattern
 * recorder, gets token ids from AIPlayTokenSimulationUtility, and turns each id into a virtual
 * card.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIHandPlayEstimator
	{
		/// <summary>
		/// 手札からプレイした後に場に出たカード
		/// </summary>
		public List<AIVirtualCard> InplayEstimations { get; private set; }

		/// <summary>
		/// プレイ後、場にチップ等のプレイヤー管理外のカードが出るかの推定
		/// </summary>
		/// <param name="paramQuery"></param>
		/// <param name="handIndex"></param>
		/// <param name="handOriginal"></param>
		/// <param name="sourcePair"></param>
		public AIHandPlayEstimator(AIParamQuery paramQuery, int handIndex, AIVirtualCard handOriginal, BattlePlayerPair sourcePair, EnemyAI ai)
		{
			var card = handOriginal.BaseCard;

			// シミュレーション用に、仮想的に召喚系(inplay)カードのリストに今回使用するカードを具現化する
			var inplayOffset = ai.CurrentVirtualField.AllyInplayCards.Count;
			// The played card itself takes a slot when it is a unit or field; for example, 3 in
			// play plus a unit gives 4, so the loop records two tokens and stops at 6.
			if (card.IsUnit || card.IsField)
				inplayOffset += 1;

			// The card is located by CardIndex in the ally hand; FindMatchedPlayPtnRecord takes a
			// list holding that single position.
			var targetIndexList = new List<int>() { handOriginal.SelfField.AllyHandCards.FindIndex(c => (c.CardIndex == handOriginal.CardIndex)) };
			var matchedRecord = ai.PlayPtnRecorder.FindMatchedPlayPtnRecord(targetIndexList, ai.CurrentVirtualField);

			var realActor = handOriginal.FindRealActor(matchedRecord);
			if (!realActor.IsSameCard(handOriginal))
			{
				ai.tokenManager.AddTokenFromCard(realActor, true);
			}

			var virtualCardSkillAction = new AIVirtualTargetSelectAction(realActor, handOriginal, AIOperationType.PLAY, null, null);
			if (realActor.BaseCard.Movable(true, false)) // トークンが出現するかの推定チェック
			{
				// 場に出るトークンのIDリストを取得
				var searchResultAllyIds = AIPlayTokenSimulationUtility.GetAllySideTokenIdsOfPlaySituation(
											 ai.CurrentVirtualField
											, realActor
											, new List<int>() { handOriginal.SelfField.AllyHandCards.FindIndex(c => (c.CardIndex == handOriginal.CardIndex)) }
											, virtualCardSkillAction);

				// 場に出るトークンのカード情報取得
				if (searchResultAllyIds != null && searchResultAllyIds.Count > 0)
				{
					for (var i = 0; i < searchResultAllyIds.Count; ++i)
					{
						var token = ai.tokenManager.GetTokenFromId(searchResultAllyIds[i], true);
						var virtualCard = ai.ParamQuery.processToken(token, ai.CurrentVirtualField, null);

						if(this.InplayEstimations == null)
						{
							this.InplayEstimations = new List<AIVirtualCard>();
						}
						InplayEstimations.Add(virtualCard);

						++inplayOffset;
						if (inplayOffset >= 6) // 場に出るカードの数が上限以上になる場合はインプレイが出来ない(計算量削減)
						{
							break;
						}
					}
				}
			}
			else
			{
				// InplayEstimations is null when the actor cannot move or no ids come back, so
				// readers must handle null.
				this.InplayEstimations = null;
			}
		}
	}
}
