using System.Collections;
using Cute;
using UnityEngine;
using Wizard;
using Wizard.DeckCardEdit;

namespace Zenvalor
{
	/// <summary>
	/// The deck page view scene (UIManager.ViewScene.NtDeckPage) that the home screen's card item
	/// leads to: the player's decks of the format the scene change gave (DeckListUIParam; the last
	/// shown format without one), a row a deck. A row opens the deck's detail dialog, which leads to
	/// the deck's editing and its skin list.
	/// </summary>
	public class NtDeckPage : UIBase
	{
		public MyPageCardPanel[] _cardPanelList = new MyPageCardPanel[0];

		[SerializeField]
		private DeckListUI _deckListUI;

		[SerializeField]
		private UIGrid _deckGrid;

		/// <summary>A deck's row: its button, with the deck's name on its label.</summary>
		[SerializeField]
		private UIButton _deckItemOriginal;

		protected override void onOpen()
		{
			DeckListUIParam param = UIManager.GetInstance().GetCurrentSceneParam<DeckListUIParam>();
			Format format = param != null ? param.Format : DeckListUI.NtFormat;
			Data.CurrentFormat = format;
			DeckListUI.ntSetFormat(format);
			StartCoroutine(LoadDeckList(format));
		}

		private IEnumerator LoadDeckList(Format format)
		{
			DeckInfoTask task = new DeckInfoTask(false);
			task.SetParameter(format);
			yield return Toolbox.NetworkManager.Connect(task, _ => ShowDeckList(task.DeckGroupListData, format), BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
		}

		private void ShowDeckList(DeckGroupListData deckList, Format format)
		{
			foreach (DeckGroup group in deckList.SelectDeckGroupList(format)) {
				foreach (DeckData deck in group.DeckDataList) {
					UIButton row = NGUITools.AddChild(_deckGrid.gameObject, _deckItemOriginal.gameObject).GetComponent<UIButton>();
					row.gameObject.SetActive(true);
					row.GetComponentInChildren<UILabel>().text = deck.GetDeckName();
					row.onClick.Add(new EventDelegate(() => OpenDeckDetail(deck)));
				}
			}
			_deckGrid.Reposition();
			UIManager.GetInstance().OnReadyViewScene();
		}

		/// <summary>The deck's detail dialog; editing opens the deck in the deck editor.</summary>
		private void OpenDeckDetail(DeckData deck)
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			_deckListUI.OpenDeckDetailDialog(deck, () => {
				DeckCardEditUI.SetDeckEditParameter(deck);
				UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.DeckCardEdit);
			}, null, null);
		}
	}
}
