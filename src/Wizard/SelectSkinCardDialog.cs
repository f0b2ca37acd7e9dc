using System;
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Chooses the cards of a skin pack to draw from: every card is chosen, except, when
	/// isDefaultExclude, those whose skin the player owns. onDecide gets card id to chosen.
	/// </summary>
	public static class SelectSkinCardDialog
	{
		public static DialogBase Create(Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>> skinCardDict, Action<Dictionary<int, bool>> onDecide, bool isDefaultExclude)
		{
			Dictionary<int, bool> selectState = new Dictionary<int, bool>();
			foreach (List<SelectSkinCardInfo> cards in skinCardDict.Values) {
				foreach (SelectSkinCardInfo card in cards) {
					selectState[card.CardId] = !(isDefaultExclude && card.HasSkin);
				}
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.XL);
			dialog.SetTitleLabel(Data.SystemText.Get("Shop_0206"));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialog.onPushButton1 = () => onDecide(selectState);
			return dialog;
		}
	}
}
