using System.Collections.Generic;

namespace Wizard
{
	/// <summary>One card's row of an AI master: the card and its AI tags as text.</summary>
	public class AICardDataAsset
	{
		public int CardID;
		public string CardName;
		public List<AIPlayTagAsset> TagList = new List<AIPlayTagAsset>();
	}
}
