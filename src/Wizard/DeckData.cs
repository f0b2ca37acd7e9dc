using System.Collections.Generic;
using LitJson;

namespace Wizard
{
	/// <summary>One of the player's decks: its format, kind, class, leader skin, name and cards.</summary>
	public class DeckData
	{
		/// <summary>A deck is usable in battle only with exactly this many cards.</summary>
		public const int DECK_CARD_NUM = 40;

		/// <summary>The arena formats a tournament is held in.</summary>
		public static class eARENA_LIMIT
		{
			public const Format STANDARD = Format.Rotation;
			public const Format UNLIMITED = Format.Unlimited;
		}

		private int _deckId;
		private int _classId;
		// 10 is no sub class, as the deck screens read it.
		private int _subClassId = 10;
		private bool _isComplete;
		private int _skinId;
		private long _sleeveId;
		private string _deckName;
		private DeckAttributeType _attributeType;

		public Format Format { get; private set; }
		public DeckAttributeType DeckAttributeType { get { return _attributeType; } }

		/// <summary>Why a deck cannot go into battle.</summary>
		public enum UnusableReason
		{
			Unknown,
			MaintenanceCard,
			FormatRestrictCard,
			TooLittleCards,
			TooMuchCards,
			NonPossessionCard,
			ShortageMainClassCards,
			ShortageSubClassCards,
			ShortageBothClassCards,
		}

		/// <summary>A deck lent by the game (trial deck): it cannot be edited.</summary>
		public bool IsRentalDeck { get { return _attributeType == DeckAttributeType.TrialDeck; } }

		/// <summary>The format the deck is copied as.</summary>
		public Format DeckCopyFormat { get { return Format; } }
		public List<int> CardIdList { get; } = new List<int>();

		/// <summary>True when the deck rolls its leader skin from SelectRandomSkinIdList (0 stands for the class's own leader).</summary>
		public bool IsSkinRandom { get; set; }
		public List<int> SelectRandomSkinIdList { get; set; } = new List<int>();

		private int _totalMatchCount;
		private int _totalWin;
		private int _rankMatchCount;
		private int _rankWin;

		public DeckData(Format format, DeckAttributeType attributeType)
		{
			Format = format;
			_attributeType = attributeType;
			_deckName = "";
		}

		public DeckData(JsonData json, Format format, DeckAttributeType attributeType)
			: this(format, attributeType)
		{
			_deckId = json["deck_no"].ToInt();
			_classId = json["class_id"].ToInt();
			_skinId = json.ContainsKey("leader_skin_id") ? json["leader_skin_id"].ToInt() : 0;
			_sleeveId = json.ContainsKey("sleeve_id") ? json["sleeve_id"].ToLong() : 0;
			_deckName = json.ContainsKey("deck_name") ? json["deck_name"].ToString() : "";
			IsSkinRandom = json.ContainsKey("is_random_leader_skin") && json["is_random_leader_skin"].ToInt() == 1;
			if (json.ContainsKey("random_leader_skin_id_array")) {
				for (int i = 0; i < json["random_leader_skin_id_array"].Count; i++) {
					SelectRandomSkinIdList.Add(json["random_leader_skin_id_array"][i].ToInt());
				}
			}
			_isComplete = json.ContainsKey("is_complete_deck") && json["is_complete_deck"].ToInt() == 1;
			_totalMatchCount = json.ContainsKey("total_match_count") ? json["total_match_count"].ToInt() : 0;
			_totalWin = json.ContainsKey("total_win") ? json["total_win"].ToInt() : 0;
			_rankMatchCount = json.ContainsKey("rank_match_count") ? json["rank_match_count"].ToInt() : 0;
			_rankWin = json.ContainsKey("rank_win") ? json["rank_win"].ToInt() : 0;
			if (json.ContainsKey("card_id_array")) {
				for (int i = 0; i < json["card_id_array"].Count; i++) {
					CardIdList.Add(json["card_id_array"][i].ToInt());
				}
			}
		}

		public int GetDeckID()
		{
			return _deckId;
		}

		public int GetDeckClassID()
		{
			return _classId;
		}

		/// <summary>The leader skin; with isOriginal the class's own leader rather than an override.</summary>
		public int GetSkinId(bool isOriginal = false)
		{
			return _skinId;
		}

		/// <summary>Shows the deck with another leader skin (a story chapter's leader).</summary>
		public void SetSkinId(int skinId)
		{
			_skinId = skinId;
		}

		/// <summary>The leader skin as set on the deck, whatever shows it.</summary>
		public int GetRawSkinId()
		{
			return _skinId;
		}

		public bool GetDeckIsComplete()
		{
			return _isComplete;
		}

		/// <summary>1 for a deck of one class, 3 for one with a sub class (a sub class of 10 is none).</summary>
		public int GetDeckType()
		{
			return _subClassId != 10 ? 3 : 1;
		}

		public int GetTotalMatchCount()
		{
			return _totalMatchCount;
		}

		public int GetTotalWin()
		{
			return _totalWin;
		}

		public int GetRankMatchCount()
		{
			return _rankMatchCount;
		}

		public int GetRankWin()
		{
			return _rankWin;
		}

		public long GetDeckSleeveID()
		{
			return _sleeveId;
		}

		public string GetDeckName()
		{
			return _deckName;
		}

		public bool IsNoCard()
		{
			return CardIdList.Count == 0;
		}

		public bool IsUsable(bool canUseNonPossessionCard = false)
		{
			return IsUsable(out _, canUseNonPossessionCard);
		}

		/// <summary>Usable with exactly DECK_CARD_NUM cards.</summary>
		public bool IsUsable(out UnusableReason reason, bool canUseNonPossessionCard = false)
		{
			reason = UnusableReason.Unknown;
			if (CardIdList.Count < DECK_CARD_NUM) {
				reason = UnusableReason.TooLittleCards;
			} else if (CardIdList.Count > DECK_CARD_NUM) {
				reason = UnusableReason.TooMuchCards;
			} else {
				return true;
			}
			return false;
		}

		/// <summary>A deck the game recommends (shown on its own page).</summary>
		public bool IsRecommendDeck()
		{
			return _attributeType == DeckAttributeType.RecommendDeck;
		}

		public List<int> GetCardIdList()
		{
			return CardIdList;
		}

		public void SetCardIdList(List<int> cardIdList, bool isSort)
		{
			CardIdList.Clear();
			CardIdList.AddRange(cardIdList);
			if (isSort) {
				CardIdList.Sort();
			}
		}

		public void SetDeckID(int deckId)
		{
			_deckId = deckId;
		}

		public void SetDeckClassID(int classId)
		{
			_classId = classId;
		}

		public int GetDeckSubClassID()
		{
			return _subClassId;
		}

		public void SetDeckSubClassID(int subClassId)
		{
			_subClassId = subClassId;
		}

		public void SetDeckName(string deckName)
		{
			_deckName = deckName;
		}

		public void SetDeckSleeveID(long sleeveId)
		{
			_sleeveId = sleeveId;
		}

		public void SetDeckIsComplete(bool isComplete)
		{
			_isComplete = isComplete;
		}

		public bool IsDeckAttributeMatch(DeckAttributeType attributeType)
		{
			return _attributeType == attributeType;
		}

		public DeckData Clone()
		{
			return (DeckData)MemberwiseClone();
		}
	}
}
