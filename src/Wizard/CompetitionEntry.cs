/*
 * Drives the competition entry panel: which of the entry, resume and free-battle buttons is shown
 * and enabled, the status and period labels, the entry badge, and the network steps from entry to
 * the lobby. Awake plugs this class's methods into the delegate hooks of ArenaEntryBase, which
 * calls them for resume, join checks and free battle. Initialize copies status and counts from
 * Data.ArenaData only on its first run; later, network callbacks update the local _entryStatus
 * themselves. Each step of the join flow (entry, join, deck fetch, deck choice, deck registration)
 * starts from the previous step's callback.
 */
using System;
using System.Collections;

namespace Wizard
{
	using Cute;
	using UnityEngine;
	using Wizard.Scripts.Network.Data.TaskData.Arena;

	public class CompetitionEntry : ArenaEntryBase
	{
		#region Parameter
		/// <summary>フリーバトルに見えるボタンの変数</summary>
		[SerializeField]
		private UIButton _buttonFreeBattle;

		/// <summary>大会の詳細に使用するプレハブ</summary>
		[SerializeField]
		private GameObject _detailPrefab;

		/// <summary>大会の詳細ボタン</summary>
		[SerializeField]
		private UIButton _detailButton;

		/// <summary>Dialogのコストをヘッダーに表示させるか</summary>
		[SerializeField]
		private GameObject _costRoot;

		/// <summary>開催期間のタイトルのラベル</summary>
		[SerializeField]
		private UILabel _periodTimeTitleLabel;

		/// <summary>開催期間のラベル</summary>
		[SerializeField]
		private UILabel _periodTimeLabel;

		/// <summary>対戦可能回数のラベル</summary>
		[SerializeField]
		private UILabel _ownBeforeStatusLabel;

		/// <summary>対戦可能回数のラベル</summary>
		[SerializeField]
		private UILabel _ownAfterStatusLabel;

		/// <summary>フォーマットのラベル</summary>
		[SerializeField]
		private UILabel _formatLabel;

		/// <summary>挑戦可能回数のラベル</summary>
		[SerializeField]
		private UILabel _retryNumberLabel;

		/// <summary>公式大会を完了した時に開く演出</summary>
		[SerializeField]
		public GameObject CompetitionEntryCompleteDialog;

		/// <summary>参加可能状態のヘッドライン</summary>
		[SerializeField]
		private GameObject _beforeEntryHeadLine;

		/// <summary>参加後の状態のヘッドライン</summary>
		[SerializeField]
		private GameObject _afterEntryHeadLine;

		/// <summary>エントリーボタンに出るバッジ</summary>
		[SerializeField]
		private GameObject _competitionBadge;

		/// <summary>更新活性</summary>
		public bool IsEnableUpdate = true;

		/// <summary>申請期間が終了しているか</summary>
		public bool _isEntryTimeEnd = false;

		/// <summary>エントリー開始</summary>
		public Action EntryAction;
		#endregion

		#region SourceVar

		/// <summary>エントリーステータス</summary>
		private ArenaCompetition.EntryStatusType _entryStatus;

		/// <summary>残りの挑戦回数</summary>
		private int _restChallengeCount = 0;

		/// <summary>残りの参加回数</summary>
		private int _restEntryCount = 0;

		/// <summary>コンプリート時のグレーアウトの倍率</summary>
		private const float GLAY_SCALE = 0.33f;

		/// <summary>通常時のステータス文字の色</summary>
		private Color baseStatusTextColor;

		/// <summary>コンプリート時のステータス文字の色</summary>
		private Color grayStatusTextColor;

		/// <summary>エントリーしているか</summary>
		private bool _isEntry
		{
			// Any status other than NotEntry counts as entered, the same test IsJoin makes.
			get { return _entryStatus != ArenaCompetition.EntryStatusType.NotEntry; }
		}
		#endregion

		#region Unity

