namespace Wizard
{
	/// <summary>One card of the card master. NormalCardId is the card's base (non-alternate) print.</summary>
	public class CardParameter
	{
		public int CardId;

		public int NormalCardId;

		/// <summary>The short id that stands for the card in deck share codes.</summary>
		public string CardHashId;

		public int Rarity;
	}
}
