/*
 * Counts the hand cards on the tag owner's side that match the filters. First it rewrites the
 * follower filters used on the field into their card-type forms. When the first filter is ALL, the
 * field's count of virtual draws is added to the count.
 */
using System.Collections.Generic;

namespace Wizard
{

	/// <summary>
	/// 手札の枚数を取得するためのクラス
	/// </summary>
	public static class AIHandCountUtility
	{
		/// <summary>
		/// 引数に指定したフィルター条件に合致するカードの枚数を返す
		/// </summary>
		/// <param name="field"></param>
		/// <param name="filters"></param>
		/// <param name="tagOwner"></param>
		/// <param name="situation"></param>
		/// <param name="playPtn"></param>
		/// <returns></returns>
		public static int GetHandCount( AIVirtualField field, List<AIScriptTokenBase> filters, AIVirtualCard tagOwner, AISituationInfo situation, List<int> playPtn )
		{
			// The tokens are rewritten in place, so the caller's filter list keeps the card-type
			// forms afterwards.
			ReplaceIllegalFilter( filters );

			List<AIVirtualCard> hit = null;
			if ( tagOwner.IsAlly )
			{
				hit = AIFilteringUtility.MultipleFiltering( field.AllyHandCards, filters, tagOwner, playPtn, situation, true );
			}
			else
			{
				hit = AIFilteringUtility.MultipleFiltering( field.GetEnemyHandCardList(), filters, tagOwner, playPtn, situation, true );
			}

			int handCount = hit == null ? 0 : hit.Count;
			// filters[0] is read without a guard, so the list must hold at least one token.
			AIScriptArgumentToken first = filters[0] as AIScriptArgumentToken;
			if ( first != null && first.ArgumentType == AIScriptTokenArgType.ALL )
			{
				// For example, 3 matching hand cards with ALL first and 2 virtual draws give 5.
				handCount += field.VirtualDrawCount;
			}
			return handCount;
		}

		/// <summary>
		/// 場と手札で使える混用した引数を使わないように変換する
		/// </summary>
		/// <param name="filters"></param>
		private static void ReplaceIllegalFilter( List<AIScriptTokenBase> filters )
		{
			for ( int i = 0; i < filters.Count; i++ )
			{
				AIScriptArgumentToken filter = filters[i] as AIScriptArgumentToken;
				if ( filter == null ) continue;

				// Only FOLLOWER and BUFFED_FOLLOWER are mapped, and argument tokens of any other
				// type are left as they are.
				if ( filter.ArgumentType == AIScriptTokenArgType.FOLLOWER )
				{
					filter.ArgumentType = AIScriptTokenArgType.FOLLOWER_CARD_TYPE;
				}
				else if ( filter.ArgumentType == AIScriptTokenArgType.BUFFED_FOLLOWER )
				{
					filter.ArgumentType = AIScriptTokenArgType.BUFFED_FOLLOWER_CARD_TYPE;
				}
			}
		}
	}//AIHandCountUtility
}//namespace Wizard
