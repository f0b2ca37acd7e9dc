using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Wizard
{
	/// <summary>A deck list as the server sends it: groups of decks by format and kind.</summary>
	public class DeckGroupListData
	{
		public List<DeckGroup> DeckGroupList { get; }

		public DeckGroupListData(List<DeckGroup> deckGroupList)
		{
			DeckGroupList = deckGroupList;
		}

		/// <summary>Reads [{deck_format, attribute_type, decks: [...]}, ...].</summary>
		public DeckGroupListData(JsonData json)
		{
			DeckGroupList = new List<DeckGroup>();
			for (int i = 0; i < json.Count; i++) {
				var format = (Format)json[i]["deck_format"].ToInt();
				var attribute = (DeckAttributeType)json[i]["attribute_type"].ToInt();
				var decks = new List<DeckData>();
				for (int j = 0; j < json[i]["decks"].Count; j++) {
					decks.Add(new DeckData(json[i]["decks"][j], format, attribute));
				}
				DeckGroupList.Add(new DeckGroup(format, attribute, decks));
			}
		}

		/// <summary>Drops the decks of the formats that use a sub class.</summary>
		public void RemoveUseSubClassDeckList()
		{
			DeckGroupList.RemoveAll(x => FormatBehaviorManager.GetDefaultBehaviour(x.DeckFormat).UseSubClass);
		}

		/// <summary>Shows the pre-rotation decks while isVisible, and drops them otherwise.</summary>
		public void ForceVisiblePreRotation(bool isVisible)
		{
			if (!isVisible) {
				DeckGroupList.RemoveAll(x => x.DeckFormat == Format.PreRotation);
			}
		}

		/// <summary>The deck of that kind, id and format; null when there is none.</summary>
		public DeckData GetDeckByAttribute(DeckAttributeType attributeType, int deckId, Format format)
		{
			return DeckGroupList.Where(x => x.DeckFormat == format && x.AttributeType == attributeType).SelectMany(x => x.DeckDataList).FirstOrDefault(x => x.GetDeckID() == deckId);
		}

		/// <summary>The groups of the format.</summary>
		public List<DeckGroup> SelectDeckGroupList(Format format)
		{
			return DeckGroupList.Where(x => x.DeckFormat == format).ToList();
		}

		/// <summary>True when a group of the format holds a deck with cards.</summary>
		public bool IsExistDeckListByFormat(Format format)
		{
			return DeckGroupList.Any(x => x.DeckFormat == format && x.DeckDataList.Any(d => !d.IsNoCard()));
		}
	}
}