		/// <summary>
		/// 最初の処理
		/// </summary>
		private void Awake()
		{
			// _isCompetition must be true or UpdateEntryResumeButton never shows the free-battle
			// button.
			_isCompetition = true;
			IsEnableUpdate = true;

			// ステータス色設定
			baseStatusTextColor = _ownAfterStatusLabel.color;
			// The gray status colour is each RGB channel of the label's starting colour times
			// 0.33; a channel of 0.9 becomes about 0.3.
			grayStatusTextColor = new Color((float)(baseStatusTextColor.r * GLAY_SCALE), (float)(baseStatusTextColor.g * GLAY_SCALE), (float)(baseStatusTextColor.b * GLAY_SCALE), 255);

			EntryBaseInit(_costRoot);
		}
		#endregion

		#region PublicMethod

		/// <summary>
		/// 共通初期化
		/// </summary>
		/// <param name="costRootObject">コストのルートのゲームオブジェクト</param>
		protected override void EntryBaseInit(GameObject costRootObject)
		{
			// The base runs first, then its hooks are replaced with this class's methods; clearing
			// the detail button's handlers first leaves exactly one after repeated init.
			base.EntryBaseInit(costRootObject);

			_entryDialogTitleText = Data.SystemText.Get("Competition_0017");
			_resumeFunc = Resume;
			_isJoinFunc = IsJoin;
			_freeBattleFunc = FreeBattle;
			_isFreeBattleCompetition = IsFreeBattleCompetition;

			_detailButton.onClick.Clear();
			_detailButton.onClick.Add(new EventDelegate(OnClickDetailButton));
		}

		/// <summary>
		/// ダイアログ生成
		/// </summary>
		/// <param name="inDialogObject">Dialog</param>
		protected override void EntryDialogCreate(GameObject inDialogObject)
		{
		}

		/// <summary>
		/// 大会データを取得して参加
		/// </summary>
		private void EntryAndAdmissionCompetition()
		{
			// Pays with crystals; on success the counts are reloaded, the status is reset to
			// NotChallenge, and the join runs as a free-battle join so no challenge is deducted
			// locally.
			var competitionEntryTask = new CompetitionEntryTask();
			competitionEntryTask.SetParameter(ArenaData.eARENA_PAY.Crystal);

			StartCoroutine(Toolbox.NetworkManager.Connect(competitionEntryTask,
				result =>
			{
				this.CompetitionUpdateEntryResumeButton();
				AdmissionCompetition(true);
			}, null, null, true));
		}

		/// <summary>
		/// 再開ボタンの処理
		/// </summary>
		private void Resume()
		{
			// Only three statuses do anything: NotChallenge joins and spends a challenge locally,
			// NotRegistDeck reopens deck choice, InBattle goes to the lobby; any other status is
			// ignored.
			switch (_entryStatus)
			{
				case ArenaCompetition.EntryStatusType.NotChallenge:
					AdmissionCompetition(false);
					break;
				case ArenaCompetition.EntryStatusType.NotRegistDeck:
					DeckListOpen();
					break;
				case ArenaCompetition.EntryStatusType.InBattle:
					UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CompetitionLobby);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// フリーバトルボタンの処理
		/// </summary>
		private void FreeBattle()
		{
			EntryAndAdmissionCompetition();
		}

		/// <summary>
		/// エントリーをしているかどうかのフラグを返します
		/// true：参加済み、false：未参加
		/// </summary>
		/// <returns>エントリーステータスでないならばtrueを返します</returns>
		private bool IsJoin()
		{
			return _entryStatus != ArenaCompetition.EntryStatusType.NotEntry;
		}

		/// <summary>
		/// 参加者が全てのフリーバトルを終わるまではtrue
		/// </summary>
		/// <returns>引数内のフラグたちが満たされた場合、trueを返します</returns>
		private bool IsBeforePermanentEntry()
		{
			// Relies on the declaration order of FreebieStatusType: any value declared before
			// CanPermanentEntry counts as before permanent entry.
			return Data.ArenaData.CompetitionData.FreebieStatus < ArenaCompetition.FreebieStatusType.CanPermanentEntry && !IsCompetitionComplete;
		}

		/// <summary>
		/// コンポーネント初回起動処理
		/// </summary>
		/// <returns>IEnumerator</returns>
		protected override IEnumerator _InitCoroutine()
		{
			// フリーバトルボタンの初期化
			_buttonFreeBattle.onClick.Clear();
			// A click plays the decide sound and then calls whatever _freeBattleFunc holds, which
			// EntryBaseInit sets to FreeBattle.
			_buttonFreeBattle.onClick.Add(new EventDelegate(() =>
			{
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);

				_freeBattleFunc();
			}));

			// The base enumerator is returned, not iterated, so the button wiring above runs as
			// soon as this method is called rather than when the coroutine first steps.
			return base._InitCoroutine();
		}

