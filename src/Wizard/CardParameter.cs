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

		/// <summary>How the card art is tiled and offset in its frame, normal and evolved.</summary>
		public UnityEngine.Vector2 NormalTilling;
		public UnityEngine.Vector2 EvolTilling;
		public UnityEngine.Vector2 NormalOffset;
		public UnityEngine.Vector2 EvolOffset;

		public ClanType Clan { get; set; }
		/// <summary>The tribe's name, "ALL" for a card of no tribe.</summary>
		public string TribeName { get; set; } = "ALL";
		public int EvoAtk { get; set; }
		public int EvoLife { get; set; }
		/// <summary>The texts of the card's abilities, before and after evolving.</summary>
		public string SkillDescription { get; set; } = "";
		public string EvoSkillDescription { get; set; } = "";
		/// <summary>Values of the card's skills worked out before battle, "name=value" comma separated.</summary>
		public string SkillPreprocess { get; set; } = "";
		/// <summary>The card's voice actor and illustrator, as its detail credits them.</summary>
		public string CV { get; set; } = "";
		public string Illustrator { get; set; } = "";
	}
}
