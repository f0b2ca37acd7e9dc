/*
 * Keeps per-card activation counters for cards whose tags include activate-count tags, plus
 * per-turn Gullias flags for units. Each owner card gets an ActivateCounterCollection holding one
 * ActivateCounter per tag, identified by tag hash. Collections are added by UpdateFromVirtualField
 * and UpdateWhenSummonCardInSimulation, and removed by that resync or
 * UpdateWhenLeaveCardInSimulation. Event methods such as IncrementPlay route through
 * IncrementWithFiltering to counters whose tag type, condition and filters match, while turn-end
 * counting uses Increment. GetSkillActivateCount and IsSkillOccurred read counters selected by
 * skillOwnerId and skillIndex. ResetOnTurnStart zeroes counters according to their reset side and
 * clears the Gullias flags.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AISkillActivateCountRecorder
	{
		// ------------------------------
		private class ActivateCounter
		{
			public AIPlayTag Tag { get; private set; } // 何が起きたら加算されるかの判定タグ
			public int ActivateCount { get; private set; } // 加算数
			public int TurnMaxActivateCount { get; private set; } // 最大加算数
			public AIScriptTokenArgType ResetSideType { get; private set; } // ターンが変わったとき、リセットするか
			public int SkillOwnerId { get; private set; } // 判定対象のスキル持ち
			public int SkillIndex { get; private set; } // スキルインデックス
			public ulong Hash { get; private set; } // タグハッシュ値

			/// <summary>
			/// Tags whose arguments are not AIActivateCountTagArgument get defaults: a max of -1
			/// (uncapped), no turn reset, owner id -1 and index 0. Such a counter matches only
			/// queries that pass owner id -1 and index 0.
			/// </summary>
			public ActivateCounter(AIPlayTag tag, ulong hash)
			{
				this.ActivateCount = 0;
				this.Tag = tag;
				this.Hash = hash;

				AIActivateCountTagArgument tagArgs = tag.ArgumentExpressions as AIActivateCountTagArgument;
				if (tagArgs != null)
				{
					this.TurnMaxActivateCount = tagArgs.TurnMaxActivateCount;
					this.ResetSideType = tagArgs.ResetSideType;
					this.SkillOwnerId = tagArgs.SkillOwnerId;
					this.SkillIndex = tagArgs.SkillIndex;
				}
				else
				{
					this.TurnMaxActivateCount = -1;
					this.ResetSideType = AIScriptTokenArgType.NONE;
					this.SkillOwnerId = -1;
					this.SkillIndex = 0;
				}
			}

			/// <summary>
			/// Copies the current count as well, so a clone continues from the same value; the Tag
			/// reference is shared.
			/// </summary>
			public ActivateCounter(ActivateCounter original)
			{
				this.ActivateCount = original.ActivateCount;
				this.Tag = original.Tag;
				this.TurnMaxActivateCount = original.TurnMaxActivateCount;
				this.ResetSideType = original.ResetSideType;
				this.SkillOwnerId = original.SkillOwnerId;
				this.SkillIndex = original.SkillIndex;
				this.Hash = original.Hash;
			}

			/// <summary>
			/// Counting stops at TurnMaxActivateCount unless the max is -1. With a max of 2, the
			/// count goes 0, 1, 2 and then stays at 2.
			/// </summary>
			public void Increment()
			{
				if (this.TurnMaxActivateCount != -1 && this.ActivateCount >= this.TurnMaxActivateCount)
				{
					return;
				}
				this.ActivateCount++;
			}

			public void Reset()
			{
				this.ActivateCount = 0;
			}

			/// <summary>
			/// Uncapped counters never report occurred, whatever their count. A capped counter
			/// reports occurred once its count reaches the max, so a max of 0 reports it from the
			/// start.
			/// </summary>
			public bool IsOccurred()
			{
				if (this.TurnMaxActivateCount == -1)
				{
					return false;
				}
				return this.ActivateCount >= this.TurnMaxActivateCount;
			}

			/// <summary>
			/// テストに使用
			/// </summary>
			/// <param name="counter"></param>
			public void Validate (AISkillActivateCountRecorder.ActivateCounter counter)
			{
				// フィールド全体比較だけで必要充分だと思うので何もしない
			}
		}
		// ------------------------------

		// ------------------------------
		class ActivateCounterCollection
		{
			public AIVirtualCard OwnerCard { get; private set; } // 判定タグを保持しているカード
			public List<ActivateCounter> ActivateCounterList { get; private set; } // 判定タグと加算数

			public ActivateCounterCollection(AIVirtualCard owner)
			{
				this.OwnerCard = owner;
				this.ActivateCounterList = new List<ActivateCounter>();
			}

			// コンストラクタ
			public ActivateCounterCollection(ActivateCounterCollection original)
			{
				this.OwnerCard = original.OwnerCard; // コピーすると正しい自カードではなくなるので、不完全にはなるがそのまま入れる
				// Each counter is copied into a new object, so incrementing the clone leaves the
				// original's counts unchanged.
				this.ActivateCounterList = new List<ActivateCounter>();
				for (int i = 0; i < original.ActivateCounterList.Count; ++i)
				{
					this.ActivateCounterList.Add(new ActivateCounter(original.ActivateCounterList[i]));
				}
			}

			public void UpdateOwnerCard(AIVirtualCard newOwner)
			{
				this.OwnerCard = newOwner;
			}
			
			/// <summary>
			/// テストに使用
			/// </summary>
			/// <param name="collection"></param>
			public void Validate (AISkillActivateCountRecorder.ActivateCounterCollection collection)
			{
				if (this.ActivateCounterList.Count == collection.ActivateCounterList.Count)
				{
					for (int i = 0; i < this.ActivateCounterList.Count; i++)
					{
						this.ActivateCounterList [i].Validate(collection.ActivateCounterList [i]);
					}
				}
			}

		}
		// ------------------------------

		// ------------------------------
		class GulliasSkillChecker
		{
			/// <summary>
			/// Per-unit flag that is set by Activated and cleared by Reset.
			/// </summary>
			public AIVirtualCard Card { get; private set; }
			public bool IsBeenOnceActivatedThisTurn { get; private set; }

			public GulliasSkillChecker(AIVirtualCard card)
			{
				this.Card = card;
				this.IsBeenOnceActivatedThisTurn = false;
			}

			public void Activated()
			{
				this.IsBeenOnceActivatedThisTurn = true;
			}

			public void Reset()
			{
				this.IsBeenOnceActivatedThisTurn = false;
			}
		}

		public class GulliasSkillCollection
		{
			List<GulliasSkillChecker> _checkTargetList = new List<GulliasSkillChecker>();

			/// <summary>
			/// Rebuilding through TargetGulliasSkillActivated re-applies its filter, so entries
			/// whose card is no longer a unit on the field at clone time are dropped from the
			/// clone.
			/// </summary>
			public GulliasSkillCollection Clone()
			{
				GulliasSkillCollection clone = new GulliasSkillCollection();

				for (int i = 0; i < this._checkTargetList.Count; i++)
				{
					GulliasSkillChecker checker = this._checkTargetList[i];
					clone.TargetGulliasSkillActivated(checker.Card, checker.IsBeenOnceActivatedThisTurn);
				}

				return clone;
			}

			/// <summary>
			/// Only units on the field are tracked. An existing entry, matched by IsSameCard, has
			/// its flag set or cleared. Otherwise a new entry is appended, even when isActivated is
			/// false, in which case its flag starts cleared.
			/// </summary>
			public void TargetGulliasSkillActivated(AIVirtualCard target, bool isActivated)
			{
				if (!target.IsUnit || !target.IsOnField)
				{
					return;
				}

				for (int i = 0; i < this._checkTargetList.Count; i++)
				{
					GulliasSkillChecker checker = this._checkTargetList[i];
					if (checker.Card.IsSameCard(target))
					{
						if (isActivated)
						{
							checker.Activated();
						}
						else
						{
							checker.Reset();
						}

						return;
					}
				}

				GulliasSkillChecker newChecker = new GulliasSkillChecker(target);
				if (isActivated)
				{
					newChecker.Activated();
				}
				this._checkTargetList.Add(newChecker);
			}

			public void AllReset()
			{
				for (int i = 0; i < this._checkTargetList.Count; i++)
				{
					this._checkTargetList[i].Reset();
				}
			}

			/// <summary>
			/// Cards with no entry report false.
			/// </summary>
			public bool IsTargetCardActivatedSkill(AIVirtualCard target)
			{
				for (int i = 0; i < this._checkTargetList.Count; i++)
				{
					GulliasSkillChecker checker = this._checkTargetList[i];

					if (checker.Card.IsSameCard(target))
					{
						return checker.IsBeenOnceActivatedThisTurn;
					}
				}

				return false;
			}

		}
		// ------------------------------

		List<ActivateCounterCollection> _activateCounterTable = new List<ActivateCounterCollection>();

		/// <summary>
		/// Cleared at every turn start by ResetOnTurnStart, whichever side's turn begins.
		/// </summary>
		public GulliasSkillCollection GulliasSkillCheckedList = new GulliasSkillCollection();

		public AISkillActivateCountRecorder()
		{

		}

		/// <summary>
		/// 複製生成する
		/// </summary>
		/// <returns></returns>
		public AISkillActivateCountRecorder Clone()
		{
			// Counter collections are copied, but their OwnerCard references are shared with the
			// original.
			var clone = new AISkillActivateCountRecorder();
			for (int i = 0; i < this._activateCounterTable.Count; ++i)
			{
				clone._activateCounterTable.Add(new ActivateCounterCollection(this._activateCounterTable[i]));
			}
			clone.GulliasSkillCheckedList = this.GulliasSkillCheckedList.Clone();
			return clone;
		}

		/// <summary>
		/// 根本のInitializableGameの再構築時に合わせて、このクラスも再構築する
		/// </summary>
		/// <param name="field"></param>
		public void UpdateFromVirtualField(AIVirtualField field)
		{
			// Stale entries are pruned before the loop below. Collections for cards that have left
			// or lost their tags are removed, and counters whose tag hash is gone are dropped;
			// only then are new tags added.
			RemoveNoneExistsOnFileld(field);

			// field内でタグ持っているものをチェックして追加していく
			for (int i = 0; i < field.CardListSet.AllReferableCards.Count; ++i)
			{
				var card = field.CardListSet.AllReferableCards[i];

				var tagCollectionCont = card.TagCollectionContainer.ActivateCountTags;

				if (tagCollectionCont != null)
				{
					var activateCounterCollection = GetActivateCounterCollectionFromOwner(card);

					// すでにリストがあるのであれば更新する
					if (activateCounterCollection != null)
					{
                        // 区別のために無条件に更新
                        activateCounterCollection.UpdateOwnerCard(new AIVirtualCard(card, card.SelfField));
						// Existing counters keep their counts; only tags not yet tracked by hash
						// are appended.
						UpdateRegistedActivateCounterCollection(activateCounterCollection, tagCollectionCont);
					}
					else
					{
						// A card seen for the first time gets a fresh collection with zeroed
						// counters.
						RegistActivateCounterOneCard(card, tagCollectionCont);
					}
				}
			}
		}

		/// <summary>
		/// シミュレーション実行中に召喚が行われた時にも、このクラスが再構築する必要がある
		/// </summary>
		/// <param name="card"></param>
		public void UpdateWhenSummonCardInSimulation(AIVirtualCard card)
		{
			// 前回から継続して存在して、状態に変化が起きた物には使わない
			var tagCollectionCont = card.TagCollectionContainer.ActivateCountTags;
			// Cards without activate-count tags are never registered.
			if (tagCollectionCont == null)
			{
				return;
			}
			RegistActivateCounterOneCard(card, tagCollectionCont);
		}

		/// <summary>
		/// シミュレーション実行中に去るのが行われた時にも、このクラスが再構築する必要がある
		/// </summary>
		/// <param name="card"></param>
		public void UpdateWhenLeaveCardInSimulation(AIVirtualCard card)
		{
			// Only the first collection whose owner matches by IsSameCard is removed.
			ActivateCounterCollection activateCounterCollection = GetActivateCounterCollectionFromOwner(card);
			if (activateCounterCollection != null)
			{
				_activateCounterTable.Remove(activateCounterCollection);
			}
		}

        /// <summary>
        /// 判定関数が所持している可能性のある状態から、すでに Collection として存在しているものと
        /// 存在していないものを再統合して再構築する
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="activateCountTags"></param>
		void UpdateRegistedActivateCounterCollection(ActivateCounterCollection collection, ActivateCountTagCollection activateCountTags)
		{
			// Tag indexes to add are collected first, so the new counters are not scanned against
			// the remaining tags in the same pass. While the owner is in hand, only turn-end and
			// BuffActivateCounnt tags are added. Other tags are picked up by a later update once
			// the owner has left the hand.
			List<int> addCounterIndex = null;
			for (int tagIndex = 0; tagIndex < activateCountTags.TagList.Count; ++tagIndex)
			{
				bool isAdd = true;
				var tag = activateCountTags.TagList[tagIndex];
				for (int i = 0; i < collection.ActivateCounterList.Count; ++i)
				{
					if (collection.ActivateCounterList[i].Hash == activateCountTags.GetTagHash(tagIndex))
					{
						isAdd = false;
						break;
					}
				}
				if (isAdd)
				{
                    // オーナーが手札の、この判定が無いと。任意のターン経過とか、バフカウントまで
                    if (tag.Type == AIPlayTagType.TurnEndActivateCount || // 任意のターン経過
                        tag.Type == AIPlayTagType.BuffActivateCounnt || // バフカウント
                        !collection.OwnerCard.IsInHand) // 戦場に出ていないと計算を始めないカウント
                    {
                        addCounterIndex = AIParamQuery.AddElementToList(tagIndex, addCounterIndex, false);
                    }
				}
			}

			if (addCounterIndex != null)
			{
				for (int i = 0; i < addCounterIndex.Count; ++i)
				{
					var index = addCounterIndex[i];
					collection.ActivateCounterList.Add(new ActivateCounter(activateCountTags.TagList[index], activateCountTags.GetTagHash(index)));
				}
			}
		}

		void RegistActivateCounterOneCard(AIVirtualCard owner, ActivateCountTagCollection activateCountTags)
		{
            // The stored owner is a new AIVirtualCard built from the card and its SelfField, not
            // the passed reference. The collection is added even if every tag was filtered out for
            // a hand card, so later updates find it and fill in the remaining counters.
            var collection = new ActivateCounterCollection(new AIVirtualCard(owner, owner.SelfField));
			for (int tagIndex = 0; tagIndex < activateCountTags.TagList.Count; ++tagIndex)
			{
				var tag = activateCountTags.TagList[tagIndex];

				// オーナーが手札の、この判定が無いと。任意のターン経過とか、バフカウントまで
                if (owner.IsInHand == false ||
					// 任意のターン経過
					tag.Type == AIPlayTagType.TurnEndActivateCount ||
					// バフカウント
					tag.Type == AIPlayTagType.BuffActivateCounnt)
				{
					collection.ActivateCounterList.Add(new ActivateCounter(tag, activateCountTags.GetTagHash(tagIndex)));
				}
			}
			this._activateCounterTable.Add(collection);
		}

		/// <summary>
		/// 登録されているが、現在のフィールドから消失しているカードのカウントを削除
		/// </summary>
		/// <param name="field"></param>
		void RemoveNoneExistsOnFileld(AIVirtualField field)
		{
			if (_activateCounterTable.Count <= 0)
			{
				return;
			}

			// Despite its name, this list gathers collections to remove: those whose owner is no
			// longer among the referable cards, or whose owner now has no activate-count tags.
			// Removal waits until after the loop so the loop's indexes stay valid.
			List<ActivateCounterCollection> onField = null;
			
			for (int i = 0; i < _activateCounterTable.Count; ++i)
			{
				var activateCounterCollection = _activateCounterTable[i];
				var cardOnField = AIFieldDifferenceDetector.FindSameCardFromList<AIVirtualCard>(activateCounterCollection.OwnerCard, field.CardListSet.AllReferableCards);
				if (cardOnField != null)
				{
					// タグが取り除かれているのであれば、削除する
					if (cardOnField.TagCollectionContainer.ActivateCountTags == null)
					{
						onField = AIParamQuery.AddElementToList(activateCounterCollection, onField, false);
					}
					// タグが残っている場合は現在Fieldに存在するタグのみ残す
					else
					{
						// The owner is still present with tags, so only counters whose tag hash is
						// no longer registered are dropped.
						RemoveAllRemovedSkillCounter(activateCounterCollection, cardOnField.TagCollectionContainer.ActivateCountTags);
					}
				}
				else
				{
					onField = AIParamQuery.AddElementToList(activateCounterCollection, onField, false);
				}
			}

			if (onField != null)
			{
				for (int i = 0; i < onField.Count; ++i)
				{
					_activateCounterTable.Remove(onField[i]);
				}
			}
		}

		void RemoveAllRemovedSkillCounter(ActivateCounterCollection collection, ActivateCountTagCollection activateCountTags)
		{
			// Counters are gathered first and removed after the scan, so removal does not shift
			// the indexes being iterated.
			List<ActivateCounter> rerase = null;
			for (int i = 0; i < collection.ActivateCounterList.Count; ++i)
			{
				var counter = collection.ActivateCounterList[i];
				if (activateCountTags.IsRegistedTagHash(counter.Hash) == false)
				{
					rerase = AIParamQuery.AddElementToList(counter, rerase, false);
				}
			}
			if (rerase != null)
			{
				for (int i = 0; i < rerase.Count; ++i)
				{
					collection.ActivateCounterList.Remove(rerase[i]);
				}
			}
		}
		
		/// <summary>
		/// Returns the first collection whose owner matches by IsSameCard, or null.
		/// </summary>
		ActivateCounterCollection GetActivateCounterCollectionFromOwner(AIVirtualCard card)
		{
			if (_activateCounterTable.Count <= 0)
			{
				return null;
			}
            for (int i = 0; i < this._activateCounterTable.Count; ++i)
            {
                if (this._activateCounterTable[i].OwnerCard.IsSameCard(card))
                {
                    return this._activateCounterTable[i];
                }
            }
            return null;
		}
		
		/// <summary>
		/// IDと回数を取得する
		/// </summary>
		/// <param name="tagOwner"></param>
		/// <param name="filters"></param>
		/// <param name="playPtn"></param>
		/// <param name="situation"></param>
		/// <param name="skillOwnerId"></param>
		/// <param name="skillIndex"></param>
		/// <returns></returns>
		public int GetSkillActivateCount(AIVirtualCard tagOwner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, int skillOwnerId, int skillIndex)
		{
			// Sums the counts of every counter with the given skillOwnerId and skillIndex across
			// all owners that pass the filters. For example, two matching owners whose counters
			// hold 1 and 2 give 3.
			int count = 0;
            for (int i = 0; i < this._activateCounterTable.Count; ++i)
            {
                var collection = this._activateCounterTable[i];
                // スキルオーナーカードに対して、式で指定された条件を満たしているか? (対象の絞り込み)
                if (AIFilteringUtility.CheckMatchTargetFiltering(collection.OwnerCard, null, filters, playPtn, tagOwner, situation))
                {
                    var list = collection.ActivateCounterList;
                    for (int j = 0; j < list.Count; ++j)
                    {
                        var ac = list[j];

                        // 参照カウンタが指す式の上での skillOwnerId と skillIndex が一致しているかどうか
                        if (ac.SkillOwnerId == skillOwnerId && ac.SkillIndex == skillIndex)
                        {
                            count += ac.ActivateCount;
                        }
                    }
                }
            }
            return count;
		}

		/// <summary>
		/// 指定されているスキル(skillOwnerIdとskillIndex)が発生しているかどうか
		/// また、指定した対象が指定した式の条件を満たしているかどうか
		/// </summary>
		/// <returns></returns>
		public bool IsSkillOccurred(AIVirtualCard tagOwner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, int skillOwnerId, int skillIndex)
		{
			// Returns true only if at least one counter matches and every matching counter on
			// filtered owners has occurred. The first matching counter that has not occurred
			// returns false at once, and no match at all also gives false.
			bool isEnabled = false;
		    for (int i = 0; i < this._activateCounterTable.Count; ++i)
		    {
		        var collection = this._activateCounterTable[i];

		        // スキルオーナーカードに対して、式で指定された条件を満たしているか? (対象の絞り込み)
		        if (AIFilteringUtility.CheckMatchTargetFiltering(collection.OwnerCard, null, filters, playPtn, tagOwner, situation))
		        {
		            var list = collection.ActivateCounterList;
		            for (int j = 0; j < list.Count; ++j)
		            {
		                var ac = list[j];

		                // 参照カウンタが指す式の上での skillOwnerId と skillIndex が一致しているかどうか
		                if (ac.SkillOwnerId == skillOwnerId && ac.SkillIndex == skillIndex)
		                {
		                    if (ac.IsOccurred() == false)
		                    {
		                        return false;
		                    }
		                    isEnabled = true;
		                }
		            }
		        }
		    }

		    return isEnabled;
		}

		/// <summary>
		/// AIParamQuery用
		/// 引数の数などのエラーチェック
		/// </summary>
		/// <param name="argList"></param>
		/// <returns></returns>
		public bool CheckActivateCounterFilteringArgument(List<AIScriptTokenBase> argList,
														    out List<AIScriptTokenBase> filters,
															out int skillOwnerId, out int skillIndex)
		{
			// Outputs are set to defaults first, so a false return leaves filters null, owner id
			// -1 and index 0.
			filters = null;
			skillOwnerId = -1;
			skillIndex = 0;

			// Expects a numeric skill index first and an ID token for the owner second. Both are
			// removed from the caller's list, and the remainder, reversed, becomes the filters.
			// The same list object is returned, so the caller's list is consumed.
			AIScriptNumericToken indexToken = argList[0] as AIScriptNumericToken;
			if (indexToken == null)
			{
				return false;
			}
			// The numeric value is truncated toward zero by the int cast.
			skillIndex = (int)indexToken.Value;
			argList.RemoveAt(0);


			AIScriptIDToken ownerToken = argList [0] as AIScriptIDToken;
			if (ownerToken == null)
			{
				return false;
			}
			skillOwnerId = ownerToken.ID;
			argList.RemoveAt(0);
		    argList.Reverse();
		    filters = argList;
			return true;
		}

		/// <summary>
		/// あるカードが発動したタグのカウントを加算していく
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="activateCountType"></param>
		private void Increment(ActivateCounterCollection collection, AIPlayTagType activateCountType)
		{
			// チェックに使用するFieldはPlayされたカードと同じFieldを使用する
			var selfCardField = collection.OwnerCard.SelfField;
			for (int i = 0; i < collection.ActivateCounterList.Count; ++i)
			{
				var checker = collection.ActivateCounterList[i];
				if (checker.Tag.Type == activateCountType && checker.Tag.CheckCondition(collection.OwnerCard, selfCardField.BestPlayPtn, selfCardField, null))
				{
					checker.Increment();
				}
			}
		}
	
		/// <summary>
		/// 指定した対象の filters の条件を満たしているか
		/// </summary>
		/// <param name="triggerCard"></param>
		/// <param name="playPtn"></param>
		/// <param name="activateType"></param>
		private void IncrementWithFiltering (AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situationInfo, AIPlayTagType activateType)
        {
			// A null trigger card counts nothing.
			if (triggerCard == null)
			{
				return;
			}

			for (int i = 0; i < this._activateCounterTable.Count; i++)
			{
				ActivateCounterCollection collection = this._activateCounterTable [i];
                IncrementActivateCountCollectionWithFiltering(collection, triggerCard, playPtn, situationInfo, activateType);
			}
        }

		/// <summary>
		/// 指定した対象の filters の条件を満たしているか
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="triggerCard"></param>
		/// <param name="playPtn"></param>
		/// <param name="activateType"></param>
		private void IncrementActivateCountCollectionWithFiltering (ActivateCounterCollection collection, AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situation, AIPlayTagType activateType)
		{
			// チェックに使用するFieldはPlayされたカードと同じFieldを使用する
			var selfCardField = triggerCard.SelfField;
			// A counter is incremented only when all four checks pass. Its tag arguments must be
			// AIFilteringActivateCountArgument, so counters with other argument types are never
			// incremented here. The trigger card is the target being filtered, and the collection
			// owner stands as the tag owner.
			for (int i = 0; i < collection.ActivateCounterList.Count; ++i)
			{
				var activateCounter = collection.ActivateCounterList[i];

				var argFiltering = activateCounter.Tag.ArgumentExpressions as AIFilteringActivateCountArgument;

				if (argFiltering != null &&
					activateCounter.Tag.Type == activateType &&
					activateCounter.Tag.CheckCondition(collection.OwnerCard, selfCardField.BestPlayPtn, selfCardField, situation) &&
					AIFilteringUtility.CheckMatchTargetFiltering(triggerCard, null, argFiltering.Filters, playPtn, collection.OwnerCard, situation))
				{
					activateCounter.Increment();
				}
			}
		}

		public void IncrementPlay(AIVirtualCard playedCard, List<int> playPtn)
		{
			IncrementWithFiltering (playedCard, playPtn, null, AIPlayTagType.PlayActivateCount);
		}
		
		public void IncrementAttack(AISituationInfo situation)
		{
			// Only ally attack situations are counted, with the attacking actor as the trigger.
			if (situation.ActionType != AIActionType.ALLY_ATTACK)
			{
				return;
			}
			IncrementWithFiltering (situation.Actor, situation.Actor.SelfField.BestPlayPtn, situation, AIPlayTagType.AttackActivateCount);
		}

        public void IncrementEvolution (AISituationInfo situation, AIVirtualCard evolver, List<int> playPtn)
        {
			IncrementWithFiltering (evolver, playPtn, situation, AIPlayTagType.EvoActivateCount);
		}

		public void IncrementClash(AIVirtualCard clashCard, AISituationInfo situation)
		{
			// Clashes are likewise counted only in ally attack situations.
			if (situation.ActionType != AIActionType.ALLY_ATTACK)
			{
				return;
			}
			IncrementWithFiltering (clashCard, clashCard.SelfField.BestPlayPtn, situation, AIPlayTagType.ClashActivateCount);
		}

		public void IncrementBreak(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situationInfo = null)
        {
			IncrementWithFiltering (triggerCard, playPtn, situationInfo, AIPlayTagType.BreakActivateCount);
		}

		public void IncrementBanish(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situationInfo = null)
        {
			IncrementWithFiltering (triggerCard, playPtn, situationInfo, AIPlayTagType.BanishActivateCount);
		}

		public void IncrementDamaged(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situation = null)
		{
			IncrementWithFiltering (triggerCard, playPtn, situation, AIPlayTagType.DamagedActivateCount);
		}

		public void IncrementBuff(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situation = null)
		{
			IncrementWithFiltering(triggerCard, playPtn, situation, AIPlayTagType.BuffActivateCounnt);
		}

		public void IncrementHeal(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situation = null)
		{
			IncrementWithFiltering(triggerCard, playPtn, situation, AIPlayTagType.HealActivateCount);
		}
		
		public void IncrementNecromance(AIVirtualCard triggerCard, List<int> playPtn, AISituationInfo situation = null)
		{
			IncrementWithFiltering(triggerCard, playPtn, situation, AIPlayTagType.NecromanceActivateCount);
		}

		
        /// <summary>
		/// ターン終了時、ターン側のカードのカウントを加算する
		/// </summary>
		/// <param name="isAlly"></param>
		public void IncrementAllTurnEnd(bool isAlly)
		{
			// Only owners on the side whose turn is ending are counted.
			for (int i = 0; i < _activateCounterTable.Count; ++i)
			{
				// 敵か自分のターンなのか
				if (_activateCounterTable[i].OwnerCard.IsAlly == isAlly)
				{
					Increment(_activateCounterTable[i], AIPlayTagType.TurnEndActivateCount);
				}
			}
		}
		
		public void IncrementTurnEnd(AIVirtualCard ownerCard, bool isAllyTurn)
		{
			// Counts a single owner, and only when that owner's side matches the side whose turn
			// is ending.
			for (int i = 0; i < _activateCounterTable.Count; ++i)
			{
				// 敵か自分のターンなのか
				if (_activateCounterTable [i].OwnerCard.IsSameCard(ownerCard) &&
					_activateCounterTable [i].OwnerCard.IsAlly == isAllyTurn)
				{
					Increment(_activateCounterTable[i], AIPlayTagType.TurnEndActivateCount);
				}
			}
		}

		/// <summary>
		/// ターンが変わるとき、状態をリセットする
		/// </summary>
		/// <param name="isAllyTurn"></param>
		public void ResetOnTurnStart(bool isAllyTurn)
		{
			for (int i = 0; i < _activateCounterTable.Count; ++i)
			{
				var activateCollection = _activateCounterTable[i];
				// True when the owner belongs to the side whose turn is starting. ALLY counters
				// reset at the start of their owner's own turn, OPPONENT counters at the other
				// side's turn, BOTH at every turn and NONE never. For example, an enemy owner at
				// the start of the ally turn resets only its OPPONENT and BOTH counters.
				bool isAlly = activateCollection.OwnerCard.IsAlly == isAllyTurn;
				for (int j = 0; j < activateCollection.ActivateCounterList.Count; ++j)
				{
					var counter = activateCollection.ActivateCounterList[j];
					// リセット指定が付いている
					if (counter.ResetSideType != AIScriptTokenArgType.NONE)
					{
						// リセットタイプがBOTH
						if (counter.ResetSideType == AIScriptTokenArgType.BOTH)
						{
							counter.Reset();
						}
						// リセットタイプがALLY かつ 自分のターン、またはOPPONENTかつ敵のターン
						else if ((isAlly && counter.ResetSideType == AIScriptTokenArgType.ALLY) || (!isAlly && counter.ResetSideType == AIScriptTokenArgType.OPPONENT))
						{
							counter.Reset();
						}
					}
				}
			}

			GulliasSkillCheckedList.AllReset();
		}
		
		/// <summary>
		/// テストに使用
		/// </summary>
		/// <param name="activateCountRecorder"></param>
		public void Validate (AISkillActivateCountRecorder activateCountRecorder)
		{
			if (this._activateCounterTable.Count == activateCountRecorder._activateCounterTable.Count)
			{
				for (int i = 0; i < this._activateCounterTable.Count; i++)
				{
					this._activateCounterTable [i].Validate(activateCountRecorder._activateCounterTable [i]);
				}
			}
		}

	}
}
