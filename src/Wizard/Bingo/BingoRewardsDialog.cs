using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>The list of every line reward of the sheet.</summary>
	public class BingoRewardsDialog : MonoBehaviour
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
