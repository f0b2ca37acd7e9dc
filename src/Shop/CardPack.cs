namespace Shop
{
	/// <summary>One card drawn from a pack: its id, rarity, and whether it is a free pack's leader skin card.</summary>
	public class CardPack
	{
		public int card_id;
		public int rarity;
		public bool IsFreePackLeaderSkin;
	}
}
