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

		/// <summary>The card whose art and header this card shows.</summary>
		public int ResourceCardId;

		/// <summary>How the card art is tiled and offset in its frame, normal and evolved.</summary>
		public UnityEngine.Vector2 NormalTilling;
		public UnityEngine.Vector2 EvolTilling;
		public UnityEngine.Vector2 NormalOffset;
		public UnityEngine.Vector2 EvolOffset;
	}
}
