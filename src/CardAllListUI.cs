using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// The card list screen (ViewScene.CardAllList), opened from the home screen's card items: every
/// card of the card master, in id order; a tapped card opens its detail. The filter button opens the
/// keyword filter over the keywords in the listed cards' texts; the list then shows the cards whose
/// texts hold every keyword checked, and an off button for each that takes it out.
/// </summary>
public class CardAllListUI : UIBase
{
	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private CardDetailUI _cardDetail;

	[SerializeField]
	private UIButton _filterButton;

	[SerializeField]
	private GameObject _filterDialogPrefab;

	[SerializeField]
	private CardDetailFilterOffButton _filterOffButtonOriginal;

	[SerializeField]
	private UIGrid _filterOffButtonGrid;

	private List<UIBase_CardManager.CardObjData> _cards;

	/// <summary>The keywords checked; null for none, as the filter dialog gives them.</summary>
	private List<string> _filterList;

	public override void onFirstStart()
	{
		_cardDetail.Initialize(gameObject.layer, CardMaster.CardMasterId.Default);
		_cardDetail.CloseDefault(false);
		UIManager ui = UIManager.GetInstance();
		ui.CardLoadSelect(_grid.gameObject, ui.getUIBase_CardManager().SortIDList(CardMaster.GetInstance().GetAllCardIds(), CardMaster.CardMasterId.Default, false), gameObject.layer, false);
		_cards = ui.getCardList2DObjs();
		foreach (UIBase_CardManager.CardObjData card in _cards) {
			card.CardObj.AddComponent<BoxCollider>();
			UIEventListener.Get(card.CardObj).onClick = _cardDetail.OnPushCardDetailOn;
		}
		_grid.Reposition();
		_filterOffButtonOriginal.gameObject.SetActive(false);
		_filterButton.onClick.Add(new EventDelegate(OnClickFilterButton));
		ui.OnReadyViewScene();
	}

	private void OnClickFilterButton()
	{
		var existKeyWords = new Dictionary<string, bool>();
		foreach (string keyword in Data.Master.BattleKeyWordTitleDic.Values) {
			if (_cards.Exists(card => HasKeyWord(card.ids, keyword))) {
				existKeyWords[keyword] = true;
			}
		}
		CardDetailFilterDialog filter = CardDetailFilterDialog.Create(_filterDialogPrefab, _filterList, existKeyWords);
		filter.OnChange = () => {
			_filterList = filter.GetFilterList();
			ApplyFilter();
		};
	}

	private static bool HasKeyWord(int cardId, string keyword)
	{
		CardParameter card = CardMaster.GetInstance().GetCardParameterFromId(cardId);
		return card.SkillDescription.Contains(keyword) || card.EvoSkillDescription.Contains(keyword);
	}

	private void ApplyFilter()
	{
		foreach (UIBase_CardManager.CardObjData card in _cards) {
			card.CardObj.SetActive(_filterList == null || _filterList.TrueForAll(keyword => HasKeyWord(card.ids, keyword)));
		}
		_grid.Reposition();
		foreach (CardDetailFilterOffButton off in _filterOffButtonGrid.GetComponentsInChildren<CardDetailFilterOffButton>()) {
			Destroy(off.gameObject);
		}
		foreach (string keyword in _filterList ?? new List<string>()) {
			CardDetailFilterOffButton off = NGUITools.AddChild(_filterOffButtonGrid.gameObject, _filterOffButtonOriginal.gameObject).GetComponent<CardDetailFilterOffButton>();
			off.gameObject.SetActive(true);
			off.Initialize(keyword);
			off.OnClick = OnClickFilterOff;
		}
		_filterOffButtonGrid.Reposition();
	}

	private void OnClickFilterOff(string keyword)
	{
		_filterList.Remove(keyword);
		if (_filterList.Count == 0) {
			_filterList = null;
		}
		ApplyFilter();
	}
}
