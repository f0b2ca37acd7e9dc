using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>One deck tile of a deck list: a deck, a "create new" tile or an empty slot; a click reports the deck.</summary>
	public class DeckUI : MonoBehaviour
	{
		public enum eViewType
		{
			Empty,
			Normal,
			/// <summary>The same as Normal: a tile that shows a deck.</summary>
			DECKUI = Normal,
			CreateNew,
		}

		/// <summary>What one tile shows.</summary>
		public class DeckViewData
		{
			public eViewType ViewType { get; private set; }
			public DeckData Deck { get; private set; }

			public DeckViewData(eViewType viewType, DeckData deck)
			{
				ViewType = viewType;
				Deck = deck;
			}

			/// <summary>Decks with cards as they are; the first empty deck becomes a "create new" tile when isVisibleCreateNew, other empty decks empty slots.</summary>
			public static List<DeckViewData> CreateDeckViewList(List<DeckData> deckList, bool isVisibleCreateNew)
			{
				var list = new List<DeckViewData>();
				bool createNewAdded = false;
				foreach (DeckData deck in deckList) {
					eViewType type = eViewType.Normal;
					if (deck.IsNoCard()) {
						type = isVisibleCreateNew && !createNewAdded ? eViewType.CreateNew : eViewType.Empty;
						createNewAdded |= type == eViewType.CreateNew;
					}
					list.Add(new DeckViewData(type, deck));
				}
				return list;
			}
		}

		/// <summary>The deck's name, shown for a deck tile when the list shows names.</summary>
		[SerializeField]
		private UILabel _nameLabel;
		[SerializeField]
		private UILabel _centerLabel;
		/// <summary>The note shown at the tile's left, such as the deck the quest suggests.</summary>
		[SerializeField]
		private UILabel _appealLabelLeft;
		/// <summary>Shown on a "create new" tile.</summary>
		[SerializeField]
		private GameObject _createNewObj;
		/// <summary>Shown on an empty slot.</summary>
		[SerializeField]
		private GameObject _emptyObj;
		/// <summary>Shown on a deck that cannot go into battle (DeckData.IsUsable).</summary>
		[SerializeField]
		private GameObject _unusableObj;
		/// <summary>Greys the tile while it cannot be chosen.</summary>
		[SerializeField]
		private GameObject _unselectableCover;

		private Action<DeckUI> _onClick;

		public DeckData Deck { get; private set; }
		public eViewType ViewType { get; private set; }
		public bool IsSelectable { get; private set; } = true;

		public void Initialize(Action<DeckUI> onClick, Action<DeckUI> onLongPress)
		{
			_onClick = onClick;
			UIEventListener.Get(gameObject).onClick += g => OnClickDeck();
		}

		public void UpdateView(DeckViewData viewData, bool canUseNonPossessionCard, bool isShowName)
		{
			Deck = viewData.Deck;
			ViewType = viewData.ViewType;
			bool isDeck = ViewType == eViewType.Normal;
			_nameLabel.text = isDeck && isShowName ? Deck.GetDeckName() : "";
			_createNewObj.SetActive(ViewType == eViewType.CreateNew);
			_emptyObj.SetActive(ViewType == eViewType.Empty);
			_unusableObj.SetActive(isDeck && !Deck.IsUsable(canUseNonPossessionCard));
			SetTextCenterLabe("");
			SetTextAppealLabelLeft("");
			SetSelectable(true);
		}

		/// <summary>Hides the plate's option marks; there are none drawn here.</summary>
		public void ClearAllOptionUI(Action onFinish)
		{
			onFinish.Call();
		}

		public void SetSelectable(bool isSelectable)
		{
			IsSelectable = isSelectable;
			_unselectableCover.SetActive(!isSelectable);
		}

		public void SetTextAppealLabelLeft(string text)
		{
			_appealLabelLeft.text = text;
		}

		public void SetTextCenterLabe(string text)
		{
			_centerLabel.text = text;
		}

		private void OnClickDeck()
		{
			if (IsSelectable && _onClick != null) {
				_onClick(this);
			}
		}
	}
}
