using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// The content of an arena's entry dialog: one button for each way to pay (ticket, rupy,
	/// crystal) with its cost. A way the player cannot afford is greyed and refused; the way chosen
	/// is left in _payType for the subclass's Entry.
	/// </summary>
	public abstract class ArenaEntryDialogBase : MonoBehaviour
	{
		[SerializeField]
		private UIButton _ticketButton;
		[SerializeField]
		private UIButton _rupyButton;
		[SerializeField]
		private UIButton _crystalButton;
		[SerializeField]
		private UILabel _mainTextLabel;
		[SerializeField]
		private UILabel _arenaNameLabel;
		[SerializeField]
		private UISprite _ticketSprite;

		protected string _mainTextId;
		protected string _ticketSpriteName;
		protected string _arenaNameTextId;
		protected string _ticketButtonTitleId;
		protected Se.TYPE _entryButtonSe = Se.TYPE.SYS_BTN_DECIDE;

		/// <summary>How the player chose to pay.</summary>
		protected ArenaData.eARENA_PAY _payType;

		/// <summary>The dialog this content is shown in.</summary>
		public DialogBase ParentDialog { get; set; }

		public bool IsCompetition { get; set; }

		/// <summary>Sets the texts, sprite and sound of the arena.</summary>
		protected virtual void Init()
		{
		}

		protected abstract int GetTicketNum();

		protected abstract ArenaEntryDataBase GetEntryData();

		private void Start()
		{
			Init();
			if (!string.IsNullOrEmpty(_mainTextId)) {
				_mainTextLabel.text = Data.SystemText.Get(_mainTextId);
			}
			if (!string.IsNullOrEmpty(_arenaNameTextId)) {
				_arenaNameLabel.text = Data.SystemText.Get(_arenaNameTextId);
			}
			if (!string.IsNullOrEmpty(_ticketSpriteName)) {
				_ticketSprite.spriteName = _ticketSpriteName;
			}
			// The content is a component added at run time (EntryDialogCreate): its ticket button may have no caption.
			UILabel ticketCaption = _ticketButton.GetComponentInChildren<UILabel>();
			if (!string.IsNullOrEmpty(_ticketButtonTitleId) && ticketCaption != null) {
				ticketCaption.text = Data.SystemText.Get(_ticketButtonTitleId);
			}
			InitPayButton(_ticketButton, ArenaData.eARENA_PAY.Ticket);
			InitPayButton(_rupyButton, ArenaData.eARENA_PAY.Rupy);
			InitPayButton(_crystalButton, ArenaData.eARENA_PAY.Crystal);
		}

		/// <summary>A way with no cost is not offered; one the player cannot afford is greyed.</summary>
		private void InitPayButton(UIButton button, ArenaData.eARENA_PAY payType)
		{
			button.gameObject.SetActive(GetCost(payType) > 0);
			UIManager.SetObjectToGrey(button.gameObject, !CanPay(payType));
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(() => OnClickPay(payType)));
		}

		private int GetCost(ArenaData.eARENA_PAY payType)
		{
			ArenaEntryDataBase data = GetEntryData();
			switch (payType) {
			case ArenaData.eARENA_PAY.Ticket:
				return data.ticketCost;
			case ArenaData.eARENA_PAY.Rupy:
				return data.rupyCost;
			case ArenaData.eARENA_PAY.Crystal:
				return data.crystalCost;
			default:
				return 0;
			}
		}

		private int GetOwnedNum(ArenaData.eARENA_PAY payType)
		{
			switch (payType) {
			case ArenaData.eARENA_PAY.Ticket:
				return GetTicketNum();
			case ArenaData.eARENA_PAY.Rupy:
				return PlayerStaticData.UserRupyCount;
			case ArenaData.eARENA_PAY.Crystal:
				return PlayerStaticData.UserCrystalCount;
			default:
				return 0;
			}
		}

		/// <summary>True when the player owns at least the cost of payType.</summary>
		public bool CanPay(ArenaData.eARENA_PAY payType)
		{
			int cost = GetCost(payType);
			return cost > 0 && GetOwnedNum(payType) >= cost;
		}

		/// <summary>Enters paying with payType, or tells the player they own too little.</summary>
		private void OnClickPay(ArenaData.eARENA_PAY payType)
		{
			if (!CanPay(payType)) {
				DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
				dialog.SetSize(DialogBase.Size.S);
				dialog.SetTitleLabel(Data.SystemText.Get("Common_0021"));
				dialog.SetText(Data.SystemText.Get("Arena_0042"));
				dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
				return;
			}
			_payType = payType;
			Entry();
		}

		/// <summary>Plays the entry sound; the subclass then sends the entry paid with _payType.</summary>
		protected virtual void Entry()
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(_entryButtonSe);
		}
	}
}
