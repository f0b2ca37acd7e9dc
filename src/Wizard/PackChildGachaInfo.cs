namespace Wizard
{
	/// <summary>One way of buying a pack: its kind, cost and the goods it takes, and its daily draws.</summary>
	public class PackChildGachaInfo
	{
		public GachaUI.CardPackType PackType;
		public int GachaId;
		public int Cost;
		/// <summary>The goods held that pay for it (tickets held for a ticket purchase).</summary>
		public int CostGoodsCount;
		/// <summary>Packs of a free-pack purchase, and the free packs still to take.</summary>
		public int PackCountBuyPer;
		public int AvailableCount;
		public string CampaignName = "";
		/// <summary>Draws made today and the day's limit; a limit of 0 means none.</summary>
		public int daily_draw;
		public int daily_draw_max;
	}
}
