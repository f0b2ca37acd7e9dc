using System;
using UnityEngine;
using Wizard;

/// <summary>Shows a pack's gacha points and, once enough, offers their exchange (sent for packId); onFinish runs when it closes.</summary>
public class GachaPointExchangeDialog : MonoBehaviour
{
	public DialogBase CreateGachaPointExchangeDialog(int packId, int exchangeablePoint, bool isExchangeable, Action onFinish)
	{
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		dialog.SetTitleLabel(Data.SystemText.Get("Shop_0154"));
		dialog.SetText(Data.SystemText.Get("Shop_0155", exchangeablePoint.ToString()));
		dialog.SetButtonLayout(isExchangeable ? DialogBase.ButtonLayout.BlueBtn_CancelBtn : DialogBase.ButtonLayout.OkBtn);
		dialog.OnClose = onFinish;
		if (isExchangeable) {
			// The dialog stays open until the exchange is done, so onFinish reads the points after it.
			dialog.isNotCloseWindowButton1 = true;
			dialog.onPushButton1 = () => {
				GachaPointExchangeTask task = new GachaPointExchangeTask();
				task.SetParameter(packId);
				UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, result => dialog.CloseWithoutSelect()));
			};
		}
		return dialog;
	}
}
