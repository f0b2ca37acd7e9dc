using UnityEngine;
using Wizard;

/// <summary>The card detail view over a card list: which card master it reads and which buttons it shows.</summary>
public class CardDetailUI : MonoBehaviour
{
	public bool IsShowFlavorTextButton;
	public bool IsShowVoiceButton;
	public bool IsShowEvolutionButton;
	public bool IsCardTextDialogLayerSet = true;

	public int Layer { get; private set; }
	public CardMaster.CardMasterId CardMasterId { get; private set; }

	public void Initialize(int layer, CardMaster.CardMasterId cardMasterId, IFormatBehavior formatBehavior)
	{
		Layer = layer;
		CardMasterId = cardMasterId;
	}
}
