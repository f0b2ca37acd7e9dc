/*
 * Returns the life or the attack of the first referable card that passes the filters, or 0 when
 * none pass.
 */
using System.Collections.Generic;
using System;

namespace Wizard
{
	/// <summary>
	/// カードのステータスを取得するためのクラス
	/// </summary>
	public static class AIGetStatusUtility
	{
		/// <summary>
		///指定条件に合致するカードを検索し、そのライフを返す
		/// </summary>
		public static int GetLife( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, List<AIScriptTokenBase> filters )
		{
			// Only the first hit is read, so when several cards match, the result depends on the
			// order of the referable list after filtering.
			List<AIVirtualCard> hit = AIFilteringUtility.MultipleFiltering( field.CardListSet.AllReferableCards, filters, tagOwner, playPtn, situation, false );
			if ( hit == null || hit.Count <= 0 ) return 0;
			// For example, if hits A (life 3) and B (life 7) come back in that order, 3 is
			// returned.
			return hit[0].Life;
		}

		/// <summary>
		///指定条件に合致するカードを検索し、その攻撃力を返す
		/// </summary>
		public static int GetAttack( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, List<AIScriptTokenBase> filters )
		{
			List<AIVirtualCard> hit = AIFilteringUtility.MultipleFiltering( field.CardListSet.AllReferableCards, filters, tagOwner, playPtn, situation, false );
			if ( hit == null || hit.Count <= 0 ) return 0;
			return hit[0].Attack;
		}
	}//AIGetStatusUtility
}
