using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A pack's purchase-count reward track: purchases made of the total.</summary>
	public class PackSpecialPurchaseInfo
	{
		public int CurrentCount;
		public int TotalCount;
		public List<PurchaseRewardInfo> RewardsList = new List<PurchaseRewardInfo>();
	}
}
