using UnityEngine;
using Wizard;

/// <summary>
/// The card list screen (ViewScene.CardAllList), opened from the home screen's card items: every
/// card of the card master, in id order; a tapped card opens its detail.
/// </summary>
public class CardAllListUI : UIBase
{
	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private CardDetailUI _cardDetail;

	public override void onFirstStart()
	{
		_cardDetail.Initialize(gameObject.layer, CardMaster.CardMasterId.Default);
		_cardDetail.CloseDefault(false);
		UIManager ui = UIManager.GetInstance();
		ui.CardLoadSelect(_grid.gameObject, ui.getUIBase_CardManager().SortIDList(CardMaster.GetInstance().GetAllCardIds(), CardMaster.CardMasterId.Default, false), gameObject.layer, false);
		foreach (UIBase_CardManager.CardObjData card in ui.getCardList2DObjs()) {
			card.CardObj.AddComponent<BoxCollider>();
			UIEventListener.Get(card.CardObj).onClick = _cardDetail.OnPushCardDetailOn;
		}
		_grid.Reposition();
		ui.OnReadyViewScene();
	}
}
