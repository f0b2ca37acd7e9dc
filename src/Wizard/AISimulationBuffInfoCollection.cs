/*
 * Keeps buff information per target card in two parallel lists, where the same index links a
 * target in BuffTargets to its AISimulationBuffInfo. Both lists are created together on the first
 * add and stay null until then, which Count and every lookup treat as empty. UpdateBuffInfo then
 * accumulates attack and life changes into an existing entry.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Wizard
{
	public class AISimulationBuffInfoCollection
	{
		public List<AIVirtualCard> BuffTargets
		{
			get;
			private set;
		}

		public List<AISimulationBuffInfo> BuffInfos
		{
			get;
			private set;
		}

		public int Count
		{
			get
			{
				if (BuffTargets == null || BuffInfos == null)
					return 0;
				return BuffTargets.Count;
			}
		}

		public AISimulationBuffInfoCollection()
		{
			BuffTargets = null;
			BuffInfos = null;
		}

		/// <summary>
		/// A target already present is skipped, so the first buff info added for a card is the one
		/// kept.
		/// </summary>
		public void Add(AIVirtualCard target, AISimulationBuffInfo buffInfo)
		{
			if (BuffTargets != null && BuffTargets.Contains(target))
				return;

			if (BuffTargets == null || BuffInfos == null)
			{
				BuffTargets = new List<AIVirtualCard>();
				BuffInfos = new List<AISimulationBuffInfo>();
			}

			BuffTargets.Add(target);
			BuffInfos.Add(buffInfo);
		}

		/// <summary>
		/// Appends entries without the duplicate check of the single Add, so a target may end up
		/// listed twice, and lookups by card then see only its first entry.
		/// </summary>
		public void Add(AISimulationBuffInfoCollection buffCollection)
		{
			if (buffCollection != null && buffCollection.Count > 0)
			{
				if (BuffTargets == null || BuffInfos == null)
				{
					BuffTargets = new List<AIVirtualCard>();
					BuffInfos = new List<AISimulationBuffInfo>();
				}

				for (int i = 0; i < buffCollection.Count; ++i)
				{
					BuffTargets.Add(buffCollection.BuffTargets[i]);
					BuffInfos.Add(buffCollection.BuffInfos[i]);
				}
			}
		}

		/// <summary>
		/// Example: attack 2, life 1 and isTemp true add 2 and 1 to both the total and the temp
		/// buffs, while isTemp false changes only the totals. Targets not in the collection are
		/// ignored.
		/// </summary>
		public void UpdateBuffInfo(AIVirtualCard target, int attack, int life, bool isTemp)
		{
			if (BuffTargets == null || BuffInfos == null || !BuffTargets.Contains(target))
				return;

			int index = BuffTargets.IndexOf(target);
			BuffInfos[index].TotalAttackBuff += attack;
			BuffInfos[index].TotalLifeBuff += life;
			if (isTemp)
			{
				BuffInfos[index].TempAttackBuff += attack;
				BuffInfos[index].TempLifeBuff += life;
			}
		}

		public AIVirtualCard GetBuffTarget(int index)
		{
			if (BuffTargets == null || BuffTargets.Count <= index)
				return null;
			return BuffTargets[index];
		}

		public AISimulationBuffInfo GetBuffInfo(int index)
		{
			if (BuffInfos == null || BuffInfos.Count <= index)
				return null;
			return BuffInfos[index];
		}

		public AISimulationBuffInfo GetBuffInfo(AIVirtualCard card)
		{
			if (BuffTargets == null || BuffInfos == null || !BuffTargets.Contains(card))
				return null;
			int index = BuffTargets.IndexOf(card);
			return BuffInfos[index];
		}

		public bool Contains(AIVirtualCard card)
		{
			if (BuffTargets == null)
				return false;
			return BuffTargets.Contains(card);
		}
	}
}
