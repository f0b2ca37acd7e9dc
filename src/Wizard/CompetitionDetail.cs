/*
 * Fills a medium dialog with the rules of a competition: deck format, entry and event periods, the
 * match, loss, entry and challenge limits, and the entry rewards. The first button opens the
 * competition's announcement in a web view and the second starts the competition tips.
 */
using UnityEngine;
using Cute;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard
{
	public class CompetitionDetail : MonoBehaviour
	{
		/// <summary>報酬オブジェクトのプレハブ</summary>
		[SerializeField]
		private GameObject _prefabRewardDialog;

		/// <summary>カードの詳細UI</summary>
		[SerializeField]
		private CardDetailUI _cardDetailDialog;

		/// <summary>生成した報酬オブジェクトを入れる場所</summary>
		[SerializeField]
		private GameObject _rewardRoot;

		/// <summary>フォーマットのラベル</summary>
		[SerializeField]
		private UILabel _formatLabel;

		/// <summary>参加申請時間のラベル</summary>
		[SerializeField]
		private UILabel _entryPeriodTimeLabel;

		/// <summary>開催期間のラベル</summary>
		[SerializeField]
		private UILabel _openPeriodTimeLabel;

		/// <summary>最大試合数のラベル</summary>
		[SerializeField]
		private UILabel _maxNumLabel;

		/// <summary>二連敗したら終了条件のラベル</summary>
		[SerializeField]
		private UILabel _conditionLable;

		/// <summary>参加人数のラベル</summary>
		[SerializeField]
		private UILabel _entryNum;

		/// <summary>最大挑戦できる回数のラベル</summary>
		[SerializeField]
		private UILabel _tryNum;

		/// <summary>大会のアナウンスIDが設定されていない場合のエラーコード</summary>
		private const int COMPETITION_ANNOUNCE_ID_NOT_SET_ERROR_CODE = 5516;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="inDialog">Dialog</param>
		/// <param name="data">公式大会データ</param>
		/// <param name="isEntry">大会をエントリーしているか</param>
		public void Init(DialogBase inDialog, ArenaCompetition data, bool isEntry)
		{
			SystemText systemText = Data.SystemText;

			inDialog.SetSize(DialogBase.Size.M);
			inDialog.SetTitleLabel(systemText.Get("Common_0022"));
			inDialog.SetButtonLayout(DialogBase.ButtonLayout.GrayBtn_GrayBtn);
			inDialog.SetButtonText(systemText.Get("Colosseum_0023"), systemText.Get("Colosseum_0025"), null, null);

			// Any format other than STANDARD gets the second text.
			string format = data.DeckFormat == DeckData.eARENA_LIMIT.STANDARD ? systemText.Get("Common_0154") : systemText.Get("Common_0155");
			_formatLabel.text = systemText.Get("Colosseum_0054", new string[] { format }) + systemText.Get("Colosseum_0093");

			// 参加申請と開催スケジュールの表示
			_openPeriodTimeLabel.text = systemText.Get("Competition_0029") + " : " + data.NowRoundTimeText;
			_entryPeriodTimeLabel.text = systemText.Get("Competition_0028") + " : " + data.EntryTimeText;

			// 最大試合数・条件・参加人数の表示
			_maxNumLabel.text = systemText.Get("Competition_0023", new string[] { data.MaxBattleCount.ToString() });
			_conditionLable.text = systemText.Get("Colosseum_0104", new string[] { data.MaxLoseCount.ToString() });
			_entryNum.text = systemText.Get("Colosseum_0088", new string[] { data.MaxEntryCount.ToString() });
			_tryNum.text = systemText.Get("Competition_0042", new string[] { data.MaxChallengeCount.ToString() });

			inDialog.onPushButton1 = () =>
			{
				// The announcement ID is read from the global competition data when the button is
				// pressed, not from the data argument.
				UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(Data.ArenaData.CompetitionData.AnnounceId);
			};

			inDialog.onPushButton2 = () =>
			{
				UIManager.GetInstance().StartFirstTips(FirstTips.TipsType.CompetitionVer2);
			};

			// 報酬アイテムを生成して保持
			RewardBase rewardObject = NGUITools.AddChild(_rewardRoot, _prefabRewardDialog).GetComponent<RewardBase>();

			// 生成したオブジェクトにカード詳細を渡して挙動をさせる
			rewardObject.SetCardDetailUI(_cardDetailDialog);

			// 報酬アイテムの情報を設定
			foreach (Reward entryReward in data.EntryRewardList)
			{
				// A single RewardBase child holds all entry rewards, added in list order; an empty
				// list leaves it with no items.
				rewardObject.AddReward(entryReward);
			}

			// Reward labels are hidden so only the icons show.
			rewardObject.SetActiveRewardLabel(false);

			// アイテム収集生成完了を行わない様にする
			rewardObject.SetOnlyIconEndCreate(true);

			// The content is moved 10 units forward on z, the same offset the entry-complete
			// dialog content gets.
			transform.localPosition = Vector3.forward * 10;
		}
	}
}
