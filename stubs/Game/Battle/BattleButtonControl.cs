// Stand-in for the game's battle UI (not the real UI): the battle's buttons, here its keyword dialog.
using UnityEngine;

public class BattleButtonControl : MonoBehaviour
{
	/// <summary>True while the keyword dialog is open.</summary>
	public bool IsKeyWordDialogShown { get; private set; }

	public void OnPressKeyBtn(GameObject go)
	{
		IsKeyWordDialogShown = true;
	}

	public void HideKeyWordDialog()
	{
		IsKeyWordDialogShown = false;
	}
}
