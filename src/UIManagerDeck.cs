using System;
using UnityEngine;
using Wizard;

/// <summary>The deck screens' dialogs of the UI manager, and the deck code kept for copying.</summary>
public partial class UIManager
{
	/// <summary>The deck whose QR code was made last: its classes, code and name, for the copy dialog.</summary>
	public int ntCopyClanId;
	public int ntCopySubClanId;
	public string ntCopyQRCode;
	public string ntCopyDeckName;

	/// <summary>The highest panel depth under obj, for a panel to open above it.</summary>
	public static int GetMaxPanelDepth(GameObject obj)
	{
		int depth = 0;
		foreach (UIPanel panel in obj.GetComponentsInChildren<UIPanel>(true)) {
			depth = Math.Max(depth, panel.depth);
		}
		return depth;
	}

	/// <summary>Shows a deck's code and its QR picture (none when it could not be made).</summary>
	public DialogBase CreateDeckQRCodeDialog(string deckCode, Texture2D qrCode)
	{
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetTitleLabel(Wizard.Data.SystemText.Get("Card_0120"));
		dialog.SetText(deckCode, false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
		GameObject qr = NGUITools.AddChild(dialog.gameObject);
		qr.AddComponent<UITexture>().mainTexture = qrCode;
		dialog.SetPanelDepth(400, false);
		return dialog;
	}

	/// <summary>
	/// Opens the skin list of a deck in a dialog (the stage-effect mode that changes nothing itself):
	/// the switch button runs onChangeSkin, which reads the choice from the list.
	/// </summary>
	public DialogBase CreateDeckSkinSelect(DeckData deck, NtSkinSelectList skinSelectList, int classId, int skinId, Action onChangeSkin)
	{
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetSize(DialogBase.Size.L);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
		dialog.SetPanelDepth(400, false);
		dialog.SetObj(skinSelectList.gameObject);
		skinSelectList.OnChangingSkin = onChangeSkin;
		skinSelectList.ResortDepth(dialog);
		skinSelectList.Init(classId, false, true, skinId, 2, deck);
		skinSelectList.Open();
		return dialog;
	}
}