		/// <summary>
		/// 再開かエントリーかの判定
		/// </summary>
		protected override void UpdateEntryResumeButton()
		{
			// The base first decides between entry and resume; the free-battle button is hidden by
			// default and shown only when the free-battle test passes, which also hides both base
			// buttons.
			base.UpdateEntryResumeButton();

			// フリーバトル無料状態ならフリーバトルボタン
			_buttonFreeBattle.gameObject.SetActive(false);

			if (!_isCompetition || _isFreeBattleCompetition == null || !_isFreeBattleCompetition())
			{
				return;
			}

			ButtonEntry.gameObject.SetActive(false);
			ButtonResume.gameObject.SetActive(false);
			_buttonFreeBattle.gameObject.SetActive(true);
		}

		/// <summary>
		/// 無料フリーバトルに見えるボタンのフラグ
		/// </summary>
		/// <returns>無料フリーバトルに見えるボタンならば、 trueを返します</returns>
		private bool IsFreeBattleCompetition()
		{
			var optionTime = Data.ArenaData.CompetitionData.RemainingServerUnixTime + Time.realtimeSinceStartup - Data.ArenaData.CompetitionData.RemainingSinceTime;
			// isEntryLimit turns true once the entry deadline is behind the server-time estimate:
			// with EntryRemainingUnixTime 5000 and optionTime 5001 it is true and the free-battle
			// button is not offered.
			var isEntryLimit = Data.ArenaData.CompetitionData.EntryRemainingUnixTime - optionTime < 0;

			// 無料フリーバトル状態でエントリーが参加状態に２つのフラグがtrueならフリーバトルボタン
			return (Data.ArenaData.CompetitionData.FreebieStatus == ArenaCompetition.FreebieStatusType.Free
				&& _entryStatus == ArenaCompetition.EntryStatusType.NotEntry
				&& _restEntryCount > 0 && !isEntryLimit && !IsCompetitionComplete);
		}

		private bool IsCompetitionComplete
		{
			// Finished means no entries left, the reward received and not currently entered.
			get { return this._restEntryCount == 0 && Data.ArenaData.CompetitionData.IsRewardReceived && this._entryStatus == ArenaCompetition.EntryStatusType.NotEntry; }
		}

		private bool IsEnableEntry
		{
			// Entry is possible only when not entered, the entry period is open and the
			// competition is not finished; this picks the headline and the status-label branch.
			get { return !this._isEntry && !this._isEntryTimeEnd && !this.IsCompetitionComplete; }
		}

		/// <summary>
		/// 参加申請ボタン表示と非表示を切り替えるアップデートを行います
		/// </summary>
		/// <param name="isEntryTimeEnd">申請期間が終了しているか</param>
		public void EntryMenuUpdate(bool isEntryTimeEnd)
		{
			// The flag is stored before Initialize because IsEnableEntry and the badge both read
			// it.
			this._isEntryTimeEnd = isEntryTimeEnd;
			Initialize();
		}

		/// <summary>
		/// 初期化を行います
		/// </summary>
		private void Initialize()
		{
			ArenaCompetition competitionData = Data.ArenaData.CompetitionData;
			SystemText systemText = Data.SystemText;

			_isFreeEntry = false;
			// Only the first call after Awake copies status and counts from Data; later calls keep
			// the local values that AdmissionCompetition and the other callbacks change, so a
			// refresh does not undo them.
			if (this.IsEnableUpdate)
			{
				this.IsEnableUpdate = false;
				this._entryStatus = competitionData.EntryStatus;
				this._restChallengeCount = competitionData.RestChallangeCount;
				this._restEntryCount = competitionData.RestEntryCount;
			}

			// 参加した最後の大会を参加した場合表示は行わない
			bool isParticipated = competitionData.CompetitionId <= PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.COMPETITION_JOIN_BUTTON_LATEST_ID);

