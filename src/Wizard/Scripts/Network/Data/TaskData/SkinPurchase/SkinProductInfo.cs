namespace Wizard.Scripts.Network.Data.TaskData.SkinPurchase
{
	/// <summary>A leader skin on sale: the product, the skin it sells and its price.</summary>
	public class SkinProductInfo
	{
		public int product_id;
		public int leader_skin_id;
		public ShopCommonSaleInfo saleInfo = new ShopCommonSaleInfo();
	}
}
