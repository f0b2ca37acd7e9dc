using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>The list of a deck's cards shown over a dialog, a card object each, whose click opens the card detail; its close button runs the close callback.</summary>
public class UICardList : MonoBehaviour
{
	/// <summary>Shown only while SetEnableBlueButton enables it; the label carries its text.</summary>
	[SerializeField]
	private UIButton _blueButton;
	[SerializeField]
	private UILabel _blueButtonLabel;
	/// <summary>Holds a copy of _cardOriginal for each card of the deck.</summary>
	[SerializeField]
	private UIGrid _cardGrid;
	/// <summary>A card, hidden: its child NameLabel shows the card's name.</summary>
	[SerializeField]
	private CardListTemplate _cardOriginal;
	/// <summary>The deck's QR code, as the deck detail makes it.</summary>
	[SerializeField]
	private UITexture _qrSmallTexture;

	private CardDetailUI _cardDetail;
	private List<GameObject> _cards = new List<GameObject>();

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
		_cardDetail = cardDetail;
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
		foreach (GameObject card in _cards) {
			Destroy(card);
		}
		_cards.Clear();
		_qrSmallTexture.mainTexture = null;
	}

	public void SetDeck(DeckData deck, ConventionDeckList conventionDeckList)
	{
		RemoveData();
		Deck = deck;
		CardIdList = new List<int>(deck.GetCardIdList());
		foreach (int id in CardIdList) {
			GameObject card = NGUITools.AddChild(_cardGrid.gameObject, _cardOriginal.gameObject);
			card.SetActive(true);
			card.GetComponent<CardListTemplate>().CardId = id;
			CardParameter param = CardMaster.GetInstance().GetCardParameterFromId(id);
			card.transform.Find("NameLabel").GetComponent<UILabel>().text = param != null ? param.CardName : "";
			UIEventListener.Get(card).onClick = _cardDetail.OnPushCardDetailOn;
			_cards.Add(card);
		}
		_cardGrid.Reposition();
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

	/// <summary>Asks for the deck's QR code as the deck detail does and shows it when made.</summary>
	public void SetQRSmallTexture()
	{
		Zenvalor.QRCodeMgr.GenerateFromDeckEdit(Deck.GetDeckClassID(), Deck.GetDeckType(), Deck.GetCardIdList().ToArray(), (bool result, string filePath) => {
			if (result) {
				UIManager.GetInstance().StartCoroutine(LoadQRSmallTexture(filePath));
			}
		}, Zenvalor.QRCodeMgr.QRLogType.CreateDeck, Deck.GetDeckSubClassID());
	}

	private IEnumerator LoadQRSmallTexture(string filePath)
	{
		using (WWW www = new WWW("file:///" + filePath)) {
			yield return www;
			// The list may have been closed meanwhile.
			if (this != null && string.IsNullOrEmpty(www.error)) {
				_qrSmallTexture.mainTexture = www.texture;
			}
		}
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
