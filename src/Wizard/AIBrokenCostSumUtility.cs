/*
 * Sums the base cost of destroyed cards that pass a filter list, reading the destroyed pile on the
 * tag owner's side. Each destroyed card is checked by the shared filtering utility, with the whole
 * pile passed as its context.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// 破壊したカードのコストの合計を取得するためのクラス
	/// </summary>
	public class AIBrokenCostSumUtility
	{

		/// <summary>
		/// フィルターに合うカードを破壊したカードリストから探し、そのコストの合計を返す
		/// </summary>
		/// <param name="field"></param>
		/// <param name="tagOwner"></param>
		/// <param name="filters"></param>
		/// <param name="playPtn"></param>
		/// <param name="situation"></param>
		/// <returns></returns>
		public static int GetBrokenCostSum( AIVirtualField field, AIVirtualCard tagOwner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation )
		{
			int costSum = 0;
			// An ally owner reads the ally destroyed pile and any other owner reads the enemy
			// pile; an empty pile gives 0.
			List<AIVirtualCard> destroyedCards = tagOwner.IsAlly ? field.CardListSet.AllyDestroyedCards : field.CardListSet.EnemyDestroyedCards;

			for ( int i = 0; i < destroyedCards.Count; i++ )
			{
				AIVirtualCard card = destroyedCards[i];
				if ( AIFilteringUtility.CheckMatchTargetFiltering( card, destroyedCards, filters, playPtn, tagOwner, situation ) )
				{
					// Base cost is summed, not any changed cost; for example, matches with base
					// costs 2 and 5 give 7.
					costSum += card.BaseCost;
				}
			}
			return costSum;
		}
	}
}
