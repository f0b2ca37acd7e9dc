using System;
using Cute;
using UnityEngine;
using Wizard;
using Zenvalor;

/// <summary>
/// The card detail view over a card list: which card master it reads and which buttons it shows;
/// the shown card's voice and art credits, and its art button opening the art view.
/// </summary>
public class CardDetailUI : MonoBehaviour
{
	/// <summary>The folder of the cards' full art, by resource card id.</summary>
	private const string ILLUSTRATE_PATH = "Card/Illust/";

	[SerializeField]
	private ZenvalorCVandIllustrator _cvAndIllustrator;

	[SerializeField]
	private ZenvalorDetailIllustrate _detailIllustrate;

	[SerializeField]
	private UIButton _illustrateButton;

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

	private void Start()
	{
		_illustrateButton.onClick.Add(new EventDelegate(OnClickIllustrate));
	}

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
		CardParameter card = ShownCard();
		_cvAndIllustrator.SetDataInfo(card.CV, card.Illustrator);
		gameObject.SetActive(true);
	}

	private CardParameter ShownCard()
	{
		return CardMaster.GetInstance(CardMasterId).GetCardParameterFromId(CardBaseGameObject.GetComponent<CardListTemplate>().CardId);
	}

	/// <summary>The shown card's art (its licensed version's while those are open) in the art view.</summary>
	private void OnClickIllustrate()
	{
		int artId = CardCNBanshuMaster.GetInstance().GetCardCNBanshuIdFromId(ShownCard().ResourceCardId);
		_detailIllustrate.StartIllustrateShowing(Toolbox.ResourcesManager.LoadObject<Texture>(ILLUSTRATE_PATH + artId));
	}
}
