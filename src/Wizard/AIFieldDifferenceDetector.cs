/*
 * Compares two snapshots of a virtual field and records what changed between them into an
 * AIFieldDiffSituationInfo. DetectVirtualFieldDifference first walks the current in-play and class
 * cards of both sides and matches each one against the previous snapshot with
 * FindSameCardFromList, which uses IsSameCard. Unmatched cards are recorded as new, and matched
 * ones go through CheckExistedInplayCardDiff. It then records previous cards that have no current
 * match as left. Finally, ally and enemy hand cards present in both snapshots go through
 * CheckExistedHandCardDiff, which the in-play check also reuses, so both paths share the fusion
 * and skill-hash comparison.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	public static class AIFieldDifferenceDetector
	{
		public static AIFieldDiffSituationInfo DetectVirtualFieldDifference(AIVirtualField prevField, AIVirtualField currentField)
		{
			// A null snapshot yields null rather than an empty situation, so callers must check
			// the result.
			if (prevField == null || currentField == null)
			{
				return null;
			}
			
			AIFieldDiffSituationInfo situation = new AIFieldDiffSituationInfo();
			
			List<AIVirtualCard> currentBothInplayCardList = currentField.CardListSet.BothClassAndInplayCards;
			for (int currentInplayCardIdx = 0; currentInplayCardIdx < currentBothInplayCardList.Count; ++currentInplayCardIdx)
			{
				AIVirtualCard currentInplayCard = currentBothInplayCardList[currentInplayCardIdx];

				// 1つ前の状態に同じカードがいるか探す
				AIVirtualCard prevCard = FindSameCardFromList<AIVirtualCard>(currentInplayCard, prevField.CardListSet.BothClassAndInplayCards);

				// 1つ前の状態に同じカードがいなければ召喚されたカード(新規カード)
				if (prevCard == null)
				{
					// 召喚されたカードの味方、敵リスト内の場所
					List<AIVirtualCard> cardList = currentInplayCard.IsAlly ? currentField.CardListSet.AllyClassAndInplayCards : currentField.CardListSet.EnemyClassAndInplayCards;
					// The index counts only cards on the summoned card's own side, not positions
					// in the combined both-sides list.
					int summonedFieldIndex = cardList.IndexOf(currentInplayCard);

					situation.AddNewInplayCard(currentInplayCard, summonedFieldIndex);
				}
				// 1つ前の状態に同じカードがいた場合
				else
				{
					CheckExistedInplayCardDiff(prevCard, currentInplayCard, currentField, situation);
				}
			}

			// いなくなったカードを探す
			List<AIVirtualCard> prevBothInplayCardList = prevField.CardListSet.BothClassAndInplayCards;
			// Cards found in the previous snapshot but not the current one, by IsSameCard, are
			// recorded as having left the field.
			for (int prevInplayCardIdx = 0; prevInplayCardIdx < prevBothInplayCardList.Count; ++prevInplayCardIdx)
			{
				AIVirtualCard prevInplayCard = prevBothInplayCardList[prevInplayCardIdx];

				AIVirtualCard currentCard = FindSameCardFromList<AIVirtualCard>(prevInplayCard, currentField.CardListSet.BothClassAndInplayCards);

				if (currentCard == null)
				{
					situation.AddNewLeftCard(prevInplayCard);
				}
			}

			// 残っている手札のカードを探す
			List<AIVirtualCard> currentAllyHandCardList = currentField.AllyHandCards;
			// Only hand cards present in both snapshots are checked; cards drawn or played since
			// the previous snapshot produce no hand entry here.
			for (int currentHandCardIdx = 0; currentHandCardIdx < currentAllyHandCardList.Count; ++currentHandCardIdx)
			{
				AIVirtualCard currentHandCard = currentAllyHandCardList[currentHandCardIdx];

				AIVirtualCard prevCard = FindSameCardFromList<AIVirtualCard>(currentHandCard, prevField.AllyHandCards);

				if (prevCard != null)
				{
					CheckExistedHandCardDiff(prevCard, currentHandCard, currentField, situation);
				}
			}
			
			// 敵手札残っている手札のカードを探す
			List<AIVirtualCard> currentEnemyHandCardList = currentField.GetEnemyHandCardList();
			for (int currentHandCardIdx = 0; currentHandCardIdx < currentEnemyHandCardList.Count; ++currentHandCardIdx)
			{
				AIVirtualCard currentHandCard = currentEnemyHandCardList[currentHandCardIdx];

				AIVirtualCard prevCard = FindSameCardFromList<AIVirtualCard>(currentHandCard, prevField.GetEnemyHandCardList());

				if (prevCard != null)
				{
					CheckExistedHandCardDiff(prevCard, currentHandCard, currentField, situation);
				}
			}
			
			return situation;
		}
		
		/// <summary>
		/// A fusion change is reported only when the count grows, and missing previous ingredients
		/// count as zero: previous null and current 2 reports 2. When the current card has no
		/// ingredients, the fusion step is skipped and only skills are compared.
		/// </summary>
		private static void CheckExistedHandCardDiff(AIVirtualCard prevCard, AIVirtualCard currentCard, AIVirtualField currentField, AIFieldDiffSituationInfo situation)
		{
			// 融合覚醒発動状態が変わったか
			if (currentCard.FusionIngredients != null)
			{
				int currentFusionCount = currentCard.FusionIngredients.FusionCount;
				int prevFusionCount = prevCard.FusionIngredients == null ? 0 : prevCard.FusionIngredients.FusionCount;

				int addFusionCount = currentFusionCount - prevFusionCount;
				if (addFusionCount > 0)
				{
					situation.AddFusionCountChangedHandCard(currentCard, addFusionCount);
				}
			}

			// スキルが変わったか
			CardSkillHashDiff skillDiff = GetCardSkillHashDiff(currentCard, prevCard);
			if (skillDiff != null)
			{
				situation.AddSkillChangedCard(skillDiff);
			}
		}

		/// <summary>
		/// Every counter below is compared as current minus previous, and only positive increases
		/// are recorded; decreases are ignored.
		/// </summary>
		private static void CheckExistedInplayCardDiff(AIVirtualCard prevCard, AIVirtualCard currentCard, AIVirtualField currentField, AIFieldDiffSituationInfo situation)
		{
			// バフされたか
			int addBuffCount = currentCard.BuffCount - prevCard.BuffCount;
			if (addBuffCount > 0)
			{
				situation.AddBuffCountChangedInplayCard(currentCard, addBuffCount);
			}

			// ダメージを食らったか
			int addDamageCount = currentCard.IsSelfTurn ? currentCard.SelfTurnDamagedCount - prevCard.SelfTurnDamagedCount : currentCard.OpponentTurnDamagedCount - prevCard.OpponentTurnDamagedCount;
			if (addDamageCount > 0)
			{
				situation.AddDamagedCountChangedInplayCard(currentCard, addDamageCount);
				// Every positive damage increase also marks the card through
				// AddGulliasSkillActivatedCard.
				situation.AddGulliasSkillActivatedCard(currentCard);
			}

			// 回復したか(タワー以外)
			if (currentCard.IsAmulet == false)
			{
				int addHealCount = currentCard.HealCount - prevCard.HealCount;
				if (addHealCount > 0)
				{
					situation.AddHealCountChangedInplayCard(currentCard, addHealCount);
				}
			}

			// スキルが変わったか
            // 共通処理
			if (prevCard != null)
			{
				// Reuses the hand comparison so in-play cards also get fusion-count and skill-hash
				// changes recorded.
				CheckExistedHandCardDiff(prevCard, currentCard, currentField, situation);
			}
		}

		/// <summary>
		/// カードのスキルハッシュリストを比較したとき、違いがあればDiffを返す
		/// </summary>
		/// <param name="currentCard"></param>
		/// <param name="prevCard"></param>
		/// <returns></returns>
		private static CardSkillHashDiff GetCardSkillHashDiff(AIVirtualCard currentCard, AIVirtualCard prevCard)
		{
			List<string> currentSkillHashList = currentCard.BattleSkillHashList;
			List<string> prevSkillHashList = prevCard.BattleSkillHashList;

			// Hashes are compared position by position, and a null list counts as empty. For
			// example, previous [a, b] and current [a, c, d] give added c and d and reduced b. A
			// pure reordering therefore counts each moved hash as both added and reduced.
			int cardHashlistMaxCount = Mathf.Max(currentSkillHashList == null ? 0 : currentSkillHashList.Count, prevSkillHashList == null ? 0 : prevSkillHashList.Count);
			
			// Both lists stay null until a difference is found, which the no-difference check
			// below relies on.
			List<string> addedSkillHashList = null;
			List<string> reducedSkillHashList = null;
			for (int i = 0; i < cardHashlistMaxCount; ++i)
			{
				string current = i < (currentSkillHashList != null ? currentSkillHashList.Count : 0) ? currentSkillHashList[i] : null;
				string prev = i < (prevSkillHashList != null ? prevSkillHashList.Count : 0) ? prevSkillHashList[i] : null;
				
				if (current != prev)
				{
					if (current != null)
					{
						addedSkillHashList = AIParamQuery.AddElementToList(current, addedSkillHashList, false);
					}

					if (prev != null)
					{
						reducedSkillHashList = AIParamQuery.AddElementToList(prev, reducedSkillHashList, false);
					}
				}
			}
			
			// 違いがなかった
			if (addedSkillHashList == null && reducedSkillHashList == null)
			{
				return null;
			}

			return new CardSkillHashDiff(currentCard, addedSkillHashList, reducedSkillHashList);
		}
		
		/// <summary>
		/// Linear scan that returns the first list element for which IsSameCard is true, or null.
		/// Because callers run it once per card, field comparison grows with the product of the two
		/// list sizes.
		/// </summary>
		public static AIVirtualCard FindSameCardFromList<T>(AIVirtualCard origin, List<T> list) where T : AIVirtualCard
		{
			for (int i = 0; i < list.Count; ++i)
			{
				AIVirtualCard cardSnapshot = list[i];

				if (cardSnapshot.IsSameCard(origin))
				{
					return cardSnapshot;
				}
			}
			return null;
		}
	}
}
