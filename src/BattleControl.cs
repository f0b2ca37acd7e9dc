using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.UI;
using Wizard.RoomMatch;
using Wizard.Story;
using BattleResult = Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult;

/// <summary>
/// The battle scene (the view of ViewScene.Battle and PracticePuzzle; a story chapter's battle is
/// the Battle its first half's scenario opens): it builds the battle's managers for a battle
/// against the computer, sets up the player's deck and the opponent's (for a story battle, as its
/// registered battle data says, the AI deck of the story's AI setting), then runs the turns: the player's by touches and the turn end button, the
/// opponent's by the AI, until a leader falls.
/// </summary>
public class BattleControl : BattleController
{
	/// <summary>The turn end button; a click ends the player's turn.</summary>
	public GameObject TurnEndButton { get; private set; }

	/// <summary>Counts down the player's turn (a new one each turn) and ends it when the time runs out; a watch's never runs out.</summary>
	public TurnEndTimeController TurnEndTimeController { get; private set; }

	private BattleManagerBase _battleMgr;

	private bool _isPlayerTurnEnd;

	/// <summary>Seconds between the opponent's moves, so each can be followed.</summary>
	private const float ENEMY_ACTION_INTERVAL = 0.5f;

	public override void onFirstStart()
	{
		IsShowFooterMenu = false;
		GameMgr game = GameMgr.GetIns();
		game.SetBattleCtrl(this);
		if (game.IsNetworkBattle && game.IsWatchBattle)
		{
			StartWatch(game);
			return;
		}
		// A battle against the computer: CreateBattleMgr reads these flags.
		game.IsNetworkBattle = false;
		game.IsWatchBattle = false;
		game.IsReplayBattle = false;
		game.IsPuzzleQuest = UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.PracticePuzzle);
		game.CreateBattleMgr();
		_battleMgr = BattleManagerBase.GetIns();
		DataMgr dataMgr = game.GetDataMgr();
		SelectedStoryInfo storyInfo = Data.SelectedStoryInfo;
		if (dataMgr.m_BattleType == DataMgr.BattleType.Story && storyInfo != null && storyInfo.IsTutorialCategory)
		{
			// A tutorial chapter registers no battle data: the player leads the chapter's character against the chapter's AI (the tutorial master's).
			dataMgr.SetPlayerCharaId(storyInfo.ChapterCharaId.Value);
			dataMgr.SetStoryAILogicAndDeckData(dataMgr.StoryEnemyClassId, storyInfo.ChapterData.EnemyAiId);
		}
		List<int> playerDeck = GetPlayerDeck(dataMgr);
		_battleMgr.SetupBattle(playerDeck, GetEnemyDeck(dataMgr, out string aiDeckName), dataMgr.PlayerCharaId, dataMgr.EnemyCharaId);
		KeepRecoveryRecord(dataMgr, playerDeck);
		_battleMgr.TouchControl = new TouchControl(_battleMgr);
		CreateDetailMgr();
		_battleMgr.CreateEnemyAI(aiDeckName);
		_battleMgr.BattlePlayer.OnTurnEndFinish += () =>
		{
			_isPlayerTurnEnd = true;
			return null;
		};
		TurnEndButton = new GameObject("TurnEndButton");
		TurnEndButton.transform.SetParent(transform, false);
		TurnEndButton.AddComponent<BoxCollider>();
		TurnEndButton.AddComponent<UIButton>();
		UIEventListener.Get(TurnEndButton).onClick = _ => OnClickTurnEnd();
		CreateBattleUI(dataMgr);
		UIManager.GetInstance().OnReadyViewScene();
		StartCoroutine(RunBattle());
	}

	/// <summary>
	/// A recovered battle gives the story back its deck flags; a story battle with a record manager
	/// keeps the record that the title's story recovery reads (its kind, set-up conditions, the
	/// story and the player's deck) until it ends.
	/// </summary>
	private void KeepRecoveryRecord(DataMgr dataMgr, List<int> playerDeck)
	{
		Wizard.BattleMgr.RecoverySingleBattleMgrContentsCreator recovery = _battleMgr.ContentsCreator as Wizard.BattleMgr.RecoverySingleBattleMgrContentsCreator;
		if (recovery != null)
		{
			AreaSelectUI.SetRecoveryData(recovery.GetSetupConditionInfo());
		}
		Wizard.Battle.Recovery.RecoveryRecordManagerBase records = _battleMgr.ContentsCreator == null ? null : _battleMgr.ContentsCreator.RecoveryRecordManager as Wizard.Battle.Recovery.RecoveryRecordManagerBase;
		if (records != null && dataMgr.m_BattleType == DataMgr.BattleType.Story && Data.SelectedStoryInfo != null)
		{
			records.SaveSingleBattle(dataMgr.m_BattleType, new Wizard.Battle.Recovery.SetupConditionInfo
			{
				ScenarioDeckIsPreBuild = Data.StoryInfo.IsPreBuildDeck,
				ScenarioDeckIsTrial = Data.StoryInfo.IsTrialDeck,
				StoryRecoveryData = new StoryRecoveryData(Data.SelectedStoryInfo),
				PlayerDeckCardIds = playerDeck,
			});
		}
	}

	/// <summary>The battle UI's container and, in it, the card detail panels that the touches open.</summary>
	private void CreateDetailMgr()
	{
		_battleMgr.BtlUIContainer = new GameObject("BtlUIContainer");
		_battleMgr.BtlUIContainer.transform.SetParent(transform, false);
		_battleMgr.DetailMgr = new DetailMgr(_battleMgr);
	}

	/// <summary>Seconds the watch waits between the room's messages it replays.</summary>
	private const float WATCH_WAIT_TIME = 0.5f;

	private bool _isWatch;

	/// <summary>A watch of the room's battle: its messages are replayed, the watcher only looks (touches show a card's detail).</summary>
	private void StartWatch(GameMgr game)
	{
		_isWatch = true;
		game.CreateBattleMgr();
		NetworkWatchBattleMgr watchMgr = (NetworkWatchBattleMgr)BattleManagerBase.GetIns();
		_battleMgr = watchMgr;
		watchMgr.SetupBattlePlayers();
		watchMgr.TouchControl = new WatchTouchControl(watchMgr, new BattleCamera(), new BackGroundBase());
		TurnEndTimeController = new WatchTurnEndTimeController(watchMgr, watchMgr.BattlePlayer, new NullTurnEndButtonUi());
		watchMgr.StartWatch(RoomBase.ConnectController, WATCH_WAIT_TIME);
		UIManager.GetInstance().OnReadyViewScene();
	}

	/// <summary>The watch's turn timer runs with the frames.</summary>
	void Update()
	{
		if (_isWatch)
		{
			TurnEndTimeController.Update(Time.deltaTime);
		}
	}

	/// <summary>Leaving a watch ends the watch mode (and a competition's watch), so the next battle is the player's own.</summary>
	protected override void onClose()
	{
		if (_isWatch)
		{
			((NetworkWatchBattleMgr)_battleMgr).EndWatch();
			GameMgr.GetIns().IsWatchBattle = false;
			GameMgr.GetIns().IsNetworkBattle = false;
			// A competition's watch ends too: its comment overlay and comment socket go.
			OCFastCompetitionManager.GetInstance().IsWatchBattle = false;
			OCFastCompetitionManager.GetInstance().CanTalkOnScreen = false;
			OCFastCompetitionDanmakuUI.RemoveUI();
			OCBattleDanmakuSocketManager.GetInstance().Close();
		}
	}

	/// <summary>The class info widgets of the player's class and the opponent's (for the classes that have one).</summary>
	public ClassInfomationUIBase PlayerClassInfomationUI { get; private set; }
	public ClassInfomationUIBase EnemyClassInfomationUI { get; private set; }

	/// <summary>The leaders' figures.</summary>
	public ClassCharacterBase PlayerClassCharacter { get; private set; }
	public ClassCharacterBase EnemyClassCharacter { get; private set; }

	public BattleLogButton BattleLogButton { get; private set; }

	/// <summary>The battle's UI: each side's class info and leader figure, and the battle log button.</summary>
	private void CreateBattleUI(DataMgr dataMgr)
	{
		ClassCharacterMasterData playerChara = dataMgr.GetCharaPrmByCharaId(dataMgr.PlayerCharaId);
		ClassCharacterMasterData enemyChara = dataMgr.GetCharaPrmByCharaId(dataMgr.EnemyCharaId);
		PlayerClassInfomationUI = CreateClassInfomationUI(_battleMgr.BattlePlayer, playerChara == null ? dataMgr.GetPlayerClassId() : playerChara.class_id, true);
		EnemyClassInfomationUI = CreateClassInfomationUI(_battleMgr.BattleEnemy, dataMgr.GetEnemyClassId(), false);
		PlayerClassCharacter = CreateClassCharacter(_battleMgr.BattlePlayer, playerChara, true);
		EnemyClassCharacter = CreateClassCharacter(_battleMgr.BattleEnemy, enemyChara, false);
		GameObject logButton = new GameObject("BattleLogButton");
		logButton.transform.SetParent(transform, false);
		BattleLogButton = logButton.AddComponent<BattleLogButton>();
	}

	private ClassInfomationUIBase CreateClassInfomationUI(BattlePlayer player, int classId, bool isPlayer)
	{
		ClassInfomationUIBase ui;
		switch ((CardBasePrm.ClanType)classId)
		{
			case CardBasePrm.ClanType.MIN:
				ui = new ElfInfomationUI(player, player.BattleView, 1, 1);
				break;
			case CardBasePrm.ClanType.DRAGON:
				ui = new DragonInfomationUI(player, player.BattleView, 1, 1);
				break;
			default:
				return null;
		}
		GameObject status = new GameObject(isPlayer ? "PlayerStatus" : "EnemyStatus");
		status.transform.SetParent(transform, false);
		ui.LoadResources(status.transform, isPlayer).Play();
		ui.SetUpEvent(player);
		ui.ShowInfomation();
		return ui;
	}

	private static ClassCharacterBase CreateClassCharacter(BattlePlayer player, ClassCharacterMasterData chara, bool isPlayer)
	{
		if (chara == null)
		{
			return null;
		}
		ClassCharacterBase character = new ClassCharacterBase(isPlayer);
		character.Load(chara.skin_id.ToString(), player.Class.BattleCardView.CardWrapObject.transform);
		return character;
	}

	/// <summary>The cards of the deck chosen for the battle (a recovered battle's, as its record keeps them); a chapter with a fixed deck plays its class's AI deck.</summary>
	private List<int> GetPlayerDeck(DataMgr dataMgr)
	{
		Wizard.BattleMgr.RecoverySingleBattleMgrContentsCreator recovery = _battleMgr.ContentsCreator as Wizard.BattleMgr.RecoverySingleBattleMgrContentsCreator;
		if (recovery != null)
		{
			return recovery.GetSetupConditionInfo().PlayerDeckCardIds;
		}
		DeckData deck = dataMgr.SelectDeckData;
		if (deck == null || deck.GetDeckID() != dataMgr.GetSelectDeckId() || deck.Format != dataMgr.GetSelectDeckFormat())
		{
			deck = dataMgr.CurrentDeckListParamData == null ? null
				: dataMgr.CurrentDeckListParamData.SelectDeckGroupList(dataMgr.GetSelectDeckFormat()).SelectMany(x => x.DeckDataList).FirstOrDefault(x => x.GetDeckID() == dataMgr.GetSelectDeckId());
		}
		if (deck != null && !deck.IsNoCard())
		{
			return deck.GetCardIdList();
		}
		ClassCharacterMasterData chara = dataMgr.GetCharaPrmByCharaId(dataMgr.PlayerCharaId);
		return GetAIDeck(dataMgr, chara == null ? dataMgr.GetPlayerClassId() : chara.class_id);
	}

	/// <summary>The opponent's cards: a story battle's from its AI setting, a practice battle's from the AI setting of its class and difficulty, another's from the AI deck of the enemy's class; aiDeckName, the AI deck's name.</summary>
	private static List<int> GetEnemyDeck(DataMgr dataMgr, out string aiDeckName)
	{
		AICsvLoadingInfo info = new AICsvLoadingInfo(dataMgr.EnemyClassId, 0, 0);
		if (dataMgr.m_BattleType == DataMgr.BattleType.Story)
		{
			StoryAISettingData setting = Data.Master.StoryAISettingList.GetSettingData(dataMgr.StoryEnemyAiId);
			info = new AICsvLoadingInfo(setting.DeckId, setting.StyleId, setting.EmoteId);
		}
		else if (dataMgr.m_BattleType == DataMgr.BattleType.Practice)
		{
			PracticeAISettingData setting = Data.Master.PracticeAISettingList.GetSettingData(dataMgr.EnemyClassId, dataMgr.PracticeDifficultyDegreeId);
			info = new AICsvLoadingInfo(setting.DeckId, setting.StyleId, setting.EmoteId);
		}
		// The AI's tags for the opponent's choices.
		Data.Master.LoadAICsvList(new List<AICsvLoadingInfo> { info }, null);
		aiDeckName = Data.Master.AIDeckFileNameList.GetFileName(info.DeckId);
		return GetAIDeck(dataMgr, info.DeckId);
	}

	private static List<int> GetAIDeck(DataMgr dataMgr, int deckId)
	{
		AIDataLibrary.DeckData deck = dataMgr.m_AIDataLibrary.SearchDeckData("ai/" + Data.Master.AIDeckFileNameList.GetFileName(deckId));
		return deck.CardDic.SelectMany(x => Enumerable.Repeat(x.Key, x.Value)).ToList();
	}

	private void OnClickTurnEnd()
	{
		if (_battleMgr.TurnPlayer == _battleMgr.BattlePlayer && !_isPlayerTurnEnd)
		{
			_battleMgr.TurnEnd(_battleMgr.BattlePlayer);
		}
	}

	private IEnumerator RunBattle()
	{
		while (!_battleMgr.IsBattleEnd)
		{
			yield return PlayerTurn();
			if (_battleMgr.IsBattleEnd)
			{
				break;
			}
			yield return EnemyTurn();
		}
		yield return ReportMatchFinish(_battleMgr.IsPlayerWin.Value);
		OnBattleFinish(_battleMgr.IsPlayerWin.Value);
	}

	/// <summary>A free or rank match's end is reported to its format's finish API first: a rank match's reply gives the losing streak and the deck's win rate the defeat hint reads.</summary>
	private static IEnumerator ReportMatchFinish(bool isPlayerWin)
	{
		DataMgr.BattleType battleType = GameMgr.GetIns().GetDataMgr().m_BattleType;
		if (battleType != DataMgr.BattleType.FreeBattle && battleType != DataMgr.BattleType.RankBattle)
		{
			yield break;
		}
		MatchFinishTask report = new MatchFinishTask(battleType, Data.CurrentFormat);
		report.SetParameter(isPlayerWin);
		yield return Cute.Toolbox.NetworkManager.Connect(report);
	}

	private IEnumerator PlayerTurn()
	{
		_isPlayerTurnEnd = false;
		_battleMgr.TurnStart(_battleMgr.BattlePlayer);
		TurnEndTimeController = new TurnEndTimeController(_battleMgr, _battleMgr.BattlePlayer, new NullTurnEndButtonUi());
		while (!_isPlayerTurnEnd && !_battleMgr.IsBattleEnd)
		{
			yield return null;
			TurnEndTimeController.Update(Time.deltaTime);
		}
	}

	/// <summary>The opponent plays the cards the AI picks, then attacks with each follower where the AI picks.</summary>
	private IEnumerator EnemyTurn()
	{
		BattleEnemy enemy = _battleMgr.BattleEnemy;
		_battleMgr.TurnStart(enemy);
		_battleMgr.EnemyAI.TurnCount = enemy.Turn;
		BattleCardBase play;
		while (!_battleMgr.IsBattleEnd && (play = _battleMgr.ChooseEnemyPlay()) != null)
		{
			_battleMgr.PlayEnemyCard(play);
			yield return new WaitForSeconds(ENEMY_ACTION_INTERVAL);
		}
		foreach (BattleCardBase attacker in _battleMgr.EnemyAttackers())
		{
			if (_battleMgr.IsBattleEnd || !attacker.IsInplay)
			{
				continue;
			}
			_battleMgr.EnemyAttack(attacker, _battleMgr.ChooseEnemyAttackTarget(attacker));
			yield return new WaitForSeconds(ENEMY_ACTION_INTERVAL);
		}
		yield return new WaitForSeconds(_battleMgr.EnemyAI.GetTurnEndDelay(_battleMgr.BuildAIVirtualField().AllyClass));
		_battleMgr.TurnEnd(enemy);
	}

	/// <summary>The result dialog of the battle ended last; null before.</summary>
	public DialogBase ResultDialog { get; private set; }

	/// <summary>
	/// The battle is over: a dialog tells the result (with the defeat hint on a loss). A story
	/// battle offers a retry, which runs the story's battle result processing (deck choice, then
	/// the battle again), or goes on: to the chapter's second half after a win, to the chapter
	/// selection after a loss. A story battle's end sends the chapter's finish report; a win's next
	/// shows the chapter's rewards first. A free or rank match offers the next match (the deck
	/// choice, then the matching) or the home screen. Any other battle goes back to the home screen.
	/// A main tutorial battle has only its OK (TutorialBattleEnd).
	/// </summary>
	private void OnBattleFinish(bool isPlayerWin)
	{
		// The battle's recovery record goes with its end.
		Wizard.Battle.Recovery.RecoveryRecordManagerBase.DeleteRecoveryFile();
		ResultDialog = UIManager.GetInstance().CreateDialogClose(true);
		ResultDialog.SetTitleLabel(Data.SystemText.Get(isPlayerWin ? "Battle_Result_Win" : "Battle_Result_Lose"));
		if (!isPlayerWin)
		{
			NtBattleFailConditionMaster hint = BattleFailedNtManager.GetInstance().getBattleFailContent();
			if (hint != null)
			{
				ResultDialog.SetText(string.Join("\n", hint.contentIds.Select(id => BattleFailedNtManager.GetInstance().getBattleJumpItem(id))
					.Where(item => item != null).Select(item => Data.SystemText.Get(item.text_id))));
			}
		}
		DataMgr.BattleType battleType = GameMgr.GetIns().GetDataMgr().m_BattleType;
		if (battleType == DataMgr.BattleType.FreeBattle || battleType == DataMgr.BattleType.RankBattle)
		{
			// A free or rank match's result offers the next match, or the home screen.
			ResultDialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
			ResultDialog.SetButtonText(Data.SystemText.Get("Battle_Result_NextMatch"), Data.SystemText.Get("Battle_Result_Home"));
			ResultDialog.onPushButton1 = ShowNextMatchDeckSelect;
			ResultDialog.onPushButton2 = () => BattleEnd(UIManager.ViewScene.MyPage, null, null);
			return;
		}
		SelectedStoryInfo storyInfo = Data.SelectedStoryInfo;
		if (battleType != DataMgr.BattleType.Story || storyInfo == null)
		{
			ResultDialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			ResultDialog.OnClose = () => BattleEnd(UIManager.ViewScene.MyPage, null, null);
			return;
		}
		if (storyInfo.IsTutorial)
		{
			ResultDialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			ResultDialog.OnClose = () => TutorialBattleEnd(storyInfo, isPlayerWin);
			return;
		}
		// The chapter's finish report belongs to its battle's end (sent on the UI manager, which outlives a retry's scene change).
		StoryFinishTask report = new StoryFinishTask(storyInfo);
		report.SetParameter(isPlayerWin);
		UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(report));
		ResultDialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
		ResultDialog.SetButtonText(Data.SystemText.Get("Battle_Result_Retry"), Data.SystemText.Get("Battle_Result_Next"));
		ResultDialog.onPushButton1 = () => StartBattleResultProcessing(storyInfo);
		ResultDialog.onPushButton2 = () =>
		{
			if (!isPlayerWin)
			{
				BattleEnd(storyInfo.ChapterSelectionView, null, null);
				return;
			}
			StartCoroutine(ShowRewardsThenSecondHalf());
		};

		// A win shows the chapter's rewards (the report's missions among them) on the battle's result, then plays the second half.
		IEnumerator ShowRewardsThenSecondHalf()
		{
			while (!report.IsResultSuccess)
			{
				yield return null;
			}
			yield return new StoryResultAnimationAgent().RunUI(new BattleResultUIController(), null, true, false);
			Data.StoryInfo.IsStoryBattleDone = true;
			storyInfo.SetPart(ScenarioPart.SecondHalf);
			BattleEnd(UIManager.ViewScene.Scenario, null, null);
		}
	}

	/// <summary>The deck choice of the match's format, as the home screen's battle item shows it; the deck decided is matched with from the battle's end.</summary>
	private static void ShowNextMatchDeckSelect()
	{
		DeckInfoTask task = new DeckInfoTask(false);
		task.SetParameter(Data.CurrentFormat);
		UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, result =>
			DeckSelectUIDialog.Create(DeckSelectUIDialog.GetTitleByBattleType(GameMgr.GetIns().GetDataMgr().m_BattleType), task.DeckGroupListData, Data.CurrentFormat,
				DeckSelectUIDialog.eFormatChangeUIType.SingleFormat, false, (dialog, deck) => FreeAndRankMatchDeckSelectConfirmDialog.Create(dialog, deck, true), isDefaultDeckSetHide_: true)));
	}

	/// <summary>
	/// A main tutorial battle reports nothing; after a win the story goes on where the tutorial step
	/// says: a chapter whose story already brought the tutorial to its step goes on with the next
	/// chapter's first half, one started in its battle with its own second half. A loss goes back
	/// to the tutorial's map.
	/// </summary>
	private void TutorialBattleEnd(SelectedStoryInfo storyInfo, bool isPlayerWin)
	{
		if (!isPlayerWin)
		{
			BattleEnd(storyInfo.ChapterSelectionView, null, null);
			return;
		}
		if (Data.Load.data._userTutorial.tutorial_step >= storyInfo.ChapterData.TutorialStep)
		{
			storyInfo.SetChapter(storyInfo.NextChapterId.Value, null);
			storyInfo.SetPart(ScenarioPart.FirstHalf);
		}
		else
		{
			storyInfo.SetPart(ScenarioPart.SecondHalf);
		}
		BattleEnd(UIManager.ViewScene.Scenario, null, null);
	}

	/// <summary>The story's battle result processing, run on the UI manager as it outlives this scene.</summary>
	private static void StartBattleResultProcessing(SelectedStoryInfo storyInfo)
	{
		BattleResult.IProcessing[] processings =
		{
			new BattleResult.DeckSelectionDialogDisplay(),
			// The chapter's character follows the deck chosen; the download info, its class.
			new BattleResult.ChapterCharaDecider(),
			new BattleResult.DownloadInfoGetter(),
			new BattleResult.DeckSelectionConfirmDialogDisplay(),
			new BattleResult.Download(),
			new BattleResult.BattleStarter(),
		};
		for (int i = 0; i < processings.Length - 1; i++)
		{
			processings[i].NextProcessing = processings[i + 1];
		}
		DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
		processings[0].Execute(new BattleResult.Parameter(UIManager.GetInstance(), storyInfo, dataMgr.GetSelectDeckFormat(), DeckAttributeType.CustomDeck, null, null));
	}
}
