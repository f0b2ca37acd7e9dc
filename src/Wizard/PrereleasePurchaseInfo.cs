namespace Wizard
{
	/// <summary>A prerelease pack's purchase caps and its bonus point counter.</summary>
	public class PrereleasePurchaseInfo
	{
		public bool IsCountLimitedPrerelease;
		/// <summary>Packs still to buy with tickets or rupies.</summary>
		public int TicketRupyCountRemain;
		/// <summary>Packs still to buy with crystals in a count-limited prerelease.</summary>
		public int CrystalCountRemain;
		public int PreReleasePointCurent;
		public int PreReleasePointLimit;

		public int GetAbleBuyPackNum()
		{
			return CrystalCountRemain;
		}
	}
}
