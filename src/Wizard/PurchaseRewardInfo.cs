using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A reward made of one or more goods.</summary>
	public class PurchaseRewardInfo
	{
		public string PurchaseNthText;
		public bool IsGet;
		public List<ShopCommonRewardInfo> RewardInfoList = new List<ShopCommonRewardInfo>();
	}
}
