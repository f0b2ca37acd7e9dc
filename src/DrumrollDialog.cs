using System;
using System.Collections.Generic;

/// <summary>A dialog whose drum roll picks one of the texts; each pick is reported at once.</summary>
public class DrumrollDialog
{
	public static DialogBase Create(List<string> itemList, int defaultIndex, Action<int> onSelectedItem)
	{
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		var drumroll = new UnityEngine.GameObject("Drumroll").AddComponent<UIDrumroll>();
		drumroll.Init(itemList, defaultIndex, onSelectedItem);
		dialog.SetObj(drumroll.gameObject);
		return dialog;
	}
}
