using System;
using System.Collections;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// An arena's entry card on the home screen: the entry and resume buttons and the entry dialog.
	/// The arena wires its own behaviour into the delegates in EntryBaseInit.
	/// </summary>
	public abstract class ArenaEntryBase : MonoBehaviour
	{
		/// <summary>Shown while the player has not joined.</summary>
		public UIButton ButtonEntry;

		/// <summary>Shown once the player has joined.</summary>
		public UIButton ButtonResume;

		/// <summary>The content of the entry dialog (its pay buttons).</summary>
		[SerializeField]
		private GameObject _entryDialogPrefab;

		/// <summary>The costs and counts owned shown on the card.</summary>
		public GameObject HeadLineObject { get; private set; }

		protected string _entryDialogTitleText;
		protected bool _isCompetition;
		protected bool _isFreeEntry;
		protected Action _initFunc;
		protected Action _resumeFunc;
		protected Action _freeeEntryFunc;
		protected Action _freeBattleFunc;
		protected Func<bool> _isJoinFunc;
		protected Func<bool> _isFreeBattleCompetition;

		protected virtual void EntryBaseInit(GameObject costRootObject)
		{
			HeadLineObject = costRootObject;
			ButtonEntry.onClick.Clear();
			ButtonEntry.onClick.Add(new EventDelegate(OnClickEntry));
			ButtonResume.onClick.Clear();
			ButtonResume.onClick.Add(new EventDelegate(OnClickResume));
		}

		/// <summary>Adds the arena's dialog component to the dialog content.</summary>
		protected abstract void EntryDialogCreate(GameObject inDialogObject);

		/// <summary>The card is brought up to date each time it is shown.</summary>
		private void OnEnable()
		{
			StartCoroutine(_InitCoroutine());
		}

		/// <summary>
		/// Runs the arena's init and shows entry or resume for the entry state. An arena without an
		/// init function (the tournament) is brought up to date by its card panel, shown after it,
		/// so its buttons follow on the next frame.
		/// </summary>
		protected virtual IEnumerator _InitCoroutine()
		{
			if (_initFunc != null) {
				_initFunc();
			} else {
				yield return null;
			}
			UpdateEntryResumeButton();
		}

		/// <summary>Entry before joining, resume after.</summary>
		protected virtual void UpdateEntryResumeButton()
		{
			bool isJoin = _isJoinFunc();
			ButtonEntry.gameObject.SetActive(!isJoin);
			ButtonResume.gameObject.SetActive(isJoin);
		}

		/// <summary>Brings the costs and counts of the headline up to date.</summary>
		protected void UpdateMenu()
		{
			HeadLineObject.SendMessage("UpdateHeadLine", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A free entry is sent at once; otherwise the dialog asks how to pay.</summary>
		private void OnClickEntry()
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			if (_isFreeEntry) {
				_freeeEntryFunc();
				return;
			}
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
			dialog.SetSize(DialogBase.Size.M);
			dialog.SetTitleLabel(_entryDialogTitleText);
			GameObject content = UnityEngine.Object.Instantiate(_entryDialogPrefab);
			EntryDialogCreate(content);
			content.GetComponent<ArenaEntryDialogBase>().ParentDialog = dialog;
			dialog.SetObj(content);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
		}

		private void OnClickResume()
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			_resumeFunc();
		}
	}
}
