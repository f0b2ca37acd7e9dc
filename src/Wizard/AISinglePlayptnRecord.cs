using System.Collections.Generic;

namespace Wizard
{
	/// <summary>What one play pattern did: the cards played in pattern order and the draws made.</summary>
	public class AISinglePlayptnRecord
	{
		public List<int> PlayPtn { get; private set; }
		public List<PlayedCardInfo> PlayedCardList { get; private set; }
		public int TotalDrawCount { get; set; }

		public AISinglePlayptnRecord( List<int> playPtn )
		{
			PlayPtn = new List<int>( playPtn );
			PlayedCardList = new List<PlayedCardInfo>();
		}

		public PlayedCardInfo FindPlayedCardInfo( AIVirtualCard card )
		{
			return PlayedCardList.Find( info => info.PlayedCard.IsSameCard( card ) );
		}
	}
}
