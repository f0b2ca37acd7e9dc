using System;
using UnityEngine;

/// <summary>The list of every card of the pack shown in the shop; leaving the shop while it shows closes it first.</summary>
public class CardPackAllListUI : MonoBehaviour
{
	private CardDetailUI _cardDetail;

	public void SetCardDetail(CardDetailUI cardDetail)
	{
		_cardDetail = cardDetail;
	}

	/// <summary>Shows the cards of GachaUI's current pack.</summary>
	public void ShowCardPackList()
	{
		gameObject.SetActive(true);
		UIManager.GetInstance().CardLoadSelect(gameObject, GachaUI.GetInstance().GetCurrentPackCardIds(), gameObject.layer, true);
	}

	/// <summary>False while the list shows: the list closes instead, and backupExec is not needed.</summary>
	public bool IsGetOutOfScene(Action backupExec)
	{
		if (!gameObject.activeSelf) {
			return true;
		}
		gameObject.SetActive(false);
		return false;
	}
}
