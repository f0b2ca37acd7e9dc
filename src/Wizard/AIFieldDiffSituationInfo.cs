/*
 * Records the differences found between two field states for the AI. It tracks cards that entered
 * play with their play index and cards that left play. It also tracks per-card changes in buff,
 * damage and heal counts, fusion count changes for hand cards, skill hash changes, and cards whose
 * GulliasSkill was activated. Each list property starts null and is filled only through its Add
 * method, which hands the current list to AIParamQuery.AddElementToList and stores what it
 * returns. CardSkillHashDiff pairs one card with the skill hashes it gained and lost.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Wizard
{
	public class AIFieldDiffSituationInfo : AISituationInfo
	{
		public List<Tuple<AIVirtualCard, int>> NewAddedInplayCardsWithInplayIndex
		{
			get;
			private set;
		}
		public List<AIVirtualCard> NewLeftInplayCardList
		{
			get;
			private set;
		}
		public List<Tuple<AIVirtualCard, int>> BuffCountChangedInplayCardList
		{
			get;
			private set;
		}
		public List<Tuple<AIVirtualCard, int>> DamagedCountChangedInplayCardList
		{
			get;
			private set;
		}
		public List<Tuple<AIVirtualCard, int>> HealCountChangedInplayCardList
		{
			get;
			private set;
		}
		public List<Tuple<AIVirtualCard, int>> FusionCountIncreasedHandCardList
		{
			get;
			private set;
		}
		public List<CardSkillHashDiff> SkillChangedCardList
		{
			get;
			private set;
		}
		public List<AIVirtualCard> GulliasSkillActivatedCardList
		{
			get;
			private set;
		}

		/// <summary>
		/// Passes no actor, an UNKNOWN operation type and no target set to the base, so the diff
		/// carries no acting card or targets of its own.
		/// </summary>
		public AIFieldDiffSituationInfo() : base(null, AIOperationType.UNKNOWN, null)
		{

		}

		/// <summary>
		/// The int stored with the card is its index in play, not a count difference as in the
		/// other tuple lists.
		/// </summary>
		public void AddNewInplayCard(AIVirtualCard card, int index)
		{
			var tuple = new Tuple<AIVirtualCard, int>(card, index);
			NewAddedInplayCardsWithInplayIndex = AIParamQuery.AddElementToList<Tuple<AIVirtualCard, int> >(tuple, NewAddedInplayCardsWithInplayIndex);
		}

		public void AddNewLeftCard(AIVirtualCard card)
		{
			NewLeftInplayCardList = AIParamQuery.AddElementToList<AIVirtualCard>(card, NewLeftInplayCardList);
		}

		public void AddBuffCountChangedInplayCard(AIVirtualCard card, int diff)
		{
			var tuple = new Tuple<AIVirtualCard, int>(card, diff);
			BuffCountChangedInplayCardList = AIParamQuery.AddElementToList<Tuple<AIVirtualCard, int>>(tuple, BuffCountChangedInplayCardList);
		}

		public void AddDamagedCountChangedInplayCard(AIVirtualCard card, int diff)
		{
			var tuple = new Tuple<AIVirtualCard, int>(card, diff);
			DamagedCountChangedInplayCardList = AIParamQuery.AddElementToList<Tuple<AIVirtualCard, int> >(tuple, DamagedCountChangedInplayCardList);
		}

		public void AddHealCountChangedInplayCard(AIVirtualCard card, int diff)
		{
			var tuple = new Tuple<AIVirtualCard, int>(card, diff);
			HealCountChangedInplayCardList = AIParamQuery.AddElementToList<Tuple<AIVirtualCard, int>>(tuple, HealCountChangedInplayCardList);
		}

		/// <summary>
		/// The tuple goes into FusionCountIncreasedHandCardList, and diff is stored as given,
		/// whatever its sign.
		/// </summary>
		public void AddFusionCountChangedHandCard(AIVirtualCard card, int diff)
		{
			var tuple = new Tuple<AIVirtualCard, int>(card, diff);
			FusionCountIncreasedHandCardList = AIParamQuery.AddElementToList<Tuple<AIVirtualCard, int>>(tuple, FusionCountIncreasedHandCardList);
		}

		public void AddSkillChangedCard(CardSkillHashDiff diff)
		{
			SkillChangedCardList = AIParamQuery.AddElementToList<CardSkillHashDiff>(diff, SkillChangedCardList);
		}

		public void AddGulliasSkillActivatedCard(AIVirtualCard card)
		{
			GulliasSkillActivatedCardList = AIParamQuery.AddElementToList<AIVirtualCard>(card, GulliasSkillActivatedCardList);
		}
	}

	public class CardSkillHashDiff
	{
		public AIVirtualCard Card;
		public List<string> NewAddedSkillHashList;
		public List<string> LostSkillHashList;

		public CardSkillHashDiff(AIVirtualCard card, List<string> newAddedList, List<string> lostList)
		{
			Card = card;
			NewAddedSkillHashList = newAddedList;
			LostSkillHashList = lostList;
		}

		/// <summary>
		/// Checks only the added list, so a hash found only in LostSkillHashList gives false.
		/// </summary>
		public bool IsSkillNewAdded(string hash)
		{
			return NewAddedSkillHashList.Contains(hash);
		}
	}
}
