using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>The choice of the skins a deck's random leader skin is rolled from.</summary>
	public static class SelectRandomSkinDialog
	{
		/// <summary>The body: its Grid holds a copy of its Item (SkinNameLabel, SelectedMark) per skin.</summary>
		public const string PREFAB_PATH = "UI/layoutParts/Dialog/SelectRandomSkinDialog";

		/// <summary>One item per usable skin (named by its id, showing the skin's name); the chosen ones are marked and a tap adds or removes one; OK gives the chosen ids, sorted.</summary>
		public static DialogBase Create(List<int> usableSkinIdList, List<int> selectedSkinIdList, Action<List<int>> onDecide)
		{
			var selected = new List<int>(selectedSkinIdList);
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			GameObject body = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(PREFAB_PATH));
			dialog.SetObj(body);
			GameObject grid = body.transform.Find("Grid").gameObject;
			GameObject itemParts = body.transform.Find("Item").gameObject;
			itemParts.SetActive(false);
			foreach (int skinId in usableSkinIdList) {
				GameObject item = NGUITools.AddChild(grid, itemParts);
				item.name = skinId.ToString();
				item.SetActive(true);
				ClassCharacterMasterData chara = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(skinId);
				item.transform.Find("SkinNameLabel").GetComponent<UILabel>().text = chara != null ? chara.chara_name : item.name;
				GameObject selectedMark = item.transform.Find("SelectedMark").gameObject;
				selectedMark.SetActive(selected.Contains(skinId));
				UIEventListener.Get(item).onClick = go => {
					if (!selected.Remove(skinId)) {
						selected.Add(skinId);
					}
					selectedMark.SetActive(selected.Contains(skinId));
				};
			}
			grid.GetComponent<UIGrid>().Reposition();
			dialog.onPushButton1 = () => {
				selected.Sort();
				onDecide(selected);
			};
			return dialog;
		}
	}
}
