/*
 * Counts the attached tags with a given ID on cards that pass the filters, taken from the class
 * and in-play cards of both sides. The counts are summed card by card.
 */
using System.Collections.Generic;
using System;

namespace Wizard
{
	public static class AITagCountFromIdUtility
	{
		public static int GetTagCountFromId( AIVirtualCard tagOwner, int id, List<AIScriptTokenBase> filters, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			List<AIVirtualCard> hit = AIFilteringUtility.MultipleFiltering( field.CardListSet.BothClassAndInplayCards, filters, tagOwner, playPtn, situation, true );
			if ( hit == null || hit.Count <= 0 ) return 0;

			int count = 0;
			for ( int i = 0; i < hit.Count; i++ )
			{
				// For example, two matching cards holding 1 and 3 such tags give 4.
				count += GetAttachedTagCount( hit[i], id );
			}
			return count;
		}

		private static int GetAttachedTagCount( AIVirtualCard card, int id )
		{
			AIAttachedTagCollection collection = card.TagCollectionContainer.AttachedTags;
			// A card without an attached-tag collection adds 0.
			return ( collection == null ) ? 0 : collection.GetAttachedTagCountFromId( id );
		}

	}
}
