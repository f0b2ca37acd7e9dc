/*
 * Holds the hand cards a play discards; a null list becomes an empty one, so the list is never
 * null.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The hand cards a play discards.</summary>
	public class AIDiscardInfo
	{
		public List<AIVirtualCard> DiscardCards { get; private set; }

		public AIDiscardInfo( List<AIVirtualCard> discardCards )
		{
			DiscardCards = discardCards ?? new List<AIVirtualCard>();
		}
	}
}
