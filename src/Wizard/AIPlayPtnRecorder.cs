using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>Records of the play patterns simulated, found again by the hand cards they play.</summary>
	public class AIPlayPtnRecorder
	{
		private readonly List<AISinglePlayptnRecord> _records = new List<AISinglePlayptnRecord>();

		public void AddRecord( AISinglePlayptnRecord record )
		{
			_records.Add( record );
		}

		/// <summary>The record of the pattern playing the same hand cards in the same order, or null.</summary>
		public AISinglePlayptnRecord FindMatchedPlayPtnRecord( List<int> playPtn, AIVirtualField field )
		{
			if( playPtn == null ) return null;
			var cards = playPtn.Select( i => field.AllyHandCards[i] ).ToList();
			return _records.Find( r => r.PlayedCardList.Count == cards.Count && r.PlayedCardList.Select( ( info, i ) => info.PlayedCard.IsSameCard( cards[i] ) ).All( same => same ) );
		}
	}
}
