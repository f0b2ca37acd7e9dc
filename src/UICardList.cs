using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>The list of a deck's cards shown over a dialog; its close button runs the close callback.</summary>
public class UICardList : MonoBehaviour
{
	/// <summary>Shown only while SetEnableBlueButton enables it; the label carries its text.</summary>
	[SerializeField]
	private UIButton _blueButton;
	[SerializeField]
	private UILabel _blueButtonLabel;

	/// <summary>False while the card assets load.</summary>
	public bool _loadingEnd;

	private Action _onClose;
	private Action _onBlueButton;

	public DeckData Deck { get; private set; }
	public List<int> CardIdList { get; private set; } = new List<int>();
	public CardBasePrm.ClanType Clan { get; private set; }
	public int MaxPage { get; private set; }
	public bool IsChangeSize { get; private set; }

	public void Init(GameObject parent, CardDetailUI cardDetail, object sortParam, Action onClose, string layerName, bool isChangeSize = false, int inMaxPage = 40, CardBasePrm.ClanType inClanType = CardBasePrm.ClanType.NONE)
	{
		transform.SetParent(parent.transform, false);
		_onClose = onClose;
		IsChangeSize = isChangeSize;
		MaxPage = inMaxPage;
		Clan = inClanType;
	}

	/// <summary>The most cards the list's deck may hold.</summary>
	public void SetMaxCardNum(int maxCardNum)
	{
		MaxPage = maxCardNum;
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetCamera(Camera camera)
	{
	}

	/// <summary>Asset paths of the cards' art to load before the list shows.</summary>
	public List<string> GetLoadFileList(List<int> cardIdList)
	{
		var list = new List<string>();
		foreach (int id in cardIdList) {
			list.Add("Card/" + id);
		}
		return list;
	}

	public void RemoveData()
	{
		Deck = null;
		CardIdList.Clear();
	}

	public void SetDeck(DeckData deck, ConventionDeckList conventionDeckList)
	{
		Deck = deck;
		CardIdList = new List<int>(deck.GetCardIdList());
	}

	public void SetClan(CardBasePrm.ClanType clan)
	{
		Clan = clan;
	}

	/// <summary>Whether the deck's share button is offered.</summary>
	public bool IsShareButtonUse { get; private set; }

	public void SetShareButtonUse(bool isUse)
	{
		IsShareButtonUse = isUse;
	}

	public void SetQRSmallTexture()
	{
	}

	/// <summary>Shows the blue button with text; pressing it runs onClick.</summary>
	public void SetEnableBlueButton(bool isEnable, string text, Action onClick)
	{
		_onBlueButton = isEnable ? onClick : null;
		_blueButtonLabel.text = isEnable ? text : null;
		_blueButton.gameObject.SetActive(isEnable);
	}

	/// <summary>The press of the blue button.</summary>
	public void OnClickBlueButton()
	{
		_onBlueButton.Call();
	}

	/// <summary>The press of the close button.</summary>
	public void OnClickClose()
	{
		_onClose.Call();
	}
}
