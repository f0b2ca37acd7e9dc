/*
 * Decides whether at least a minimum number of cards that match the filters could be chosen as
 * skill targets. Forced-target rules are applied before the count is compared.
 */
using System.Collections.Generic;
using System;

namespace Wizard
{

	/// <summary>
	/// 選択可能なカードが存在しているか判定するためのクラス
	/// </summary>
	public static class AIIsSelectableUtility
	{

		/// <summary>
		/// 指定したフィルター条件に合致するカードが選択可能状態にあるか判定する
		/// </summary>
		/// <param name="filters"></param>
		/// <param name="minSelectableCount"></param>
		/// <param name="owner"></param>
		/// <param name="field"></param>
		/// <param name="playPtn"></param>
		/// <param name="situation"></param>
		/// <returns></returns>
		public static bool IsSelectable( List<AIScriptTokenBase> filters, float minSelectableCount, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			List<AIVirtualCard> candidates = AIFilteringUtility.MultipleFiltering( field.CardListSet.AllReferableCards, filters, owner, playPtn, situation, true );
			// Opposing cards that cannot be chosen by skills are dropped, and the owner's own side
			// keeps such cards.
			candidates.RemoveAll( ( card ) => card.IsAlly != owner.IsAlly && card.CantBeFocusedSkill );

			candidates = AITargetSelectFilteringUtility.SelectCandidatesWithForceTargeting( candidates, owner, playPtn ); // 死守カードがいるなら死守カードのみ選択対象
			// The minimum is a float, so for example 1.5 needs at least 2 candidates.
			return ( candidates == null || candidates.Count < minSelectableCount ) ? false : true;
		}
	}
}
