namespace Wizard
{
	/// <summary>One card of the card master. NormalCardId is the card's base (non-alternate) print.</summary>
	public class CardParameter : CardBasePrm
	{
		public int NormalCardId;

		/// <summary>The card whose art this card shows.</summary>
		public int ResourceCardId;

		/// <summary>The short id that stands for the card in deck share codes.</summary>
		public string CardHashId;

		public int Rarity;
	}
}
