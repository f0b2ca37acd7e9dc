/*
 * Sums the white ritual counts of every in-play card on one side, which gives 0 for an empty side.
 */
using System.Collections.Generic;

namespace Wizard
{
	public static class AIStackCountUtility
	{
		public static int GetStackCount( AIVirtualField field, bool isAlly )
		{
			List<AIVirtualCard> cards = isAlly ? field.AllyInplayCards : field.EnemyInplayCards;
			int count = 0;
			for ( int i = 0; i < cards.Count; i++ )
			{
				count += cards[i].WhiteRitualCount;
			}
			return count;
		}
	}
}
