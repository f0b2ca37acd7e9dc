/*
 * Works out, for each game event (card play, attack, destruction, evolution, summon, heal, turn
 * start, necromance, resonance, own turn end), which virtual cards would attach tags and to whom.
 * Each collector fills a dictionary keyed by the providing card, whose value is that card's
 * receiver-info list, and wraps it in an AIAttachTagExecutingInformation, giving null when no
 * provider yields a list. The play path differs: it writes the result through a ref parameter and,
 * in real play only, applies attach styles at once. ExecuteAttachTagOnField later consumes the
 * dictionary: it checks trigger filters, filters receiver candidates and dispatches by select type
 * to the AttachTagTo* helpers. Every attach also registers removal tags, and the removal and
 * counting helpers at the end work on what was attached.
 */
using Cute;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Wizard
{
	//アタッチスキルを管理するクラス
	public static class AIAttachSkillUtility
	{
		/// <summary>
		/// Resolves the played card and up to the first two selected cards to their virtual
		/// counterparts, then hands a PLAY situation to the tag and style step. If the original
		/// card has no virtual counterpart, it returns at once and leaves information as the caller
		/// passed it.
		/// </summary>
		public static void OnSetCardSuccess(BattleCardBase originalCard, BattleCardBase playCard, IEnumerable<BattleCardBase> selectedCards, AIVirtualField field, List<int> playPtn, bool isReal, ref AIAttachTagExecutingInformation information)
		{
			//おおもとの仮想カード
			var originCardVir = field.SearchVirtualCard(originalCard);
			//プレイしたカードや、遊ばせるカードになった時のために作った元カードは異なる可能性がある。
			
			if (originCardVir == null) { return; }

			// These stay null when nothing was selected or when a selection is not mapped below,
			// and the situation then carries null in that slot.
			AIVirtualCard selectedFirstVirtual = null;
			AIVirtualCard selectedSecondVirtual = null;

			if (selectedCards.IsNotNullOrEmpty())
			{
				// Only selections whose Index is below CHOICE_CARD_INDEX_THRESHOLD are looked up
				// on the virtual field. A selection at or above the threshold leaves its slot
				// null.
				if (System.Linq.Enumerable.First(selectedCards).Index < EnemyAI_Skill.CHOICE_CARD_INDEX_THRESHOLD)
				{
					selectedFirstVirtual = field.SearchVirtualCard(System.Linq.Enumerable.First(selectedCards));
				}
				
				// ElementAtOrDefault yields null when only one card was selected, so a single
				// selection fills only the first slot. Any selection past the second is ignored.
				var second = selectedCards.ElementAtOrDefault(1);
				if (second != null && second.Index < EnemyAI_Skill.CHOICE_CARD_INDEX_THRESHOLD)
				{
					selectedSecondVirtual = field.SearchVirtualCard(second);
				}
			}
			
			AttachTagAndStyleWhenPlayCard(new AISituationInfo(originCardVir, selectedFirstVirtual, selectedSecondVirtual, AIOperationType.PLAY), field, playPtn, isReal, ref information);
		}
		
		//攻撃が成功したタイミングのスキルと、可能ならスタイルを適応させる
		public static AIAttachTagExecutingInformation GetWhenAttackAttachTagExecutingInfo(BattleCardBase attacker, BattleCardBase attackTarget, AIVirtualField field)
		{
			// Both attacker and target must exist on the virtual field, otherwise null is returned
			// and no attack tags are considered.
			var attackerVir = field.SearchVirtualCard(attacker);
			var targetVir = field.SearchVirtualCard(attackTarget);
			
			if (attackerVir == null || targetVir == null) { return null;}

			// The attack target goes into the first target slot of the situation and the second
			// slot is null.
			return AttachTagWhenAttack(new AISituationInfo(attackerVir, targetVir, null, AIOperationType.ATTACK), field);
		}
		
		public static AIAttachTagExecutingInformation GetWhenDestroyAttachTagExecutingInfo(BattleCardBase destroyCard, AIVirtualField field)
		{
			// Only the destroyed card is resolved here. Break tags from the other cards on the
			// board are gathered in AttachTagWhenDestroyCard.
			var destryoCardVir = field.SearchVirtualCard(destroyCard);
			if (destryoCardVir == null) { return null; }

			return AttachTagWhenDestroyCard(destryoCardVir, field);
		}
		
		/// <summary>
		/// Maps the evolver and its selections the same way OnSetCardSuccess does (threshold check,
		/// at most two targets), but returns the result instead of writing through a ref.
		/// </summary>
		public static AIAttachTagExecutingInformation GetWhenEvoAttachTagExecutingInfo(BattleCardBase originalEvolver,
			IEnumerable<BattleCardBase> selectedTargets, AIVirtualField field)
		{
			
			var originEvoCardVir = field.SearchVirtualCard(originalEvolver);
			
			if (originEvoCardVir == null) { return null; }

			AIVirtualCard selectedFirstVirtual = null;
			AIVirtualCard selectedSecondVirtual = null;

			if (selectedTargets.IsNotNullOrEmpty())
			{
				if (System.Linq.Enumerable.First(selectedTargets).Index < EnemyAI_Skill.CHOICE_CARD_INDEX_THRESHOLD)
				{
					selectedFirstVirtual = field.SearchVirtualCard(System.Linq.Enumerable.First(selectedTargets));
				}
				
				var second = selectedTargets.ElementAtOrDefault(1);
				if (second != null && second.Index < EnemyAI_Skill.CHOICE_CARD_INDEX_THRESHOLD)
				{
					selectedSecondVirtual = field.SearchVirtualCard(second);
				}
			}
			
			return AttachTagWhenEvolution(new AISituationInfo(originEvoCardVir, selectedFirstVirtual, selectedSecondVirtual, AIOperationType.EVOLVE), field);
		}
		
		/// <summary>
		/// Collects tags the summoned card gives on its own summon first, then tags from the other
		/// summon-tag holders that still need to react to this summon.
		/// </summary>
		public static AIAttachTagExecutingInformation GetSummonAttachTagExecutingInfo(AIVirtualCard summonedCard, AIVirtualField field, List<int> playPtn, int summonedCardInplayIndex, AISituationInfo situation)
		{
			var summonTagCardList = field.CardListSet.SummonTagHolders;
			// When the holder list is empty, null is returned before the summoned card's own
			// summon tags are asked for.
			if (summonTagCardList == null || summonTagCardList.Count <= 0) { return null; }

			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			
			// The summoned card is passed both as the provider and as the summoned card, so its
			// own summon tags are evaluated against itself.
			var refToThisSummonCardList = summonedCard.GetSummonAttachTagReceiverInfoList(summonedCard, playPtn, situation);
			if (refToThisSummonCardList != null)
			{
				tagProviderAndReceiveTagList.Add(summonedCard, refToThisSummonCardList);
			}
			
			for (int i = 0; i < summonTagCardList.Count; i++)
			{
				//召喚されたカードはスキルを持っていたが、先の処理で適応済だから省く
				//仮被り境界チェックも兼ねて
				var provider = summonTagCardList[i];
				if (provider.IsSameCard(summonedCard)) { continue; }
				
				//直前に召喚されたカードなら、タイミング上すでに起動済だから付与の許可判定まで含めて処理できているだろうから無視して良い。
				var cardList = provider.IsAlly ? field.CardListSet.AllyClassAndInplayCards : field.CardListSet.EnemyClassAndInplayCards;
				// A provider on the same side that sits after the summoned card in that side's
				// class-and-inplay list is skipped. For example, with summonedCardInplayIndex 2,
				// an ally provider at index 3 is skipped and one at index 1 is processed. A
				// provider on the other side is never skipped by this check.
				if (provider.IsAlly == summonedCard.IsAlly
				    && cardList.Contains(provider)
				    && cardList.IndexOf(provider) > summonedCardInplayIndex)
				{ continue; }
				
				// Holders without a summon attach tag add nothing, so this avoids an empty query.
				if (!provider.TagCollectionContainer.SummonTags.HasSummonAttachTag) { continue; }

				var attachList = provider.GetSummonAttachTagReceiverInfoList(summonedCard, playPtn, situation);
				if (attachList != null)
				{
					tagProviderAndReceiveTagList.Add(provider, attachList);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			return new AIAttachTagExecutingInformation(situation, tagProviderAndReceiveTagList);
		}
		
		/// <summary>
		/// Every WhenHeal tag holder is asked, with no side filter; each provider decides through
		/// its receiver-info query whether the healed card qualifies.
		/// </summary>
		public static AIAttachTagExecutingInformation GetHealAttachTagExecutingInfo(AIVirtualCard healedCard, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
		{
			var healTagCardList = field.CardListSet.GetTagHolders(CardListsForReference.TagHolderReferenceType.WhenHeal);
			if (healTagCardList == null || healTagCardList.Count <= 0) { return null; }

			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();

			for (int i = 0; i < healTagCardList.Count; i++)
			{
				var provider = healTagCardList[i];
				
				if (!provider.TagCollectionContainer.HealTags.HasHealAttachTag) { continue; }
				
				var attachList = provider.GetHealAttachTagReceiverInfoList(healedCard, playPtn, situation);
				if (attachList != null)
				{
					tagProviderAndReceiveTagList.Add(provider, attachList);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			return new AIAttachTagExecutingInformation(situation, tagProviderAndReceiveTagList);
		}
		
		/// <summary>
		/// turnStartSide is passed through to each provider's turn-start collection, which decides
		/// from it whether it reacts; this method does no side filtering itself.
		/// </summary>
		public static AIAttachTagExecutingInformation GetWhenTurnStartAttachTagExecutingInfo(AIVirtualField field, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType turnStartSide)
		{
			var turnStartList = field.CardListSet.TurnStartTagHolders;
			if (turnStartList == null || turnStartList.Count <= 0) { return null; }

			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();

			for (int i = 0; i < turnStartList.Count; i++)
			{
				var provider = turnStartList[i];
				
				// The as-then-is pattern skips a provider whose turn-start collection is missing
				// or of another type. Only a TurnStartTagCollection with an attach tag is queried.
				if (provider.TagCollectionContainer.GetTagCollection(AIPlayTagType.TurnStartAttachTag) as TurnStartTagCollection is TurnStartTagCollection turnTags
				    && turnTags.HasTurnStartAttachTag
				    )
				{
					var attachList = turnTags.GetTurnStartAttachTagReceiverInfoList(provider, playPtn, situation, turnStartSide);
					if (attachList != null)
					{
						tagProviderAndReceiveTagList.Add(provider, attachList);
					}
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			return new AIAttachTagExecutingInformation(situation, tagProviderAndReceiveTagList);
		}
		
		public static AIAttachTagExecutingInformation GetNecromanceAttachTagExecutingInfo(AIVirtualField field)
		{
			return AttachTagWhenNecromance(field);
		}
		
		public static AIAttachTagExecutingInformation GetResonanceAttachTagExecutingInfo(AIVirtualField field, bool isAlly)
		{
			return AttachTagResonance(field, isAlly);
		}
		
		public static AIAttachTagExecutingInformation GetSelfTurnEndAttachTagExecutingInfo(AIVirtualField field, bool isAlly)
		{
			return AttachTagSelfTurnEnd(field, isAlly);
		}
		
		public static void AttachTagAndStyleWhenPlayCard(AISituationInfo play, AIVirtualField field, List<int> playPtn, bool isReal, ref AIAttachTagExecutingInformation information)
		{
			// Styles take effect straight away on the field and are applied only when isReal. Tags
			// are always gathered, so a simulated play still records what would be attached.
			if (isReal) { AttachStyleWhenPlayCard(play, field, playPtn); }
			AttachTagWhenPlayCard(play, field, playPtn, ref information);
		}
		
		private static void AttachStyleWhenPlayCard(AISituationInfo play, AIVirtualField field, List<int> playPtn)
		{
			// The style step is skipped if the card has no tag container, has no AttachStyle tag,
			// or its style collection has no when-play entry.
			var playCard = play.Actor;

			if (playCard.TagCollectionContainer == null) { return; }
			if (!playCard.TagCollectionContainer.HasTag(AIPlayTagType.AttachStyle)) { return; }
			
			// HasTag was checked just above, so the cast is expected to find an
			// AttachStyleTagCollection.
			var playCardAttachStyles = playCard.TagCollectionContainer.GetTagCollection(AIPlayTagType.AttachStyle) as AttachStyleTagCollection;
			
			if (!playCardAttachStyles.HasWhenPlayTag) { return; }
			
			// Unlike the tag path, styles are executed here and not returned for later execution.
			playCardAttachStyles.ExecuteAttachStyleWhenPlay(playCard, field, playPtn, play);
		}

		/// <summary>
		/// Assigns information only when at least one provider yields a list, so on an empty result
		/// the caller's value is kept.
		/// </summary>
		private static void AttachTagWhenPlayCard(AISituationInfo play, AIVirtualField field, List<int> playPtn, ref AIAttachTagExecutingInformation information)
		{
			var playCard = play.Actor;
			
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			
			//プレイしたカードは無論スタイルを持つことがある
			var playCardAttachTags = playCard.GetPlayAttachTagReceiverInfoList(play, field, playPtn);
			// The played card's copy-tag receivers are combined with its play-attach receivers and
			// stored under the played card's single key, because the dictionary allows one entry
			// per provider.
			var copyList = playCard.GetWhenPlayCopyTagReceiverInfoList(play, field);
			if (copyList != null)
			{
				playCardAttachTags = AIParamQuery.AddRangeToList(copyList, playCardAttachTags);
			}
			if (playCardAttachTags != null)
			{
				tagProviderAndReceiveTagList.Add(playCard, playCardAttachTags);
			}
			
			//盤面上にいるカードの内、プレイしたカードはすでにスタイルを起動済みなので、プレイカード以外のスタイルがある事を確認して起動する
			if (field.CardListSet.HasPlayAttachTagHolders)
			{
				for (int i = 0; i < field.CardListSet.PlayAttachTagHolders.Count; i++)
				{
					var provider = field.CardListSet.PlayAttachTagHolders[i];
					// The played card was already collected above, so it is skipped here to
					// avoid a duplicate-key Add.
					if (provider.IsSameCard(playCard)) { continue; }
					// Other holders are evaluated against the same PLAY situation, so their
					// filters can refer to the played card and its targets.
					var playCardTags = provider.GetPlayAttachTagReceiverInfoList(play, field, playPtn);
					if (playCardTags != null)
					{
						tagProviderAndReceiveTagList.Add(provider, playCardTags);
					}
				}
			}

			if (tagProviderAndReceiveTagList.Count <= 0) { return; }
			
			
			information = new AIAttachTagExecutingInformation(play, tagProviderAndReceiveTagList);
		}
		
		/// <summary>
		/// Only the attacker's own tags are collected; the attack target and other cards on the
		/// board contribute nothing here.
		/// </summary>
		private static AIAttachTagExecutingInformation AttachTagWhenAttack(AISituationInfo attackSituation, AIVirtualField field)
		{
			// Guards against being handed a non-attack situation or one without an actor.
			if (!attackSituation.ActionType.Equals(AIOperationType.ATTACK) || attackSituation.Actor == null) { return null; }
			
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			
			//攻撃カードは無論スタイル変更を持つことがある
			var attackerAttachTags = attackSituation.Actor.GetAttackAttachTagReceiveInfoList(attackSituation, field);
			if (attackerAttachTags != null)
			{
				tagProviderAndReceiveTagList.Add(attackSituation.Actor, attackerAttachTags);
			}

			// default for this reference type is null, matching the other empty returns.
			if (tagProviderAndReceiveTagList.Count <= 0) { return default; }
			
			return new AIAttachTagExecutingInformation(attackSituation, tagProviderAndReceiveTagList);
		}
		
		/// <summary>
		/// Combines the destroyed card's last-word tags with break tags from every class and
		/// in-play card on both sides.
		/// </summary>
		private static AIAttachTagExecutingInformation AttachTagWhenDestroyCard(AIVirtualCard destroyCard, AIVirtualField field)
		{
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			
			var destroyAttachRes = destroyCard.GetLastwordAttachTagReceiverInfoList(field);
			if (destroyAttachRes != null)
			{
				tagProviderAndReceiveTagList.Add(destroyCard, destroyAttachRes);
			}

			foreach (var card in field.CardListSet.BothClassAndInplayCards)
			{
				var breakAttachRes = card.GetBreakAttachTagReceiverInfoList(field);
				if (breakAttachRes != null)
				{
					tagProviderAndReceiveTagList.Add(card, breakAttachRes);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			// The situation is null, so ExecuteAttachTagOnField builds no default trigger list for
			// this result and trigger filters are not checked.
			return new AIAttachTagExecutingInformation(null, tagProviderAndReceiveTagList);
		}
		
		private static AIAttachTagExecutingInformation AttachTagWhenEvolution(AISituationInfo evolution, AIVirtualField field)
		{
			var actor = evolution.Actor;
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			
			// Only the evolving card provides tags; other cards on the board are not asked.
			var attachRes = actor.GetEvoAttachTagReceiverInfoList(field, evolution);
			if (attachRes != null)
			{
				tagProviderAndReceiveTagList.Add(actor, attachRes);
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			return new AIAttachTagExecutingInformation(evolution, tagProviderAndReceiveTagList);
		}
		
		/// <summary>
		/// Necromance holders from both sides are asked; unlike resonance and turn end there is no
		/// side filter.
		/// </summary>
		private static AIAttachTagExecutingInformation AttachTagWhenNecromance(AIVirtualField field)
		{
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			if (!field.CardListSet.HasWhenNecromanceHolder) { return null; }

			var holders = field.CardListSet.WhenNecromanceTagHolders;
			for (int i = 0; i < holders.Count; i++)
			{
				var provider = holders[i];
				var attachRes = provider.GetNecromanceAttachTagReceiverInfoList(field);
				if (attachRes != null)
				{
					tagProviderAndReceiveTagList.Add(provider, attachRes);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return null; }
			
			return new AIAttachTagExecutingInformation(null, tagProviderAndReceiveTagList);
		}
		
		private static AIAttachTagExecutingInformation AttachTagResonance(AIVirtualField field, bool isAlly)
		{
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			// Returns before the loop when no resonance holder exists. Below, holders of the other
			// side are skipped, so only the side given by isAlly reacts.
			if (!field.CardListSet.HasResonanceHolder) { return null; }

			var holders = field.CardListSet.ResonanceTagHolders;
			for (int i = 0; i < holders.Count; i++)
			{
				var provider = holders[i];
				if (provider.IsAlly != isAlly) { continue; }
				
				var attachRes = provider.GetResonanceAttachTagReceiverInfoList(field);
				if (attachRes != null)
				{
					tagProviderAndReceiveTagList.Add(provider, attachRes);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return default; }
			
			return new AIAttachTagExecutingInformation(null, tagProviderAndReceiveTagList);
		}
		
		private static AIAttachTagExecutingInformation AttachTagSelfTurnEnd(AIVirtualField field, bool isAlly)
		{
			var tagProviderAndReceiveTagList = new Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>>();
			// Same shape as the resonance collector: an early exit without holders, then only
			// holders on the isAlly side are asked.
			if (!field.CardListSet.HasSelfTurnEndHolder) { return null; }

			var holders = field.CardListSet.SelfTurnEndTagHolders;
			for (int i = 0; i < holders.Count; i++)
			{
				var provider = holders[i];
				if (provider.IsAlly != isAlly) { continue; }
				
				var attachRes = provider.GetSelfTurnEndAttachTagReceiverInfoList(field);
				if (attachRes != null)
				{
					tagProviderAndReceiveTagList.Add(provider, attachRes);
				}
			}
			
			if (tagProviderAndReceiveTagList.Count <= 0) { return default; }
			
			return new AIAttachTagExecutingInformation(null, tagProviderAndReceiveTagList);
		}



		#region Attach or remove Tag
		
		/// <summary>
		/// Walks every provider in the information and attaches each of its receiver infos, using
		/// field.BestPlayPtn, not the pattern used when the information was collected.
		/// realDecidedTargets is shared by all random-select infos in this call.
		/// </summary>
		public static void ExecuteAttachTagOnField(AIAttachTagExecutingInformation information, AIVirtualField field, AIAttachedTagCollection attachedTagCollection,
			List<AIVirtualCard> realDecidedTargets = null, List<AIVirtualCard> triggerList = null, bool isApplyToBothCollectionAndCard = false)
		{
			var situation = information.Situation;
			//触発したスキルの付与判定に対して、その触発元カード以外がスタイルを付与するようになる（いい例がナヴァール(01004000)のものの様子。
			if (triggerList == null && situation != null)
			{
				// When the caller gives no trigger list, the situation's actor becomes the only
				// trigger card. For results built with a null situation, triggerList stays null
				// and trigger filters are skipped.
				triggerList = new List<AIVirtualCard>() { situation.Actor };
			}
			
			foreach (var providerAttachInfo in information.ProviderAndAttachTagList)
			{
				//スキルまたはスタイルの所持カード
				var tagOwner = providerAttachInfo.Key;
				var attachList = providerAttachInfo.Value;
				//スキルやスタイルによって付与するスタイル
				for (int j = 0; j < attachList.Count; j++)
				{
					var attach = attachList[j];
					ExecuteAttachTagFromReceiveInfo(attach, tagOwner, field, field.BestPlayPtn, triggerList, situation, attachedTagCollection, realDecidedTargets, isApplyToBothCollectionAndCard);
				}
			}
		}

		/// <summary>
		/// Resolves one receiver info. The trigger filters must keep at least one trigger card,
		/// random selects use the targets already decided in the real game, and other selects
		/// filter board and enemy hand candidates before dispatching on SelectType.
		/// </summary>
		private static void ExecuteAttachTagFromReceiveInfo(AIAttachTagReceiverInformation info, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, List<AIVirtualCard> triggerList, AISituationInfo situation, AIAttachedTagCollection attachedTagCollection,
			List<AIVirtualCard> realDecidedTargets, bool isApplyToBothCollectionAndCard)
		{
			//トリガー条件を満たしているか確認する
			//ここで弾くのは、カルラ炎マフの効果範囲が0だった場合を定義するためでもある。
			var isTriggerTrue = true;
			// With no trigger list or no trigger filters the info counts as triggered.
			if (triggerList != null && info.TriggerFilters != null)
			{
				var execCardList = AIFilteringUtility.MultipleFiltering(triggerList, info.TriggerFilters, owner, playPtn, situation, true);
				if(execCardList == null || execCardList.Count <= 0){ isTriggerTrue = false; }
			}
			//トリガー条件を満たしてないなら終了
			if (!isTriggerTrue) { return; }


			//すでにリアルで選択済のランダムのカードなら、それを使う
			if (info.SelectType == AIScriptTokenArgType.RANDOM_SELECT || info.SelectType == AIScriptTokenArgType.RANDOM_MULTI_SELECT)
			{
				// Random selects never pick in simulation. Without real targets nothing is
				// attached, and with them every real target receives the tag, skipping the
				// receiver filters and SelectCount.
				if (realDecidedTargets == null || realDecidedTargets.Count <= 0) { return; }

				AttachTagToAll(realDecidedTargets, owner, field, info.ReceiveTag, info.RemoveTiming, attachedTagCollection, isApplyToBothCollectionAndCard);
				return;
			}
			
			//基本的に自動効果は場にある時に発動するので、大抵はAllReferableCardsの中に存在する。
			//ユンタヌ鳴動(01021780)の存在で場に出た手札が効果対象になる事があるので追加しておく。
			var checkCandidateList = new List<AIVirtualCard>(field.CardListSet.AllReferableCards);
			checkCandidateList.AddRange(field.GetEnemyHandCardList());

			// The receiver filters run relative to the owner, so side-relative filters are judged
			// from the providing card.
			var receiversFiltered = AIFilteringUtility.MultipleFiltering(checkCandidateList, info.ReceiverFilters, owner, playPtn, situation, true);
			if (receiversFiltered == null || receiversFiltered.Count <= 0) { return; }

			//付与する側の所有者を基にして付与
			AttachTagAtSelectType(receiversFiltered, owner, field, situation, info.ReceiveTag, info.RemoveTiming, info.SelectType, 
				isApplyToBothCollectionAndCard, info.SelectCount, attachedTagCollection);
		}



		/// <summary>
		/// Independent receivers are skipped. Otherwise the tag goes onto the receiver's container
		/// when isApplyToBothCollectionAndCard is set or no collection is given, and into the
		/// collection whenever one is given. So with a collection and the flag false, the tag is
		/// only recorded, not applied to the card.
		/// </summary>
		public static void AttachTagToCardOrAttachedTagCollection(AIVirtualCard tagOwner, AIVirtualCard receiver, AIVirtualField field, 
			AIAttachedTagInformation info, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard)
		{
			if (receiver.IsIndependent) { return; }//遺跡を対象にとった時の為のハズ
			
			//アタッチタグは、カードと付与したカードが持つ場合があるので、自分で被ってないかどうかは付与先のカード側で判定するようにしている。

			if (isApplyToBothCollectionAndCard || attachedTagCollection == null)
			{
				receiver.TagCollectionContainer.AttachTag(info, receiver);
			}
			
			if (attachedTagCollection != null)
			{
				attachedTagCollection.AddAttachedTagInformation(info);
			}

			//タグ付与によって消えるタグがあるか
			AIRemoveTagUtility.RegisterWhenAttachRemoveTag(field, tagOwner, field.AI.RemovedTagCollection);
		}
		
		//選択されたカードに対し、付与するスタイルを付与する処理を行う
		public static void AttachTagAtSelectType(List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, 
			AISituationInfo situation, AIPlayTag tag, AIScriptTokenArgType removeTiming, AIScriptTokenArgType selectType, 
			bool isApplyToBothCollectionAndCard, int selectCount = 1, AIAttachedTagCollection attachedTagCollection = null)
		{
			// A select type not listed here attaches nothing.
			switch (selectType)
			{
				case AIScriptTokenArgType.ALL_SELECT:
					AttachTagToAll(targets, owner, field, tag, removeTiming, attachedTagCollection, isApplyToBothCollectionAndCard);
					break;
				case AIScriptTokenArgType.RANDOM_SELECT:
					AttachTagToRandomTarget(targets, owner, field, tag, removeTiming, selectCount, attachedTagCollection, isApplyToBothCollectionAndCard);
					break;
				case AIScriptTokenArgType.RANDOM_MULTI_SELECT:
					AttachTagToRandomMultiTarget(targets, owner, field, tag, removeTiming, selectCount, attachedTagCollection, isApplyToBothCollectionAndCard);
					break;
				case AIScriptTokenArgType.TARGET_SELECT:
				case AIScriptTokenArgType.SECOND_TARGET_SELECT:
					AttachTagToTarget(situation, targets, owner, field, tag, removeTiming, selectType, attachedTagCollection, isApplyToBothCollectionAndCard);
					break;
				case AIScriptTokenArgType.FIRST_SELECT:
					AttachTagToFirstTarget(situation, targets, owner, field, tag, removeTiming, attachedTagCollection, isApplyToBothCollectionAndCard);
					break;
			}
		}
		
		// 全体選択
		public static void AttachTagToAll(List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, AIPlayTag tag, AIScriptTokenArgType removeTiming, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard = false)
		{
			// Every target receives its own AIAttachedTagInformation with the same tag, remove
			// timing and owner.
			for (int i = 0; i < targets.Count; i++)
			{
				var assignedTarget = targets[i];
				//タグ付与(スクリプト上に記述されてなかったならoperationTypeから対応タイミングが推測される？)
				var attachInfo = new AIAttachedTagInformation(tag, removeTiming, owner, assignedTarget);
				AttachTagToCardOrAttachedTagCollection(owner, assignedTarget, field, attachInfo, attachedTagCollection, isApplyToBothCollectionAndCard);
			}
		}
		
		// ランダム選択
		public static void AttachTagToRandomTarget(List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, AIPlayTag tag, AIScriptTokenArgType removeTiming, int selectCount, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard = false)
		{
			// Each iteration takes targets[0], so candidate order decides the receiver and
			// selectCount repeats the attach on that one card. A selectCount of zero or less
			// attaches nothing.
			if (targets == null || targets.Count <= 0) { return; }
			//多層構造で解放できているため、ランダムにする必要がない。(ランダムスタイルの場合はランダム選択が出来ないので処理を変えた)

			for (int i = 0; i < selectCount; i++)
			{
				var assignedTarget = targets[0];
				//タグ付与(スクリプト上に記述されてなかったならoperationTypeから対応タイミングが推測される？)
				var attachInfo = new AIAttachedTagInformation(tag, removeTiming, owner, assignedTarget);
				AttachTagToCardOrAttachedTagCollection(owner, assignedTarget, field, attachInfo, attachedTagCollection, isApplyToBothCollectionAndCard);
			}
		}
		
		public static void AttachTagToRandomMultiTarget(List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, AIPlayTag tag, AIScriptTokenArgType removeTiming, int selectCount, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard = false)
		{
			if (targets == null || targets.Count <= 0) { return; }

			// Caps the loop at the candidate count. With selectCount 3 and 2 targets it runs
			// twice, once on each target.
			var maxLoop = selectCount > targets.Count ? targets.Count : selectCount;
				
			// Targets are taken in list order from index 0, so the first maxLoop candidates
			// receive the tag.
			for (int i = 0; i < maxLoop; i++)
			{
				var assignedTarget = targets[i];
				//タグ付与(スクリプト上に記述されてなかったならoperationTypeから対応タイミングが推測される？)
				var attachInfo = new AIAttachedTagInformation(tag, removeTiming, owner, assignedTarget);
				AttachTagToCardOrAttachedTagCollection(owner, assignedTarget, field, attachInfo, attachedTagCollection, isApplyToBothCollectionAndCard);
			}
		}
		
		// 対象選択
		public static void AttachTagToTarget(AISituationInfo situation, List<AIVirtualCard> candidates, AIVirtualCard owner, AIVirtualField field, AIPlayTag tag, AIScriptTokenArgType removeTiming, AIScriptTokenArgType whichTarget, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard = false)
		{
			// The receivers come from the situation's chosen targets for the first or second slot,
			// not from candidates. If that slot has no target, nothing is attached.
			var target = situation.GetSituationTarget(whichTarget);
			if (target == null || !target.HasTarget) { return; }

			var selectedList = target.Targets;
			// A chosen card is attached only if it is among the candidates. Because && binds
			// before ||, with a collection given a match by IsSameCard is enough, and in every
			// case a plain Contains match also passes.
			for (int i = 0; i < selectedList.Count; i++)
			{
				var selected = selectedList[i];
				
				//galleryを被せている際selection処理が滑った際の隔離。
				
				//対象にするカードがcandidatesに含まれていないならrootでないattachのためスキップする
				if (attachedTagCollection != null && candidates.Any(c => c.IsSameCard(selected))
				    || candidates.Contains(selected)
				)
				{
					var attachInfo = new AIAttachedTagInformation(tag, removeTiming, owner, selected);
					AttachTagToCardOrAttachedTagCollection(owner, selected, field, attachInfo, attachedTagCollection, isApplyToBothCollectionAndCard);
				}
			}
		}
		
		/// <summary>
		/// Attaches to candidates[0] only; situation is not consulted, so the caller's ordering
		/// decides the receiver.
		/// </summary>
		public static void AttachTagToFirstTarget(AISituationInfo situation, List<AIVirtualCard> candidates, AIVirtualCard owner, AIVirtualField field, AIPlayTag tag, AIScriptTokenArgType removeTiming, AIAttachedTagCollection attachedTagCollection, bool isApplyToBothCollectionAndCard = false)
		{
			if (candidates == null || candidates.Count <= 0) { return; }

			var best = candidates[0];
			//タグ付与(スクリプト上に記述されてなかったならoperationTypeから対応タイミングが推測される？)
			var attachInfo = new AIAttachedTagInformation(tag, removeTiming, owner, best);
			AttachTagToCardOrAttachedTagCollection(owner, best, field, attachInfo, attachedTagCollection, isApplyToBothCollectionAndCard);
		}
		#endregion



        #region TagRemove
		
		/// <summary>
		/// The owner is the card that gave the tags. Its attached-tag collection removes its
		/// turn-end tags from their receivers, and an owner without that collection does nothing.
		/// </summary>
		public static void RemoveTemporarilyAttachedTagWhenTurnEnd(AIVirtualCard owner, AIVirtualField field)
		{
			//このカードが付与したターン終了で消えるタグを持っている場合それを参照し
			//付与した相手から対象のタグを剥がす。
			var tagCollection = owner.TagCollectionContainer.AttachedTags;
			if (tagCollection == null) { return; }
			
			//リストに溜め込んでいたターン終了時に消えるタグ情報を使用する
			tagCollection.RemoveAttachTagAtTurnEnd(owner, field);
		}
		
		/// <summary>
		/// Leave-timed tags are removed from the owner's own attached-tag collection and, when one
		/// is passed, from the external collection too. That keeps both stores that
		/// AttachTagToCardOrAttachedTagCollection can write in step.
		/// </summary>
		public static void RemoveTemporarilyAttachedTagWhenLeave(AIVirtualCard owner, AIVirtualField field, AIVirtualCard leaveCard, AIAttachedTagCollection attachedTagCollection)
		{
			//このカードが付与した退場で消えるタグを持っている場合それを参照し
			//付与した相手から対象のタグを剥がす。
			var tagCollection = owner.TagCollectionContainer.AttachedTags;
			if (tagCollection == null) { return; }
			
			//リストに溜め込んでいた退場時に消えるタグ情報を使用する
			tagCollection.RemoveAttachTagWhenLeave(owner, field, leaveCard);

			if (attachedTagCollection != null)
			{
				attachedTagCollection.RemoveAttachTagWhenLeave(owner, field, leaveCard);
			}
		}
		
        #endregion

		
		//特定のスキルによって付与されているタグの個数を数える用
		public static int GetSkillCountFromID(List<AIScriptTokenBase> filters, int skillOwnerId, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
		{
			// Filters the class and in-play cards of both sides, taken from the tag owner's own
			// field, then sums per card how many attached skills came from skillOwnerId. For
			// example, two matching cards carrying 1 and 2 such skills give 3.
			var filteredResult = AIFilteringUtility.MultipleFiltering(tagOwner.SelfField.CardListSet.BothClassAndInplayCards, filters, tagOwner, playPtn, situation, true);

			// No card passing the filters means a count of zero.
			if (filteredResult == null || filteredResult.Count <= 0) { return 0; }

			var count = 0;
			for (int i = 0; i < filteredResult.Count; i++)
			{
				count += GetAttachedSkillCount(filteredResult[i].BaseCard, skillOwnerId);
			}
			return count;
		}

		/// <summary>
		/// Counts entries in the card's attached-skill owner id list whose base id equals
		/// skillOwnerId, so several ids that share that base id each count once.
		/// </summary>
		public static int GetAttachedSkillCount(BattleCardBase targetCard, int skillOwnerId)
		{
			var count = 0;
			var attachedIDList = targetCard.SkillApplyInformation.AttachedSkillsInfo.OwnerCardIdList;
			for (int i = 0; i < attachedIDList.Count; i++)
			{
				if (EnemyAI.GetBaseId(attachedIDList[i]) == skillOwnerId)
				{
					count++;	
				}
			}
			return count;
		}
	}
}
