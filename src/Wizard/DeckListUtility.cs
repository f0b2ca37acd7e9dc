using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>Helpers over deck lists shared by the deck choosing screens.</summary>
	public static class DeckListUtility
	{
		/// <summary>Copies of the deck groups of the deck list last received; none before any.</summary>
		public static List<DeckGroup> DeckGroupDataBaseClone()
		{
			DeckGroupListData data = GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData;
			if (data == null) {
				return new List<DeckGroup>();
			}
			return data.DeckGroupList.Select(x => new DeckGroup(x.DeckFormat, x.AttributeType, x.DeckDataList.Select(d => d.Clone()).ToList())).ToList();
		}

		/// <summary>Keeps only the decks of the class in each group.</summary>
		public static List<DeckGroup> StoryDeckSelectClass(List<DeckGroup> deckGroups, int classId)
		{
			return deckGroups.Select(x => new DeckGroup(x.DeckFormat, x.AttributeType, x.DeckDataList.Where(d => d.GetDeckClassID() == classId).ToList())).ToList();
		}

		/// <summary>Copies of the groups whose decks wear the leader skin given for their class.</summary>
		public static List<DeckGroup> ConvertSkinOverrideDeckGroupList(List<DeckGroup> deckGroups, Dictionary<int, int> deckClassToSkinId)
		{
			return deckGroups.Select(x => new DeckGroup(x.DeckFormat, x.AttributeType, x.DeckDataList.Select(d =>
			{
				if (!deckClassToSkinId.TryGetValue(d.GetDeckClassID(), out int skinId)) {
					return d;
				}
				var copy = d.Clone();
				copy.SetSkinId(skinId);
				return copy;
			}).ToList())).ToList();
		}

		/// <summary>The title of a deck list page: the kind of decks, then the page number from 1.</summary>
		public static string DeckListHeader(DeckAttributeType attributeType, int pageNumber)
		{
			return Data.SystemText.Get("DeckList_" + attributeType) + " " + pageNumber;
		}

		/// <summary>Remembers the deck last edited (and whether it is a trial or default deck) as the next battle's default.</summary>
		public static void SaveLastSelectDeck(int deckId, bool isTrialDeck, bool isDefaultDeck, Format format)
		{
			GameMgr.GetIns().GetDataMgr().SetSelectDeck(format, deckId);
			PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT, (int)format);
			PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.LAST_BATTLE_IS_TRIALDECK, isTrialDeck);
			PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.LAST_BATTLE_IS_DEFDECK, isDefaultDeck);
		}

		/// <summary>Remembers the deck as the one chosen last, for the next battle's default.</summary>
		public static void DataMgrSaveLastSelectDeckData(DeckData deck)
		{
			GameMgr.GetIns().GetDataMgr().SetSelectDeck(deck.Format, deck.GetDeckID());
			GameMgr.GetIns().GetDataMgr().SelectDeckData = deck;
			PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT, (int)deck.Format);
		}
	}
}
