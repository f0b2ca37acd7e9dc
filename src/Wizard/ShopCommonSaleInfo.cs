namespace Wizard
{
	/// <summary>The price of a shop product: free, or in crystals, rupies or a ticket item.</summary>
	public class ShopCommonSaleInfo
	{
		public bool isFree;
		public int? costCrystal;
		public int? costRupy;
		public int costTicketItemId;
	}
}
