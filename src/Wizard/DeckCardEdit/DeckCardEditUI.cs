using Cute;

namespace Wizard.DeckCardEdit
{
	/// <summary>
	/// The deck editor screen. The screens that open it leave what to edit in its static members
	/// first: the deck, the classes of a new deck, or the deck to copy.
	/// </summary>
	public class DeckCardEditUI : UIBase
	{
		/// <summary>The deck the editor opens on; null for a new deck.</summary>
		public static DeckData EditDeck { get; private set; }

		public static int CurrentDeckId { get; set; }

		public static string CurrentDeckName { get; set; }

		/// <summary>The main and sub class of the deck being made.</summary>
		public static ClassSet ClassSet { get; set; } = new ClassSet(CardBasePrm.ClanType.NONE, CardBasePrm.ClanType.NONE);

		/// <summary>The deck whose cards a new deck copies.</summary>
		public static DeckData CopySrcDeckData { get; set; }

		public static bool IsCopySkinAndSleeve { get; set; }

		public static bool IsCopySubClass { get; private set; }

		public static bool IsCreatedByBuilder { get; set; }

		public static bool IsCreateAuto { get; set; }

		public static ConventionDeckList ConventionDeckList { get; private set; }

		/// <summary>Set when the editor was opened from a battle's deck choice, to go back to it.</summary>
		public bool IsBattleRetry { get; set; }

		/// <summary>Opens the editor on an existing deck.</summary>
		public static void SetDeckEditParameter(DeckData deck, ConventionDeckList conventionDeckList = null)
		{
			EditDeck = deck;
			CopySrcDeckData = null;
			CurrentDeckId = deck.GetDeckID();
			CurrentDeckName = deck.GetDeckName();
			ClassSet = new ClassSet(deck.GetDeckClassID(), deck.GetDeckSubClassID());
			ConventionDeckList = conventionDeckList;
		}

		/// <summary>Opens the editor on a new deck that copies the cards of deck.</summary>
		public static void SetDeckCopyParameter(DeckData deck, bool isCreatedByBuilder, bool isCopySubClass, ConventionDeckList conventionDeckList)
		{
			EditDeck = null;
			CopySrcDeckData = deck;
			ClassSet = new ClassSet(deck.GetDeckClassID(), deck.GetDeckSubClassID());
			IsCreatedByBuilder = isCreatedByBuilder;
			IsCopySubClass = isCopySubClass;
			ConventionDeckList = conventionDeckList;
		}

		/// <summary>Opens the editor on builtDeck's cards, saved into the slot of targetDeck.</summary>
		public static void SetBuildDeckEditParameter(DeckData builtDeck, ConventionDeckList conventionDeckList, DeckData targetDeck)
		{
			EditDeck = targetDeck;
			CopySrcDeckData = builtDeck;
			ClassSet = new ClassSet(builtDeck.GetDeckClassID(), builtDeck.GetDeckSubClassID());
			IsCreatedByBuilder = true;
			ConventionDeckList = conventionDeckList;
		}

		public static void SetIsCopySubClass(bool isCopySubClass)
		{
			IsCopySubClass = isCopySubClass;
		}

		/// <summary>Keeps the player's choice of premium cards for copied decks.</summary>
		public static void SendConfigUpdateFoilPreferred(bool isFoilPreferred)
		{
			Data.Load.data._userConfig.IsFoilPreferred = isFoilPreferred;
		}
	}
}
