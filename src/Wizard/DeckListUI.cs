using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>The deck list screen; the format it shows outlives it.</summary>
	public class DeckListUI : UIBase
	{
		public static Format NtFormat { get; private set; } = Format.Rotation;

		[SerializeField]
		private NtDeckDetailDialog _deckDetailDialogPrefab;

		private NtDeckDetailDialog _deckDetailDialog;

		public static void ntSetFormat(Format format)
		{
			NtFormat = format;
		}

		/// <summary>Opens the deck list of format as the deck page.</summary>
		public static void ChangeSceneToDeckList(Format format)
		{
			Data.CurrentFormat = format;
			ntSetFormat(format);
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtDeckPage, null, new DeckListUIParam(format, null));
		}

		/// <summary>Opens the detail dialog of a deck of the list; editing and deleting are offered for the player's own decks.</summary>
		public NtDeckDetailDialog OpenDeckDetailDialog(DeckData deck, Action editAction, Action deleteAction, Action viewerAction)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.L);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
			NtDeckDetailDialog detail = Instantiate(_deckDetailDialogPrefab);
			dialog.SetObj(detail.gameObject);
			_deckDetailDialog = detail;
			detail.Init(this, deck, null);
			detail.UpdateDialogButton(!deck.IsRentalDeck, deck.IsRecommendDeck(), editAction, deleteAction, viewerAction);
			dialog.OnClose = detail.Final;
			return detail;
		}

		/// <summary>Gets the deck list again; the open detail dialog gets its deck's new copy, which onReload receives.</summary>
		public void ReloadDeckList(bool isForce, Action<DeckData> onReload)
		{
			DeckInfoTask task = new DeckInfoTask(false);
			task.SetParameter(NtFormat);
			StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, code =>
			{
				DeckData deck = task.DeckGroupListData.GetDeckByAttribute(_deckDetailDialog.Deck.DeckAttributeType, _deckDetailDialog.GetDeckId(), _deckDetailDialog.Deck.Format);
				if (deck != null)
				{
					_deckDetailDialog.SetDeck(deck);
				}
				onReload(_deckDetailDialog.Deck);
			}));
		}
	}
}