			// The badge needs the reward not received, no entry, an open entry period, and an ID
			// above the last joined ID that AdmissionCompetition saves; a saved ID of 12 hides it
			// for competition 12 but not 13.
			Data.MyPageNotifications.data.IsCompetitionBadge = !competitionData.IsRewardReceived && _entryStatus == ArenaCompetition.EntryStatusType.NotEntry && _isEntryTimeEnd == false && !isParticipated;
			UIManager.GetInstance()._Footer.UpdateArenaBadgeIcon();

			UpdateMenu();

			// エントリーボタンのバッジ更新
			_competitionBadge.SetActive(Data.MyPageNotifications.data.IsCompetitionBadge);

			ButtonEntry.GetComponentInChildren<UILabel>().text = systemText.Get("Competition_0012");

			bool isEntryResume =
				_entryStatus == ArenaCompetition.EntryStatusType.NotRegistDeck
				|| _entryStatus == ArenaCompetition.EntryStatusType.InBattle;

			// NotRegistDeck and InBattle get the resume text and other statuses get the other
			// text; isEntryResume also feeds the status colour below.
			ButtonResume.GetComponentInChildren<UILabel>().text = isEntryResume ? systemText.Get("Arena_0024") : systemText.Get("Arena_0034");

			_buttonFreeBattle.GetComponentInChildren<UILabel>().text = systemText.Get("Competition_0065");

			string deckFormat = competitionData.DeckFormat == DeckData.eARENA_LIMIT.STANDARD ?
				systemText.Get("Common_0154") : systemText.Get("Common_0155");

			_formatLabel.text = systemText.Get(
				 "Colosseum_0054",
				new string[] { deckFormat }) + systemText.Get("Colosseum_0093");

			_beforeEntryHeadLine.SetActive(this.IsEnableEntry);
			_afterEntryHeadLine.SetActive(!this.IsEnableEntry);

			// 参加状態の更新を行います
			bool isEnableJoin = true;

			// ステータス文字を通常色で表示するかどうかのフラグ
			bool isCompleteRedFlag = true;

			// 開催期間を表示するかどうかのフラグ
			// ・false → 申請期間
			// ・true → 開催期間
			var optionTime = Data.ArenaData.CompetitionData.RemainingServerUnixTime + Time.realtimeSinceStartup - Data.ArenaData.CompetitionData.RemainingSinceTime;
			var isEntryLimit = Data.ArenaData.CompetitionData.EntryRemainingUnixTime - optionTime < 0;

			// The event period is shown once entered, or after the entry deadline when free
			// challenges have been used while the data says not entered; otherwise the entry
			// period is shown.
			bool dateDividerFlag = this._isEntry || (isEntryLimit && competitionData.FreebieChallengeCount > 0 && competitionData.IsEntry == false);

			_periodTimeTitleLabel.text = dateDividerFlag ? systemText.Get("Competition_0029") : systemText.Get("Competition_0028");
			_periodTimeLabel.text = dateDividerFlag ? competitionData.NowRoundTimeText : competitionData.EntryTimeText;

