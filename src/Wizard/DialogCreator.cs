using System;

namespace Wizard
{
	/// <summary>Dialogs several screens open alike.</summary>
	public static class DialogCreator
	{
		/// <summary>Tells that an action entered a campaign lottery, then runs onClose; runs it at once when none was entered.</summary>
		public static void ShowCpAppliedDialog(CpLotteryData lotteryData, Action onClose)
		{
			if (lotteryData == null) {
				onClose.Call();
				return;
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetText(Data.SystemText.Get("Campaign_0001", lotteryData.campaign_name));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			dialog.OnClose = onClose;
		}
	}
}
