/*
 * Competition version of the arena entry dialog. It sets the message, name text and sound, gives
 * the base class the colosseum ticket count and the competition data, and sends the permanent
 * entry. On success it closes the parent dialog and opens a completion dialog that shows the entry
 * rewards. Closing that dialog goes to the competition lobby.
 */
namespace Wizard
{
	using Cute;
	using UnityEngine;
	using Wizard.Scripts.Network.Data.TaskData.Arena;

	public class CompetitionEntryDialog : ArenaEntryDialogBase
	{
		#region Paramater
		/// <summary>報酬オブジェクトのプレハブ</summary>
		[SerializeField]
		private GameObject _prefabRewardDialog;

		/// <summary>カードの詳細UI</summary>
		[SerializeField]
		private CardDetailUI _cardDetailDialog;

		/// <summary>本文のラベル</summary>
		[SerializeField]
		private UILabel _mainText;

		/// <summary>公式大会参加完了ダイアログ</summary>
		[SerializeField]
		private GameObject _competitionEntryCompleteDialog;
		#endregion

		#region Source

		/// <summary>
		/// 初期化
		/// </summary>
		protected override void Init()
		{
			this.IsCompetition = true;

			// The message differs when CunnrentWinCount is above zero; both texts insert
			// MaxChallengeCount.
			var isWin = Data.ArenaData.CompetitionData.CunnrentWinCount > 0;

			this._mainText.text = isWin
				? Data.SystemText.Get("Competition_0062", new[] { Data.ArenaData.CompetitionData.MaxChallengeCount.ToString() })
				: Data.SystemText.Get("Competition_0069", new[] { Data.ArenaData.CompetitionData.MaxChallengeCount.ToString() });

			this._arenaNameTextId = "Competition_0035";
			this._entryButtonSe = Se.TYPE.SYS_BTN_DECIDE;
		}

		/// <summary>
		/// 公式大会ポイント取得
		/// </summary>
		/// <returns>所持コロシアムチケットポイント</returns>
		protected override int GetTicketNum()
		{
			return PlayerStaticData.UserColosseumTicketNum;
		}

		/// <summary>
		/// 大会データを取得
		/// </summary>
		/// <returns>大会データ</returns>
		protected override ArenaEntryDataBase GetEntryData()
		{
			return Data.ArenaData.CompetitionData;
		}

		/// <summary>
		/// 本参加エントリー実施
		/// </summary>
		protected override void Entry()
		{
			// The base entry step runs first, and the request sends the current _payType.
			base.Entry();

			var competitionPermanentEntryTask = new CompetitionPermanentEntryTask();
			competitionPermanentEntryTask.SetParameter(this._payType);

			StartCoroutine(Toolbox.NetworkManager.Connect(competitionPermanentEntryTask, this.EntryTaskSuccess, null, null, true));
		}

		private void EntryTaskSuccess(NetworkTask.ResultCode inResult)
		{
			// The entry dialog closes without a selection before the completion dialog opens.
			this.ParentDialog.CloseWithoutSelect();
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.M);
			dialog.SetTitleLabel(Data.SystemText.Get("Competition_0018"));

			var contentObject = GameObject.Instantiate(this._competitionEntryCompleteDialog);
			dialog.SetObj(contentObject);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);

			this.SetRewardInfo(contentObject);

			contentObject.transform.localPosition = Vector3.forward * 10;

			// The lobby change happens only when the completion dialog closes.
			dialog.OnClose = () =>
				{
					UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CompetitionLobby);
				};
		}

		/// <summary>
		/// 報酬アイテムを生成して表示
		/// </summary>
		/// <param name="root">挿入対象</param>
		public void SetRewardInfo(GameObject root)
		{
			// 報酬アイテムを生成して保持
			RewardBase rewardObject = NGUITools.AddChild(root, this._prefabRewardDialog).GetComponent<RewardBase>();

			// 生成したオブジェクトにカード詳細を渡して挙動をさせる
			rewardObject.SetCardDetailUI(this._cardDetailDialog);

			// 報酬アイテムの情報を設定
			foreach (Reward entryReward in Data.ArenaData.CompetitionData.EntryRewardList)
			{
				rewardObject.AddReward(entryReward);
			}

			// The reward panel depth is set to 8 before AllInEndCreate is called with 0.8.
			rewardObject.GetComponent<UIPanel>().depth = 8;
			rewardObject.AllInEndCreate(0.8f);
		}
		#endregion
	}
}
