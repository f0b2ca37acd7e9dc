/*
 * Opens a large dialog with only a close button and puts an instance of the given prefab into it
 * as its content.
 */
using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>The bingo missions dialog: how to get bingo tickets.</summary>
	public class BingoMissionDialog : MonoBehaviour
	{
		public static DialogBase Create(GameObject prefab, BingoInfoTask.BingoInfoData infoData)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.L);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
			dialog.SetObj(NGUITools.AddChild(dialog.gameObject, prefab));
			return dialog;
		}
	}
}
