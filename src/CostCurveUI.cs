using UnityEngine;
using Wizard;

/// <summary>The bar chart of how many cards of a deck cost 0, 1, ... up to 8 or more.</summary>
public class CostCurveUI : MonoBehaviour
{
	/// <summary>The last bar counts this cost and above.</summary>
	public const int MAX_COST = 8;

	[SerializeField]
	private UILabel[] _countLabels = new UILabel[MAX_COST + 1];

	private CardMaster.CardMasterId _cardMasterId;

	public int[] CostCounts { get; } = new int[MAX_COST + 1];

	public void Initialize(CardMaster.CardMasterId cardMasterId)
	{
		_cardMasterId = cardMasterId;
	}

	public void Refresh(int[] cardIds)
	{
		System.Array.Clear(CostCounts, 0, CostCounts.Length);
		CardMaster cardMaster = CardMaster.GetInstance(_cardMasterId);
		foreach (int cardId in cardIds) {
			CostCounts[Mathf.Clamp(cardMaster.GetCardParameterFromId(cardId).Cost, 0, MAX_COST)]++;
		}
		for (int i = 0; i < _countLabels.Length; i++) {
			_countLabels[i].text = CostCounts[i].ToString();
		}
	}
}
