namespace DeckBuilder
{
	/// <summary>A deck read from a deck code: its class, sub class (10 for none) and cards.</summary>
	public class GetDeckDataFromCode
	{
		public int ClanId;
		public int SubClanId;
		public int[] CardIds = new int[0];
	}
}
