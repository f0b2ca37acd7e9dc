namespace Wizard
{
	/// <summary>An item of the master data: the goods id it is owned under and its thumbnail's name.</summary>
	public class Item
	{
		public long UserGoodsId;
		public string thumbnail;
	}
}
