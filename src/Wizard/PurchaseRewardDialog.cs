using System.Collections.Generic;
using UnityEngine;
using Zenvalor;

namespace Wizard
{
	/// <summary>The dialog listing rewards (a pack's purchase-count rewards, the battle win campaign's rewards).</summary>
	public static class PurchaseRewardDialog
	{
		/// <summary>Where the title sits.</summary>
		public enum Layout
		{
			TITLE_TOP,
			TITLE_BOTTOM,
		}

		public static DialogBase Create(List<PurchaseRewardInfo> rewardsList, CardDetailUI cardDetail)
		{
			return NTPurchaseRewardDialog.Create(rewardsList, cardDetail, false, null, null, null, new List<PurchaseRewardInfo>());
		}

		/// <summary>The same with bottomObj under the rewards and the detail dialog titled detailDialogTitle.</summary>
		public static DialogBase Create(List<PurchaseRewardInfo> rewardInfoList, CardDetailUI cardDetail, bool useLargeDetailDialog, Layout layout, GameObject bottomObj, string detailDialogTitle, bool isShowGetLabel)
		{
			return NTPurchaseRewardDialog.Create(rewardInfoList, cardDetail, useLargeDetailDialog, bottomObj, detailDialogTitle, null, new List<PurchaseRewardInfo>());
		}
	}
}
