using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Chooses the cards of a skin pack to draw from: every card is chosen, except, when
	/// isDefaultExclude, those whose skin the player owns. onDecide gets card id to chosen.
	/// </summary>
	public static class SelectSkinCardDialog
	{
		/// <summary>The body: its Grid holds a copy of its Item (NameLabel, HasSkinMark, SelectedMark) per card.</summary>
		public const string PREFAB_PATH = "UI/layoutParts/Dialog/SelectSkinCardDialog";

		/// <summary>A card's item shows its name and whether its skin is owned; a tap turns the card in or out of the choice.</summary>
		public static DialogBase Create(Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>> skinCardDict, Action<Dictionary<int, bool>> onDecide, bool isDefaultExclude)
		{
			Dictionary<int, bool> selectState = new Dictionary<int, bool>();
			foreach (List<SelectSkinCardInfo> cards in skinCardDict.Values) {
				foreach (SelectSkinCardInfo card in cards) {
					selectState[card.CardId] = !(isDefaultExclude && card.HasSkin);
				}
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.XL);
			dialog.SetTitleLabel(Data.SystemText.Get("Shop_0206"));
			GameObject body = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(PREFAB_PATH));
			dialog.SetObj(body);
			GameObject grid = body.transform.Find("Grid").gameObject;
			GameObject itemParts = body.transform.Find("Item").gameObject;
			itemParts.SetActive(false);
			foreach (List<SelectSkinCardInfo> cards in skinCardDict.Values) {
				foreach (SelectSkinCardInfo card in cards) {
					int cardId = card.CardId;
					GameObject item = NGUITools.AddChild(grid, itemParts);
					item.name = cardId.ToString();
					item.SetActive(true);
					CardParameter param = CardMaster.GetInstance().GetCardParameterFromId(cardId);
					item.transform.Find("NameLabel").GetComponent<UILabel>().text = param != null ? param.CardName : item.name;
					item.transform.Find("HasSkinMark").gameObject.SetActive(card.HasSkin);
					GameObject selectedMark = item.transform.Find("SelectedMark").gameObject;
					selectedMark.SetActive(selectState[cardId]);
					UIEventListener.Get(item).onClick = go => {
						selectState[cardId] = !selectState[cardId];
						selectedMark.SetActive(selectState[cardId]);
					};
				}
			}
			grid.GetComponent<UIGrid>().Reposition();
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialog.onPushButton1 = () => onDecide(selectState);
			return dialog;
		}
	}
}
