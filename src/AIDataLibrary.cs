using System.Collections.Generic;

/// <summary>The AI decks by resource path: each deck's cards and their counts, read once from the AI data.</summary>
public class AIDataLibrary
{
	public class DeckData
	{
		/// <summary>Card id to its count in the deck.</summary>
		public Dictionary<int, int> CardDic = new Dictionary<int, int>();
	}

	private readonly Dictionary<string, DeckData> _decks = new Dictionary<string, DeckData>();

	/// <summary>The deck at resourcePath ("ai/" + file name): a CSV of card id, count per line; empty when missing.</summary>
	public DeckData SearchDeckData(string resourcePath)
	{
		if (_decks.TryGetValue(resourcePath, out DeckData deck)) {
			return deck;
		}
		deck = new DeckData();
		var text = UnityEngine.Resources.Load<UnityEngine.TextAsset>(resourcePath);
		if (text != null) {
			foreach (var line in text.text.Split('\n')) {
				var cols = line.Trim().Split(',');
				if (cols.Length >= 2 && int.TryParse(cols[0], out int cardId) && int.TryParse(cols[1], out int count)) {
					deck.CardDic[cardId] = count;
				}
			}
		}
		_decks[resourcePath] = deck;
		return deck;
	}
}