			// 参加申請可能な場合
			if (this.IsEnableEntry)
			{
				// 未参加
				this._ownBeforeStatusLabel.text = systemText.Get("Competition_0063", new[] { competitionData.MaxFreebieChallengeCount.ToString() });
				this._ownBeforeStatusLabel.fontSize = 21;

				this._retryNumberLabel.text = systemText.Get("Competition_0024");
				isEnableJoin = true;
			}
			else
			{
				string agreementText = string.Empty;
				// Branches are tried in order and the first match sets the text: entry closed
				// before entering, champion, no challenges left, free status, permanent entry
				// possible, otherwise the remaining challenges.
				if (!this._isEntry && _isEntryTimeEnd)
				{
					// 未参加で参加申請期間が終了している場合
					agreementText = systemText.Get("Competition_0075");
					isEnableJoin = false;
				}
				else if (competitionData.IsChampion)
				{
					// 大会を優勝した際
					agreementText = systemText.Get("Colosseum_0038", new string[] { competitionData.CompetitionName });
					// A champion who has not entered gets grayed-out buttons.
					isEnableJoin = this._entryStatus != ArenaCompetition.EntryStatusType.NotEntry;
				}
				else if (this._restChallengeCount == 0)
				{
					// 大会の挑戦回数を全て消費した場合
					agreementText = this.IsCompetitionComplete ? systemText.Get("Competition_0026") : systemText.Get("Colosseum_0051");
					isEnableJoin = this._entryStatus != ArenaCompetition.EntryStatusType.NotEntry;
					// The normal colour is kept only when the competition is finished; challenges
					// used up while it still runs show in gray.
					isCompleteRedFlag = this.IsCompetitionComplete;
				}
				else if (competitionData.FreebieStatus == ArenaCompetition.FreebieStatusType.Free)
				{
					// 無料フリーバトルステータスの場合
					agreementText = systemText.Get("Competition_0072", new string[] { competitionData.FreebieChallengeCount.ToString() });
					isCompleteRedFlag = true;
				}
				else if (competitionData.FreebieStatus == ArenaCompetition.FreebieStatusType.CanPermanentEntry)
				{
					// 無料フリーバトル終了している場合                    
					agreementText = systemText.Get("Competition_0073", new string[] { _restChallengeCount.ToString() });
				}
				else
				{
					// 挑戦可能回数	
					agreementText = systemText.Get("Colosseum_0050", new string[] { _restChallengeCount.ToString() });
					// In the default case the count is grayed while a deck must be registered or a
					// battle is in progress.
					isCompleteRedFlag = !isEntryResume;
				}

				_ownAfterStatusLabel.text = agreementText;
			}

			_ownAfterStatusLabel.color = isCompleteRedFlag ? this.baseStatusTextColor : this.grayStatusTextColor;

			// 参加申請・再開ボタンの活性状態を整えます
			UIManager.SetObjectToGrey(this.ButtonEntry.gameObject, isEnableJoin == false);
			// isEnableJoin stays true in every branch except closed entry, and the champion or
			// no-challenge cases when not entered.
			UIManager.SetObjectToGrey(this.ButtonResume.gameObject, isEnableJoin == false);
		}

