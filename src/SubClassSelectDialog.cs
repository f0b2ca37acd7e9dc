/*
 * Opens a sub-class picker. Create makes a closable dialog with no buttons and puts a copy of the
 * prefab in it. Init then fills the grid with one button for each class id from ClanType.MIN to
 * NEMESIS, skipping the deck's own class and any id in usedClassIdList. A click closes the dialog
 * and then hands the chosen id to onSelectedItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// Asks for the sub class of a two-class deck: one button per class other than the deck's main
/// class and the classes a convention already uses.
/// </summary>
public class SubClassSelectDialog : MonoBehaviour
{
	[SerializeField]
	private UIGrid _classButtonGrid;

	[SerializeField]
	private ClassSelectionButton _classButtonParts;

	public static SubClassSelectDialog Create(DeckData deck, SubClassSelectDialog prefab, List<int> usedClassIdList, Action<int> onSelectedItem)
	{
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		dialog.SetTitleLabel(Data.SystemText.Get("Nt_DeckEdit_SubClass_Title"));
		dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
		var subClassDialog = Instantiate(prefab.gameObject).GetComponent<SubClassSelectDialog>();
		dialog.SetObj(subClassDialog.gameObject);
		// The wrapper closes the dialog before passing the class id on to the caller.
		subClassDialog.Init(deck, usedClassIdList, (classId) =>
		{
			dialog.Close();
			onSelectedItem.Call(classId);
		});
		return subClassDialog;
	}

	void Init(DeckData deck, List<int> usedClassIdList, Action<int> onSelected)
	{
		// The template stays hidden, and each copy is turned on separately after AddChild.
		_classButtonParts.gameObject.SetActive(false);
		// The bounds are inclusive. For example, with deck class 3 and used list {5}, every other
		// id in the range gets a button.
		for (int classId = (int)CardBasePrm.ClanType.MIN; classId <= (int)CardBasePrm.ClanType.NEMESIS; classId++)
		{
			if (classId == deck.GetDeckClassID() || usedClassIdList.Contains(classId))
			{
				continue;
			}
			// The for-loop variable is shared by every lambda, so without this copy every button
			// would report the value left after the loop.
			int id = classId;
			GameObject buttonObj = NGUITools.AddChild(_classButtonGrid.gameObject, _classButtonParts.gameObject);
			buttonObj.SetActive(true);
			buttonObj.GetComponent<ClassSelectionButton>().Init(GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(id), null, (button) => onSelected(id), false, false, false);
		}
		// Lays out the newly added buttons.
		_classButtonGrid.Reposition();
	}
}
