using System;
using UnityEngine;
using Wizard;

/// <summary>The card detail view over a card list: which card master it reads and which buttons it shows.</summary>
public class CardDetailUI : MonoBehaviour
{
	public bool IsShowFlavorTextButton;
	public bool IsShowVoiceButton;
	public bool IsShowEvolutionButton;
	public bool IsShowSpotCard;
	public bool IsCardTextDialogLayerSet = true;

	public int Layer { get; private set; }
	public CardMaster.CardMasterId CardMasterId { get; private set; }

	public void Initialize(int layer, CardMaster.CardMasterId cardMasterId, IFormatBehavior formatBehavior = null)
	{
		Layer = layer;
		CardMasterId = cardMasterId;
	}

	/// <summary>The card object whose detail is shown, or null.</summary>
	public GameObject CardBaseGameObject { get; private set; }

	/// <summary>Run with the drag while the detail is shown.</summary>
	public Action<Vector2> OnDragCard;

	public bool GetIsDetailOn()
	{
		return CardBaseGameObject != null;
	}

	/// <summary>Closes the detail.</summary>
	public void CloseDefault(bool isPlaySe)
	{
		CardBaseGameObject = null;
		gameObject.SetActive(false);
	}

	public void OnPushCardDetailOn(GameObject cardObj)
	{
		CardBaseGameObject = cardObj;
		gameObject.SetActive(true);
	}
}
