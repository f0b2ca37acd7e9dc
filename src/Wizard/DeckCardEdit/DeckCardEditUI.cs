using System.Collections.Generic;
using System.Linq;
using Cute;
using UnityEngine;

namespace Wizard.DeckCardEdit
{
	/// <summary>
	/// The deck editor screen. The screens that open it leave what to edit in its static members
	/// first: the deck, the classes of a new deck, or the deck to copy. It shows the deck's name,
	/// its card count, a row per card of the deck (a click takes one out) and a row per card its
	/// classes can hold (a click puts one in); save sends deck/update, back leaves without saving.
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

		/// <summary>Set when the editor was opened from a battle's deck choice; it then leaves to the home screen.</summary>
		public bool IsBattleRetry { get; set; }

		[SerializeField]
		private UILabel _deckNameLabel;

		/// <summary>The deck's card count against DeckData.DECK_CARD_NUM.</summary>
		[SerializeField]
		private UILabel _cardCountLabel;

		/// <summary>The rows of the deck's cards.</summary>
		[SerializeField]
		private UIGrid _deckGrid;

		/// <summary>The rows of the cards the deck's classes can hold.</summary>
		[SerializeField]
		private UIGrid _cardPoolGrid;

		/// <summary>A card's row: its button, with the card's name and count on its NameLabel and CountLabel.</summary>
		[SerializeField]
		private UIButton _cardRowOriginal;

		[SerializeField]
		private UIButton _saveButton;

		[SerializeField]
		private UIButton _backButton;

		/// <summary>The cards of the deck being edited.</summary>
		private List<int> _cardIdList = new List<int>();

		private string _deckName;

		protected override void onOpen()
		{
			base.onOpen();
			DeckData source = CopySrcDeckData ?? EditDeck;
			_cardIdList = source != null ? new List<int>(source.GetCardIdList()) : new List<int>();
			_deckName = !string.IsNullOrEmpty(CurrentDeckName) ? CurrentDeckName : (source != null ? source.GetDeckName() : "");
			_deckNameLabel.text = _deckName;
			ShowCards();
			UIManager.GetInstance().OnReadyViewScene();
		}

		/// <summary>The card count and both lists of rows, from the deck's cards.</summary>
		private void ShowCards()
		{
			_cardCountLabel.text = _cardIdList.Count + "/" + DeckData.DECK_CARD_NUM;
			NGUITools.DestroyChildren(_deckGrid.transform);
			foreach (int cardId in _cardIdList.Distinct().OrderBy(id => id)) {
				int id = cardId;
				AddCardRow(_deckGrid, id, () => RemoveCard(id));
			}
			_deckGrid.Reposition();
			NGUITools.DestroyChildren(_cardPoolGrid.transform);
			foreach (CardParameter card in CardMaster.GetInstance().GetCardParameters().Values.Where(IsClassCard).OrderBy(c => c.CardId)) {
				int id = card.CardId;
				AddCardRow(_cardPoolGrid, id, () => AddCard(id));
			}
			_cardPoolGrid.Reposition();
		}

		private void AddCardRow(UIGrid grid, int cardId, EventDelegate.Callback onClick)
		{
			UIButton row = NGUITools.AddChild(grid.gameObject, _cardRowOriginal.gameObject).GetComponent<UIButton>();
			row.gameObject.SetActive(true);
			CardParameter card = CardMaster.GetInstance().GetCardParameterFromId(cardId);
			row.transform.Find("NameLabel").GetComponent<UILabel>().text = card != null ? card.CardName : cardId.ToString();
			row.transform.Find("CountLabel").GetComponent<UILabel>().text = _cardIdList.Count(id => id == cardId).ToString();
			row.onClick.Add(new EventDelegate(onClick));
		}

		/// <summary>A card of the main class, of the sub class where the deck has one, or neutral.</summary>
		private static bool IsClassCard(CardParameter card)
		{
			return card.Clan == CardBasePrm.ClanType.NONE || card.Clan == ClassSet.MainClass || (HasSubClass() && card.Clan == ClassSet.SubClass);
		}

