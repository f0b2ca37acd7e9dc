/*
 * Hooks the end of skills flagged in OnWhenHealingSelfAndOtherStart so that the targets they pick
 * are collected into a caller-supplied list. There are two entry paths. One walks the virtual
 * field's referable cards and then the enemy hand, recording each hooked card in an
 * AIAttachedEventRecordCollection. The other returns an action that walks both players' class,
 * in-play and hand lists of a BattlePlayerPair. Both look for a heal attach tag with a random
 * single or multi select type, then pass the real card to AttachRandomSelectEvent, which
 * subscribes the collecting handler on OnSkillEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

namespace Wizard
{
	/// <summary>
	/// 早出し情報の実行部分への受け渡し情報を生成するためのクラス
	/// 早出し情報の実行部分の処理からは呼ばれない
	/// </summary>
	public static class AIAttachRandomSelectEvent
	{

		/// <summary>
		/// Selectタイプがランダムのものを持つカードを取得して、
		/// 選択候補の早出し情報を付与する
		/// </summary>
		/// <param name="field"></param>
		/// <param name="selectedTargetList"></param>
		/// <param name="attachedEventRecordCollection"></param>
		public static void AttachEventToRandomAttachTagHolders(
			AIVirtualField field,
			List<BattleCardBase> selectedTargetList,
			AIAttachedEventRecordCollection attachedEventRecordCollection,
			AIAttachedTagCollection attachedTagCollection)
		{
			// Both passes share one record collection, so a card registered in the first pass is
			// skipped in the second.
			AttachRandomSelectEventToCardList(
				field.CardListSet.AllReferableCards,
				field,
				selectedTargetList,
				attachedEventRecordCollection);

			AttachRandomSelectEventToCardList(
				field.GetEnemyHandCardList(),
				field,
				selectedTargetList,
				attachedEventRecordCollection);
		}


		/// <summary>
		/// 対象のカードリストから、Selectタイプがランダムのものを持つカードを抽出して、
		/// 選択候補の早出し情報を付与する
		/// </summary>
		/// <param name="cardList"></param>
		/// <param name="selectedTargetList"></param>
		/// <param name="attachedEventRecordCollection"></param>
		static void AttachRandomSelectEventToCardList(
			List<AIVirtualCard> cardList,
			AIVirtualField field,
			List<BattleCardBase> selectedTargetList,
			AIAttachedEventRecordCollection attachedEventRecordCollection)
		{
			for (int cardIndex = 0; cardIndex < cardList.Count; ++cardIndex)
			{
				var card = cardList[cardIndex];

				{
					// The check is made per card rather than per tag, so a card already hooked is
					// never hooked again through this collection; without it, a second += would
					// append each of its targets twice.
					if (attachedEventRecordCollection.IsRegisterdCard(card, AIScriptTokenArgType.WHEN_HEAL))
						continue;

					var tagsCollection = card.TagCollectionContainer.HealTags;
					if(tagsCollection == null)
						continue;
					
					if(!tagsCollection.HasHealAttachTag)
						continue;

					for (int tagIndex = 0; tagIndex < tagsCollection.HealAttachTagList.Count; ++tagIndex)
					{
						var aiHealAttachTag = tagsCollection.HealAttachTagList[tagIndex].ArgumentExpressions as AIHealAttachTag;
						if(aiHealAttachTag == null)
							continue;

						if (aiHealAttachTag.SelectType != AIScriptTokenArgType.RANDOM_SELECT
							&& aiHealAttachTag.SelectType != AIScriptTokenArgType.RANDOM_MULTI_SELECT)
							continue;
												
						// Only skills whose OnWhenHealingSelfAndOtherStart value has bit 0 set are
						// hooked; for example, 3 passes and 2 does not.
						bool result = AttachRandomSelectEvent(
							card.BaseCard,
							selectedTargetList,
							AIScriptTokenArgType.WHEN_HEAL,
							skill => (skill.OnWhenHealingSelfAndOtherStart & 1u) != 0u);

						// A card with no qualifying skill is left unregistered, so a later call
						// may try it again; either way, only the first random-select tag is used.
						if (!result)
							break;

						attachedEventRecordCollection.RegisterCard(card, AIScriptTokenArgType.WHEN_HEAL);
						break;
					}
				}
			}
		}


		/// <summary>
		/// カードのスキルのOnSkillEndに、スキルの対象を選択対象リストへ追加する処理を追加する
		/// </summary>
		static bool AttachRandomSelectEvent(
			BattleCardBase card,
			List<BattleCardBase> selectedTargetList,
			AIScriptTokenArgType timing,
			Func<SkillBase, bool> skillCheckFunc)
		{
			var skillCollection = card.Skills;
			var skillCount = skillCollection.Count();

			var result = false;

			for (int skillIndex = 0; skillIndex < skillCount; ++skillIndex)
			{
				var skill = skillCollection.Get(skillIndex);
				if (!skillCheckFunc(skill))
					continue;

				// Every hooked skill captures the same list and appends its targets each time it
				// ends; nothing here clears that list, so it grows across skill ends.
				skill.OnSkillEnd +=
					(skilltmp, targets, option, skillProcessor) =>
					{
						selectedTargetList.AddRange(targets);
						return NullVfx.GetInstance();
					};
				// The result is true once any skill was hooked, and false when the card has no
				// skills or none passes skillCheckFunc.
				result = true;
			}

			return result;
		}


		/// <summary>
		/// OperationSimulatorで使われるApplyAttachedTagEvent()から呼ばれるメソッド
		/// </summary>
		/// <param name="field"></param>
		/// <param name="selectedSkillTargets"></param>
		/// <returns></returns>
		public static System.Action<BattlePlayerPair> AttachEventToRandomAttachTagHolderForOprSim(
			AIVirtualField field,
			List<BattleCardBase> selectedSkillTargets)
		{
			// Nothing is scanned until the returned action is invoked; each invocation walks own
			// class/in-play, own hand, opponent class/in-play, then opponent hand.
			return
				pair =>
				{
					AttachRandomSelectEventToCardListForOprSim(
						pair.Self.ClassAndInPlayCardList,
						field,
						selectedSkillTargets);

					AttachRandomSelectEventToCardListForOprSim(
						pair.Self.HandCardList,
						field,
						selectedSkillTargets);

					AttachRandomSelectEventToCardListForOprSim(
						pair.Opponent.ClassAndInPlayCardList,
						field,
						selectedSkillTargets);

					AttachRandomSelectEventToCardListForOprSim(
						pair.Opponent.HandCardList,
						field,
						selectedSkillTargets);
				};
		}


		/// <summary>
		/// 対象のカードリストから、Selectタイプがランダムのものを持つカードを抽出して、
		/// 選択候補の早出し情報を付与する
		/// OperationSimulatorで使われるApplyAttachedTagEvent()から呼ばれるメソッド
		/// </summary>
		/// <param name="cardList"></param>
		/// <param name="field"></param>
		/// <param name="selectedSkillTargets"></param>
		static void AttachRandomSelectEventToCardListForOprSim(
			List<BattleCardBase> cardList,
			AIVirtualField field,
			List<BattleCardBase> selectedSkillTargets)
		{
			if(cardList == null)
				return;

			for (int cardIndex = 0; cardIndex < cardList.Count; ++cardIndex)
			{
				var card = cardList[cardIndex];
				// Tags are read from the virtual card but the hook goes on the real card; a card
				// with no virtual counterpart in field is skipped.
				var vCard = field.SearchVirtualCard(card, null);
				if(vCard == null)
					continue;

				var tagsCollection = vCard.TagCollectionContainer.HealTags;
				if(tagsCollection == null)
					continue;

				if(!tagsCollection.HasHealAttachTag)
					continue;

				for (int tagIndex = 0; tagIndex < tagsCollection.HealAttachTagList.Count; ++tagIndex)
				{
					var aiHealAttachTag = tagsCollection.HealAttachTagList[tagIndex].ArgumentExpressions as AIHealAttachTag;
					if(aiHealAttachTag == null)
						continue;

					if (aiHealAttachTag.SelectType != AIScriptTokenArgType.RANDOM_SELECT
						&& aiHealAttachTag.SelectType != AIScriptTokenArgType.RANDOM_MULTI_SELECT)
						continue;

					// No record collection is consulted here and the return value is ignored, so
					// each run of the action adds another handler to every matching skill.
					AttachRandomSelectEvent(
						card,
						selectedSkillTargets,
						AIScriptTokenArgType.WHEN_HEAL,
						skill => (skill.OnWhenHealingSelfAndOtherStart & 1u) != 0u);
					break;
				}
			}
		}
	}
}
