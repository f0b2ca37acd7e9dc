using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

/// <summary>
/// Opens the packs just bought (Data.PackOpen): makes the drawn cards and shows them a pack (a page)
/// at a time, the next button turning the page; with skip on, the opening is skipped. When done, the
/// screen that bought them is opened again.
/// </summary>
public class CardPackManager : MonoBehaviour
{
	/// <summary>Cards in one pack, shown as one page.</summary>
	private const int PAGE_CARD_COUNT = 8;

	[SerializeField]
	private GameObject _cardRoot;
	[SerializeField]
	private UIButton _nextButton;

	private bool _isSkip;
	private CardDetailUI _cardDetail;
	private UIBase _owner;
	private readonly List<GameObject> _cardList = new List<GameObject>();
	private int _pageIdx;

	/// <summary>True when the last opening was skipped.</summary>
	public bool IsSkipped { get; private set; }

	/// <summary>True while the packs are being opened.</summary>
	public bool IsOpening { get; private set; }

	void Awake()
	{
		_nextButton.onClick.Add(new EventDelegate(NextPage));
	}

	/// <summary>Sets up an opening; onReady then hides the shop and starts it with StartInstantiateCardPack.</summary>
	public void Init(bool isSkip, CardDetailUI cardDetail, UIManager.ViewScene scene, bool isSpecialEffect, Action onReady, UIBase owner)
	{
		_isSkip = isSkip;
		_cardDetail = cardDetail;
		_owner = owner;
		IsSkipped = false;
		onReady.Call();
	}

	public void StartInstantiateCardPack(PackConfig packConfig)
	{
		StartCoroutine(InstantiateCardPack());
	}

	private IEnumerator InstantiateCardPack()
	{
		IsOpening = true;
		_pageIdx = 0;
		List<int> cardIds = Data.PackOpen.data.pack_list.Select(card => card.card_id).ToList();
		UIBase_CardManager cardManager = UIManager.GetInstance().getUIBase_CardManager();
		UIManager.GetInstance().CardLoadGachaPack(_cardRoot, cardIds, _cardRoot.layer, false, 0);
		while (!cardManager.getCreateEndFlag()) {
			yield return null;
		}
		_cardList.Clear();
		_cardList.AddRange(cardManager.CardList2DObjs.Select(card => card.CardObj));
		for (int i = 0; i < _cardList.Count; i++) {
			_cardList[i].GetComponent<CharIdx>().SetTempIdx(i % PAGE_CARD_COUNT);
		}
		if (_isSkip) {
			IsSkipped = true;
			Finish();
		}
	}

	/// <summary>Shows the next pack's cards; after the last pack the opening ends.</summary>
	private void NextPage()
	{
		if (!IsOpening) {
			return;
		}
		_pageIdx += PAGE_CARD_COUNT;
		if (_pageIdx >= _cardList.Count) {
			Finish();
		}
	}

	private void Finish()
	{
		IsOpening = false;
		UIManager.GetInstance().ShowFooterMenu(true);
		_owner.Open();
	}

	public IList<GameObject> GetCardPackList()
	{
		return _cardList;
	}

	/// <summary>The index of the shown page's first card.</summary>
	public int GetCurrentPageIdx()
	{
		return _pageIdx;
	}

	public int GetPageCardCount()
	{
		return PAGE_CARD_COUNT;
	}
}
