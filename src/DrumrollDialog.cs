using System;
using System.Collections.Generic;

/// <summary>A dialog whose drum roll picks one of the texts; each pick is reported at once.</summary>
public class DrumrollDialog
{
	private const string DRUMROLL_PATH = "UI/Dialog/Drumroll";

	public static DialogBase Create(List<string> itemList, int defaultIndex, Action<int> onSelectedItem)
	{
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		var drumroll = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(DRUMROLL_PATH)).GetComponent<UIDrumroll>();
		drumroll.Init(itemList, defaultIndex, onSelectedItem);
		dialog.SetObj(drumroll.gameObject);
		return dialog;
	}
}