		/// <summary>
		/// 公式大会に参加する
		/// </summary>
		/// <param name="isFreeBattleJoin">実行者がフリーバトル参加動作を行っているか</param>
		public void AdmissionCompetition(bool isFreeBattleJoin)
		{
			// 大会参加タスク
			var task = new CompetitionJoinTask();
			// The request runs on the UIManager instance rather than on this component.
			UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result =>
			{
				// バッチ非表示
				Data.MyPageNotifications.data.IsCompetitionBadge = false;
				// Saving the ID here is what hides the badge for this competition in later calls
				// to Initialize.
				PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.COMPETITION_JOIN_BUTTON_LATEST_ID, Data.ArenaData.CompetitionData.CompetitionId);

				// デッキ登録画面に入るようにしたかったためステータス変更
				_entryStatus = ArenaCompetition.EntryStatusType.NotRegistDeck;
				if (!isFreeBattleJoin)
				{
					// Only a paid join spends a challenge locally; the free-battle path reloads
					// counts from Data before calling.
					_restChallengeCount--;
				}

				// 一応初期化
				Initialize();

				// デッキ一覧表示
				DeckListOpen();
			}, null, null, true));
		}

		/// <summary>
		/// 公式大会デッキ編成の実装
		/// </summary>
		public void DeckListOpen()
		{
			// 参加状態の判定
			UpdateEntryResumeButton();

			GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Competition;

			// 受け取ったフォーマットに合わせてデッキ取得
			DeckInfoTask task = new DeckInfoTask(false);
			// The deck request uses the competition's deck format, and the selector is opened in
			// single-format mode.
			task.SetParameter(Data.ArenaData.CompetitionData.DeckFormat);

			UIManager.GetInstance().StartCoroutine(
				Toolbox.NetworkManager.Connect(task, EntryTaskResult =>
				{
					DeckSelectUIDialog.Create(
						Data.SystemText.Get("Competition_0006"),
						task.DeckGroupListData,
						Data.ArenaData.CompetitionData.DeckFormat,
						DeckSelectUIDialog.eFormatChangeUIType.SingleFormat,
						true,
						this.CreateDeckSelectConfirmDialog);
				}));
		}

		/// <summary>
		///  デッキ選択決定確認ダイアログを作成し、デッキ一覧画面に備えます
		/// </summary>
		/// <param name="dialogDeckList">デッキ一覧画面のダイアログ</param>
		/// <param name="deck">選択されたデッキ</param>
		private void CreateDeckSelectConfirmDialog(DialogBase dialogDeckList, DeckData deck)
		{
			// An unusable deck opens the incomplete-deck dialog and stops here; only a usable deck
			// reaches the confirm dialog, whose decide button registers it.
			if (!deck.IsUsable())
			{
				InCompleteDeckDecideDialog.Create(dialogDeckList, deck, null, false, null);
				return;
			}

			var dialog = CompleteDeckDecideDialog.CreateForSingleDeck(
				dialogDeckList,
				deck,
				true,
					() =>
					{
						GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
						this.DeckSetAndMoveCompetition(deck);
					},
				null);

			dialog.DecisionUI.CardDetailCustomize = detailUI =>
			{
				detailUI.IsShowFlavorTextButton = false;
				detailUI.IsShowVoiceButton = false;
				detailUI.IsShowEvolutionButton = false;
			};

			// The standard decision UI is made invisible and the DeckDecisionCompetition content
			// is placed in the dialog instead, set up with the same deck.
			dialog.DecisionUI.gameObject.GetComponent<UIWidget>().alpha = 0f;

			var decideDeckForCompetition = UnityEngine.Object.Instantiate(
				Toolbox.ResourcesManager.LoadObject<DeckDecisionCompetition>("UI/DeckList/DeckDecisionCompetition", false, false));
			dialog.Dialog.SetObj(decideDeckForCompetition.gameObject);
			decideDeckForCompetition.Init(deck);

			// SortingOrder修正
			dialog.DecisionUI.transform.SetParent(decideDeckForCompetition.transform.parent.transform);
		}

		/// <summary>
		///  公式大会参加するにバトルへと行く遷移を行います
		/// </summary>
		/// <param name="inDeckData">デッキのデータ</param>
		private void DeckSetAndMoveCompetition(DeckData inDeckData)
		{
			// 公式大会時は大会サーバーの処理を挟む
			Data.ArenaData.CompetitionData.DeckList.Clear();
			// The competition deck list is replaced so it holds exactly the chosen deck before the
			// register request is sent.
			Data.ArenaData.CompetitionData.DeckList.Add(inDeckData);

			// Whether the deck is published comes from a saved preference.
			bool setPublished = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.COMPETITION_PUBLISHED_SETTING);

			var task = new CompetitionRegisterDeckTask();
			task.SetParameter(new System.Collections.Generic.List<DeckData>() { inDeckData }, setPublished);

			StartCoroutine(Toolbox.NetworkManager.Connect(task, result =>
			{
				// デッキを登録したら状態変更をかける
				_entryStatus = ArenaCompetition.EntryStatusType.InBattle;
				// The status moves to InBattle locally so a later Resume press goes to the lobby.
				UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CompetitionLobby);
			}));
		}

		/// <summary>
		/// ボタンの情報を更新
		/// </summary>
		public void CompetitionUpdateEntryResumeButton()
		{
			_restEntryCount = Data.ArenaData.CompetitionData.RestEntryCount;
			_restChallengeCount = Data.ArenaData.CompetitionData.RestChallangeCount;
			// After a paid entry the status is forced to NotChallenge, so the panel treats the
			// player as entered but not yet joined; EntryAction then runs.
			_entryStatus = ArenaCompetition.EntryStatusType.NotChallenge;

			EntryAction();
		}

		/// <summary>
		/// 公式大会の詳細ボタンを押した際の処理
		/// </summary>
		public void OnClickDetailButton()
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			GameObject detailObj = (GameObject)GameObject.Instantiate(_detailPrefab);
			dialog.SetObj(detailObj);

			// The detail dialog reads the global competition data at the moment the button is
			// pressed.
			detailObj.GetComponent<CompetitionDetail>().Init(dialog, Data.ArenaData.CompetitionData, _isEntry);
		}
		#endregion
	}
}
