using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>The choice of the skins a deck's random leader skin is rolled from.</summary>
	public static class SelectRandomSkinDialog
	{
		/// <summary>One item per usable skin (named by its id); a tap adds or removes it; OK gives the chosen ids, sorted.</summary>
		public static DialogBase Create(List<int> usableSkinIdList, List<int> selectedSkinIdList, Action<List<int>> onDecide)
		{
			var selected = new List<int>(selectedSkinIdList);
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			foreach (int skinId in usableSkinIdList) {
				GameObject item = NGUITools.AddChild(dialog.gameObject);
				item.name = skinId.ToString();
				UIEventListener.Get(item).onClick = go => {
					if (!selected.Remove(skinId)) {
						selected.Add(skinId);
					}
				};
			}
			dialog.onPushButton1 = () => {
				selected.Sort();
				onDecide(selected);
			};
			return dialog;
		}
	}
}
