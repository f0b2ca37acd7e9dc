using System.Collections.Generic;

namespace Wizard
{
	/// <summary>One card's row of an AI master: the card and its AI tags as text.</summary>
	public class AICardDataAsset
	{
		public int CardID;
		public string CardName;
		public List<AIPlayTagAsset> TagList = new List<AIPlayTagAsset>();

		public AICardDataAsset()
		{
		}

		/// <summary>A master row: card id, card name, then each tag's type, condition and arg.</summary>
		public AICardDataAsset(string[] columns)
		{
			CardID = int.Parse(columns[0]);
			CardName = columns[1];
			for (int i = 2; i + 2 < columns.Length; i += 3) {
				TagList.Add(new AIPlayTagAsset { Type = columns[i], Condition = columns[i + 1], Arg = columns[i + 2] });
			}
		}
	}
}
