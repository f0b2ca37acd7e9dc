using System;
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Confirms buying a skin pack with the cards chosen; onBuy runs on Buy.</summary>
	public static class SelectCardPurchaseConfirmDialog
	{
		public static DialogBase Create(PackConfig packConfig, PackChildGachaInfo gachaInfo, int packNum, List<int> selectCardIdList, Action onBuy)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetTitleLabel(packConfig.Title);
			dialog.SetText(Data.SystemText.Get("Shop_0043", packConfig.Title, packNum.ToString()));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialog.onPushButton1 = onBuy;
			return dialog;
		}
	}
}
