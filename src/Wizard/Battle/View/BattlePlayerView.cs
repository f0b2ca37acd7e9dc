using UnityEngine;

namespace Wizard.Battle.View
{
	/// <summary>The player's side of the battle view: its texts and info panels.</summary>
	public class BattlePlayerView : MonoBehaviour
	{
		/// <summary>Keywords of the label's text are drawn in their colour; nothing is drawn here.</summary>
		public static void SetKeyWordColor(GameObject labelObj)
		{
		}

		/// <summary>Opens an info panel with a title and text beside the label.</summary>
		public static DialogBase CreateInfoPanelNT(string titleKey, string text, UILabel label)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetTitleLabel(Data.SystemText.Get(titleKey));
			dialog.SetText(text);
			return dialog;
		}
	}
}