		private static bool HasSubClass()
		{
			return ClassSet.SubClass != CardBasePrm.ClanType.NONE && (int)ClassSet.SubClass != DataMgr.NO_SUB_CLASS;
		}

		private void AddCard(int cardId)
		{
			if (_cardIdList.Count >= DeckData.DECK_CARD_NUM) {
				return;
			}
			_cardIdList.Add(cardId);
			ShowCards();
		}

		private void RemoveCard(int cardId)
		{
			_cardIdList.Remove(cardId);
			ShowCards();
		}

		/// <summary>The slot the deck is saved into: the edited deck's, else the one its opener chose.</summary>
		private static int DeckId {
			get { return EditDeck != null ? EditDeck.GetDeckID() : CurrentDeckId; }
		}

		private static Format DeckFormat {
			get { return EditDeck != null ? EditDeck.Format : Data.CurrentFormat; }
		}

		/// <summary>Sends the deck; once the server took it, the deck list holds it and the editor leaves.</summary>
		private void OnClickSave()
		{
			DeckUpdateTask task = GameMgr.GetIns().GetDeckUpdateTask();
			int subClassId = HasSubClass() ? (int)ClassSet.SubClass : DataMgr.NO_SUB_CLASS;
			task.SetParameter(DeckId, DeckFormat, (int)ClassSet.MainClass, subClassId, _deckName, _cardIdList);
			task.CallbackOnSuccess = _ => {
				KeepSavedDeck(subClassId);
				Leave();
			};
			StartCoroutine(Toolbox.NetworkManager.Connect(task));
		}

		/// <summary>Puts the saved deck into the deck list the program holds, incomplete below DECK_CARD_NUM cards.</summary>
		private void KeepSavedDeck(int subClassId)
		{
			DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
			if (dataMgr.CurrentDeckListParamData == null) {
				dataMgr.CurrentDeckListParamData = new DeckGroupListData(new List<DeckGroup>());
			}
			DeckData deck = dataMgr.CurrentDeckListParamData.GetDeckByAttribute(DeckAttributeType.CustomDeck, DeckId, DeckFormat);
			if (deck == null) {
				DeckGroup group = dataMgr.CurrentDeckListParamData.DeckGroupList.FirstOrDefault(g => g.DeckFormat == DeckFormat && g.AttributeType == DeckAttributeType.CustomDeck);
				if (group == null) {
					group = new DeckGroup(DeckFormat, DeckAttributeType.CustomDeck, new List<DeckData>());
					dataMgr.CurrentDeckListParamData.DeckGroupList.Add(group);
				}
				deck = new DeckData(DeckFormat, DeckAttributeType.CustomDeck);
				deck.SetDeckID(DeckId);
				group.DeckDataList.Add(deck);
			}
			deck.SetDeckClassID((int)ClassSet.MainClass);
			deck.SetDeckSubClassID(subClassId);
			deck.SetDeckName(_deckName);
			deck.SetCardIdList(_cardIdList, false);
			deck.SetDeckIsComplete(_cardIdList.Count == DeckData.DECK_CARD_NUM);
		}

		private void OnClickBack()
		{
			Leave();
		}

		/// <summary>Back to the deck page of the deck's format, or to the home screen after a battle's deck choice.</summary>
		private void Leave()
		{
			if (IsBattleRetry) {
				UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
			} else {
				DeckListUI.ChangeSceneToDeckList(DeckFormat);
			}
		}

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

		/// <summary>Sends the player's choice of premium cards for copied decks; it is kept once the server took it.</summary>
		public static void SendConfigUpdateFoilPreferred(bool isFoilPreferred)
		{
			ConfigUpdateFoilPreferredTask task = new ConfigUpdateFoilPreferredTask();
			task.SetParameter(isFoilPreferred);
			UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, _ => Data.Load.data._userConfig.IsFoilPreferred = isFoilPreferred));
		}
	}
}
