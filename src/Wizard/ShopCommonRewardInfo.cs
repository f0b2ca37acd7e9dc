namespace Wizard
{
	/// <summary>One goods of a reward: its UserGoods.Type as a number and its id.</summary>
	public class ShopCommonRewardInfo
	{
		public int Type;
		public int Num;
		public long UserGoodsId;
	}
}
