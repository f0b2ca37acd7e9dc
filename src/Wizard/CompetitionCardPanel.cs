/*
 * Shows the current competition's name, a status title, the next status and a countdown on a card,
 * and keeps the countdown up to date. PanelImageUpdate picks one of four states from IsEntry,
 * IsEntryTimeEnd and the competition data, and formats the remaining time. It passes the
 * entry-time-end flag to CompetitionEntry, then schedules itself again through a coroutine at the
 * next minute boundary. It also runs on enable and when the app resumes. Update runs every frame
 * to recolour a white panel line and to sync the badge with the notification flag.
 */
using UnityEngine;

namespace Wizard
{
	public class CompetitionCardPanel : MonoBehaviour
	{
		/// <summary>競技場の名前</summary>
		[SerializeField]
		private UILabel _nameLabel;

		/// <summary>時間周りの次のステータス名</summary>
		[SerializeField]
		private UILabel _infoNextTimeLabel;

		/// <summary>時間周りの現在のステータス名</summary>
		[SerializeField]
		private UILabel _infoTitleLabel;

		/// <summary>時間周りのラベルの数値</summary>
		[SerializeField]
		private UILabel _infoTimeLabel;

		/// <summary>参加可能なのに参加申請していないとき</summary>
		[SerializeField]
		private CompetitionEntry _competitionEntry;

		/// <summary>公式大会参加前、参加後のオブジェクトのルート</summary>
		[SerializeField]
		private GameObject _competitionEntryRoot;

		/// <summary>バトルから申請ボタンが押された時バッチが付く様にする</summary>
		[SerializeField]
		private GameObject _competitionBadge;

		/// <summary>線の色</summary>
		[SerializeField]
		private UISprite _panelLineSprite;

		/// <summary>1分</summary>
		private const int SECONDS_PER_MINUTE = 60;

		/// <summary>パネルの線の色</summary>
		private static readonly Color PanelLineColor = new Color(0.7529412f, 0.13333334f, 0.13333334f);

		/// <summary>エントリーしているかどうか</summary>
		public bool IsEntry { get; set; }

		/// <summary>エントリー時間終了しているか</summary>
		public bool IsEntryTimeEnd { get; set; }

		/// <summary>最初に見た時の参加ボタンの活性をimageUpdate時に使用</summary>
		private bool _firstInitialize = false;

		/// <summary>表示更新タイマー</summary>
		private Coroutine _panelImageUpdateTimer;

		/// <summary>
		/// 有効になった時の処理
		/// </summary>
		private void OnEnable()
		{
			PanelImageUpdate();
		}

		/// <summary>
		/// 各時間取得
		/// </summary>
		public void Update()
		{
			SetPanelLineColor();

			if (Data.ArenaData.CompetitionData != null)
			{
				// While the entry root is shown, the badge here is always hidden; otherwise it
				// follows the notification flag that CompetitionEntry writes.
				if (_competitionEntryRoot.gameObject.activeSelf == true)
				{
					_competitionBadge.SetActive(false);
				}
				else
				{
					_competitionBadge.SetActive(Data.MyPageNotifications.data.IsCompetitionBadge);
				}
			}
		}

