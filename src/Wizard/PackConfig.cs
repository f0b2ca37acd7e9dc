namespace Wizard
{
	/// <summary>One pack on sale: its kind, its gacha points and its extra purchase rewards.</summary>
	public class PackConfig
	{
		public MasterDataDefineLabel.PackCategory Category;

		/// <summary>Null when the pack collects no gacha points.</summary>
		public GachaPointData GachaPointData;

		/// <summary>Null when the pack has no appended purchase rewards.</summary>
		public PackSpecialPurchaseInfo AppendSpecialGraceGachaInfo;
	}
}
