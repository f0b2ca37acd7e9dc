namespace Wizard
{
	/// <summary>
	/// A pack's gacha points: the points held, the points an exchange needs, the points one pack
	/// adds and the pack the points are exchanged in.
	/// </summary>
	public class GachaPointData
	{
		public int GachaPoint;
		public int ExchangeableGachaPoint;
		public int IncreaseGachaPoint;
		public int GachaPointPackId;

		/// <summary>True once the held points reach the exchange's need.</summary>
		public bool IsExchangeableGachaPoint {
			get { return GachaPoint >= ExchangeableGachaPoint; }
		}
	}
}
