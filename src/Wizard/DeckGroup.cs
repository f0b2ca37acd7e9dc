using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The decks of one format and kind, as one tab of a deck list.</summary>
	public class DeckGroup
	{
		public Format DeckFormat { get; }
		public DeckAttributeType AttributeType { get; }
		public List<DeckData> DeckDataList { get; }

		public DeckGroup(Format deckFormat, DeckAttributeType attributeType, List<DeckData> deckDataList)
		{
			DeckFormat = deckFormat;
			AttributeType = attributeType;
			DeckDataList = deckDataList;
		}

		public DeckGroup(List<DeckData> deckDataList, Format deckFormat, DeckAttributeType attributeType) : this(deckFormat, attributeType, deckDataList)
		{
		}
	}
}
