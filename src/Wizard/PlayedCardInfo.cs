namespace Wizard
{
	/// <summary>A card played in a play pattern, and the card it became when played (or null).</summary>
	public class PlayedCardInfo
	{
		public AIVirtualCard PlayedCard { get; private set; }
		public AIVirtualCard TransformCard { get; private set; }

		public PlayedCardInfo( AIVirtualCard playedCard, AIVirtualCard transformCard )
		{
			PlayedCard = playedCard;
			TransformCard = transformCard;
		}
	}
}
