using System.Collections.Generic;
using Zenvalor;

namespace Wizard
{
	/// <summary>The dialog listing a pack's purchase-count rewards.</summary>
	public static class PurchaseRewardDialog
	{
		public static DialogBase Create(List<PurchaseRewardInfo> rewardsList, CardDetailUI cardDetail)
		{
			return NTPurchaseRewardDialog.Create(rewardsList, cardDetail, false);
		}
	}
}