		/// <summary>
		/// 各大会の画像アップデートテキストのアップデートも行います
		/// </summary>
		/// <param name="callEntryMenuUpdate">参加申請ボタンのアップデートをかけるか</param>
		public void PanelImageUpdate(bool callEntryMenuUpdate = true)
		{
			ArenaCompetition competitionData = Data.ArenaData.CompetitionData;
			SystemText systemText = Data.SystemText;

			// IsEntryTimeEnd is seeded from the data only on the first refresh; after that it
			// changes only through its setter or the zero-time branch below.
			if (_firstInitialize == false)
			{
				_firstInitialize = true;
				IsEntryTimeEnd = competitionData.IsEntryTimeEnd;
			}

			_nameLabel.text = competitionData.CompetitionName;

			string roundText = null;
			double targetTime = 0;
			// optionTime is RemainingServerUnixTime advanced by the realtime clock minus
			// RemainingSinceTime, so it rises by one each real second; every target time below
			// subtracts it from a stored deadline.
			var optionTime = competitionData.RemainingServerUnixTime + Time.realtimeSinceStartup - competitionData.RemainingSinceTime;

			// エントリー可能な条件
			var isShowEntryPanel = Data.ArenaData.CompetitionData.RestEntryCount == 0 && Data.ArenaData.CompetitionData.IsRewardReceived == true;
			// isEntryStatus is true only when not entered, the entry time has not ended and the
			// competition is not finished (no entries left and reward received); that branch
			// counts down to the entry deadline, the others to RemainingUnixTime.
			var isEntryStatus = !IsEntry && !IsEntryTimeEnd && !isShowEntryPanel;

			// 参加申請中の
			if (isEntryStatus == true)
			{
				_infoTitleLabel.text = systemText.Get("Competition_0064");
				targetTime = competitionData.EntryRemainingUnixTime - optionTime;
				_infoNextTimeLabel.text = systemText.Get("Competition_0070");
			}
			// 参加済み＆無料
			else if (IsEntry == true && competitionData.FreebieStatus == ArenaCompetition.FreebieStatusType.Free)
			{
				_infoTitleLabel.text = systemText.Get("Competition_0071");
				targetTime = competitionData.RemainingUnixTime - optionTime;
				_infoNextTimeLabel.text = systemText.Get("Competition_0070");
			}
			// 参加済み＆本参加可能
			else if (IsEntry == true && competitionData.FreebieStatus == ArenaCompetition.FreebieStatusType.CanPermanentEntry)
			{
				_infoTitleLabel.text = systemText.Get("Competition_0009");
				targetTime = competitionData.RemainingUnixTime - optionTime;
				_infoNextTimeLabel.text = systemText.Get("Competition_0048");
			}
			// 参加済み＆出場完了
			else
			{
				_infoTitleLabel.text = systemText.Get("Competition_0010");
				targetTime = competitionData.RemainingUnixTime - optionTime;
				_infoNextTimeLabel.text = systemText.Get("Competition_0049");
			}

			// ゼロ表示
			if (targetTime <= 0)
			{
				roundText = systemText.Get("Colosseum_0058", new string[] { "0" });

				// At zero during the entry state the flag flips and the method runs again once; in
				// that run isEntryStatus is false, so a later branch is chosen and the recursion
				// stops. The rerun uses the default argument, so the entry menu is updated even if
				// this call passed false.
				if (isEntryStatus == true)
				{
					IsEntryTimeEnd = true;

					// 参加申請可能な場合は表示を変更
					PanelImageUpdate();
					return;
				}
			}
			else if (targetTime < 3600)   // 一時間未満は「分」
			{
				// Minutes round up: targetTime 125 gives 125 / 60 = 2, plus 1, so 3 is shown.
				roundText = systemText.Get("Colosseum_0058", new string[] { ((int)(targetTime / SECONDS_PER_MINUTE) + 1).ToString() });
			}
			else if (targetTime < 3600 * 24)  // 1日未満は「時間」
			{
				// Hours and days round down: 7300 shows 2 hours, 90000 shows 1 day.
				roundText = systemText.Get("Colosseum_0057", new string[] { ((int)(targetTime / 3600)).ToString() });
			}
			else
			{
				roundText = systemText.Get("Colosseum_0044", new string[] { ((int)(targetTime / (3600 * 24))).ToString() });
			}

			// 今の分過ぎて次の表示を行うまで
			float seconds = (float)(SECONDS_PER_MINUTE - (optionTime % SECONDS_PER_MINUTE));

			// 開催までの時間か終了してからの時間表示更新
			if (_panelImageUpdateTimer != null)
			{
				StopCoroutine(_panelImageUpdateTimer);
			}
			// The wait runs only to the next whole minute of optionTime: with optionTime 1000.5,
			// 1000.5 % 60 is 40.5, so the refresh comes after 19.5 seconds.
			_panelImageUpdateTimer = StartCoroutine(PanelImageUpdateTimer(seconds));

			// A timer is restarted on every call, including calls from OnEnable, resume and the
			// timer itself, replacing any pending one.
			_infoTimeLabel.text = roundText;

			// バッジ更新
			if (callEntryMenuUpdate == true)
			{
				_competitionEntry.EntryMenuUpdate(IsEntryTimeEnd);
			}
		}

		/// <summary>
		/// 時間制御して再更新
		/// </summary>
		/// <param name="seconds">待機時間</param>
		/// <returns>IEnumerator</returns>
		private System.Collections.IEnumerator PanelImageUpdateTimer(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			// Clearing the handle before refreshing lets PanelImageUpdate start a new timer
			// without stopping the one that just finished.
			_panelImageUpdateTimer = null;
			PanelImageUpdate();
		}

		/// <summary>
		/// アプリケーションのポーズ     
		/// </summary>
		/// <param name="pause">ポーズ中か</param>
		private void OnApplicationPause(bool pause)
		{
			if (pause == false)
			{
				PanelImageUpdate();
			}
		}

		/// <summary>
		/// パネルの線の色を変える
		/// </summary>
		private void SetPanelLineColor()
		{
			// Only a white line is replaced, so a colour set elsewhere is kept; the check runs
			// each frame from Update.
			if (_panelLineSprite.color == Color.white)
			{
				_panelLineSprite.color = PanelLineColor;
			}
		}
	}
}
