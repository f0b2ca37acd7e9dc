/*
 * Builds a scenario from four CSV assets loaded as one group, then runs it from Update as a small
 * state machine. The load callback fills the text, name and message tables, turns the command file
 * into step rows, preloads what those rows name and creates the CommandController. Start must come
 * after IsValid turns true, since a step uses that controller. Each Update fires due delayed
 * actions, counts down the auto wait, then runs one step while in EXEC. A step that fills the
 * message window moves to WAIT_MESSAGE; OnEndMessage moves to WAIT_CLICK, and a tap or the auto
 * timer goes back to EXEC or ends.
 */
using Cute;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard.ScenarioCommand;

namespace Wizard
{
	/// <summary>
	/// シナリオ管理クラス. Loads a scenario's command rows and texts, then runs them step by step:
	/// a step that shows a message waits for its end and a tap, a choice waits for the pick.
	/// </summary>
	public class Scenario
	{
		/// <summary>
		/// SetState lets commands set any state; in TRANSWAIT_CHOICES_CHOSEN Update runs no step
		/// and OnClick does nothing, so the scenario holds until EXEC is set again.
		/// </summary>
		public enum STATE
		{
			NONE,
			EXEC,
			WAIT_MESSAGE,
			WAIT_CLICK,
			TRANSWAIT_CHOICES_CHOSEN,
			END,
		}

		private const string PARAM_PREFIX = "scenario_param_";
		private const string TEXT_PREFIX = "scenario_text_";
		private const string NAME_TEXT = "scenario_text_name";
		private const string MESSAGE_PARAM = "scenario_message";
		private const int DEFAULT_MESSAGE_SPEED = 30;
		/// <summary>
		/// Command ids, read from a command row's first column, whose slot 0 names an asset that
		/// ReadCommandAssets preloads.
		/// </summary>
		private const int BG_COMMAND_ID = 10;
		private const int MOVIE_PLAY_COMMAND_ID = 25;
		private const int ITEM_EFFECT_COMMAND_ID = 39;
		private const string MOVIE_PATH = "Movie/";

		private readonly ScenarioUI _view;
		private readonly List<string> _loadedAssets = new List<string>();
		/// <summary>
		/// Pairs of absolute due time (Time.time based) and action, kept in the order they were
		/// added, not sorted by time.
		/// </summary>
		private readonly List<KeyValuePair<float, Action>> _delayedExecs = new List<KeyValuePair<float, Action>>();
		/// <summary>
		/// The same wrapper delegates that sit in _delayedExecs, so ExecuteStep can find and drop
		/// them by reference.
		/// </summary>
		private readonly List<Action> _cancelableExecs = new List<Action>();
		private CommandController _commandController;
		private STATE _state = STATE.NONE;
		private bool _isPause;
		private bool _isAutoMessage;
		/// <summary>
		/// Seconds left before a WAIT_CLICK advances by itself; any negative value means no auto
		/// advance.
		/// </summary>
		private float _autoWaitSec = -1;
		private bool _isValid;

		public Dictionary<string, ScenarioData.BgData> BgList { get; } = new Dictionary<string, ScenarioData.BgData>();
		public Dictionary<string, ScenarioData.CharaData> CharaList { get; } = new Dictionary<string, ScenarioData.CharaData>();
		public Dictionary<string, ScenarioData.MessageData> MessageList { get; } = new Dictionary<string, ScenarioData.MessageData>();
		public Dictionary<string, string> IndividualTextList { get; } = new Dictionary<string, string>();
		public Dictionary<string, string> NameTextList { get; } = new Dictionary<string, string>();
		public Dictionary<string, string> MovieSubtitlesList { get; } = new Dictionary<string, string>();
		public int MessageSpeed { get; } = DEFAULT_MESSAGE_SPEED;
		/// <summary>
		/// Replaced with a fresh object before each step; the step's commands fill it, and a Type
		/// still Unknown afterwards means the step showed no message.
		/// </summary>
		public ScenarioMessageWindowData MessageWindowData { get; private set; } = new ScenarioMessageWindowData();
		public ScenarioLogData LogData { get; private set; } = new ScenarioLogData();
		public ScenarioOption Option { get; }
		public ScenarioResultType Result { get; set; }

		/// <summary>
		/// The command file (Story/Param/scenario_param_ID) has a header, then one command a row: id, count of
		/// values, then the values by slot (an empty value leaves its slot out); an empty row ends a step.
		/// Texts (Story/Text/scenario_text_ID, scenario_text_name) are rows of id, text; the messages
		/// (Story/Param/scenario_message) rows of message id, chara id, name text id.
		/// </summary>
		public Scenario(ScenarioUI view, string scenarioId, ScenarioOption option)
		{
			_view = view;
			Option = option;
			var resourcesManager = Toolbox.ResourcesManager;
			var paramPath = resourcesManager.GetAssetTypePath(PARAM_PREFIX + scenarioId, ResourcesManager.AssetLoadPathType.StortyParam);
			var textPath = resourcesManager.GetAssetTypePath(TEXT_PREFIX + scenarioId, ResourcesManager.AssetLoadPathType.StoryText);
			var namePath = resourcesManager.GetAssetTypePath(NAME_TEXT, ResourcesManager.AssetLoadPathType.StoryText);
			var messagePath = resourcesManager.GetAssetTypePath(MESSAGE_PARAM, ResourcesManager.AssetLoadPathType.StortyParam);
			// All four paths go into one group so Dispose can release them together.
			_loadedAssets.AddRange(new[] { paramPath, textPath, namePath, messagePath });
			// Runs once the group has loaded; until then _commandController is null and IsValid is
			// false.
			resourcesManager.StartCoroutine_LoadAssetGroupAsync(_loadedAssets, () =>
			{
				ReadTexts(textPath, IndividualTextList);
				ReadTexts(namePath, NameTextList);
				// Dictionary.Add throws on a repeated message id, whereas ReadTexts lets a later
				// row overwrite an earlier one.
				foreach (string[] row in ReadCsv(messagePath))
				{
					MessageList.Add(row[0], new ScenarioData.MessageData(row[1], row[2]));
				}
				var commandDatas = ReadCommandDatas(paramPath);
				ReadCommandAssets(commandDatas);
				_commandController = new CommandController(_view, this, commandDatas);
				_isValid = true;
			});
		}

		/// <summary>
		/// A lazy iterator: the asset is loaded only when enumeration starts, and each row comes
		/// back as a string array.
		/// </summary>
		private static IEnumerable<string[]> ReadCsv(string path)
		{
			var textAsset = Toolbox.ResourcesManager.LoadObject(path) as TextAsset;
			foreach (ArrayList row in Utility.ConvertCSV(textAsset.ToString(), true))
			{
				yield return (string[])row.ToArray(typeof(string));
			}
		}

		private static void ReadTexts(string path, Dictionary<string, string> texts)
		{
			foreach (var row in ReadCsv(path))
			{
				texts[row[0]] = row[1];
			}
		}

		/// <summary>
		/// Example: row "10", "2", "bg01", "" gives count 2; slot 0 keeps "bg01" and the empty slot
		/// 1 is dropped, so the entry is ["10", "0", "bg01"].
		/// </summary>
		private static List<string[]> ReadCommandDatas(string path)
		{
			var commandDatas = new List<string[]>();
			foreach (var row in ReadCsv(path))
			{
				if (string.IsNullOrEmpty(row[0]))
				{
					// A null entry marks the end of a step.
					commandDatas.Add(null);
					continue;
				}
				var datas = new List<string> { row[0] };
				int count = int.Parse(row[1]);
				for (int slot = 0; slot < count; slot++)
				{
					if (string.IsNullOrEmpty(row[2 + slot])) continue;
					// Each kept value is stored after its slot index, so the args still know the
					// slot when earlier slots were empty, e.g. values "a", "", "c" give "0", "a",
					// "2", "c".
					datas.Add(slot.ToString());
					datas.Add(row[2 + slot]);
				}
				commandDatas.Add(datas.ToArray());
			}
			return commandDatas;
		}

		/// <summary>
		/// The assets the commands name in their first slot: each background's sprites
		/// (Story/Background/ID, ID_front, ID_filter), each movie with its subtitles (Movie/ID) and
		/// each item effect (Effect/2D/NAME), put in the item window's effect manager.
		/// </summary>
		private void ReadCommandAssets(List<string[]> commandDatas)
		{
			var resourcesManager = Toolbox.ResourcesManager;
			var effectNames = new List<string>();
			var effects = new List<GameObject>();
			foreach (var datas in commandDatas)
			{
				// The name exists only when the first stored pair is slot 0; a row whose slot 0
				// was empty preloads nothing.
				string name = datas != null && datas.Length > 2 && datas[1] == "0" ? datas[2] : null;
				if (name == null) continue;
				switch (int.Parse(datas[0]))
				{
					case BG_COMMAND_ID:
						// Each background name is loaded once, however many commands use it.
						if (BgList.ContainsKey(name)) break;
						var bgPath = resourcesManager.GetAssetTypePath(name, ResourcesManager.AssetLoadPathType.StoryBackground);
						// Resources.Load returns null for a missing sprite, so a background
						// without _front or _filter files gets null in those layers.
						BgList.Add(name, new ScenarioData.BgData(Resources.Load<Sprite>(bgPath), Resources.Load<Sprite>(bgPath + "_front"), Resources.Load<Sprite>(bgPath + "_filter")));
						break;
					case MOVIE_PLAY_COMMAND_ID:
						MovieSubtitlesList[name] = MOVIE_PATH + name;
						break;
					case ITEM_EFFECT_COMMAND_ID:
						if (effectNames.Contains(name)) break;
						// effectNames and effects are added together, so the same index in each
						// refers to the same effect when they are registered.
						effectNames.Add(name);
						effects.Add(UnityEngine.Object.Instantiate(Resources.Load<GameObject>(resourcesManager.GetAssetTypePath(name, ResourcesManager.AssetLoadPathType.Effect2D))));
						break;
				}
			}
			if (effectNames.Count > 0)
			{
				_view.ItemWindow.EffectManager.RegisterEffects(effectNames, effects);
			}
		}

		public bool IsValid()
		{
			return _isValid;
		}

		public void Start()
		{
			SetState(STATE.EXEC);
		}

		public void SetState(STATE state)
		{
			_state = state;
		}

		/// <summary>Runs the action after delaySec; a cancelable one still pending when the next step starts is dropped.</summary>
		public void Exec(float delaySec, Action action, bool isCancel)
		{
			// A delay of zero or less runs the action at once, and it is never tracked as
			// cancelable even if isCancel is set.
			if (delaySec <= 0)
			{
				action();
				return;
			}
			Action delayed = null;
			// The wrapper refers to itself so it can leave _cancelableExecs when it fires; that
			// same wrapper is the value stored in _delayedExecs, which lets ExecuteStep match it.
			delayed = () =>
			{
				_cancelableExecs.Remove(delayed);
				action();
			};
			if (isCancel) _cancelableExecs.Add(delayed);
			// Example: at Time.time 12.0 with a delay of 0.5, the action fires on the first
			// unpaused Update where Time.time is at least 12.5.
			_delayedExecs.Add(new KeyValuePair<float, Action>(Time.time + delaySec, delayed));
		}

		public void Update()
		{
			// Pausing does not push due times back, so actions that came due while paused fire on
			// the first Update after resuming; the auto wait does not count down while paused.
			if (_isPause) return;

			for (int i = 0; i < _delayedExecs.Count; i++)
			{
				if (_delayedExecs[i].Key > Time.time) continue;
				var action = _delayedExecs[i].Value;
				// The entry is removed before the action runs, and i steps back so the item that
				// shifted into slot i is checked next.
				_delayedExecs.RemoveAt(i--);
				action();
			}

			// Example: an interval of 2 seconds at 60 frames per second reaches below zero after
			// about 120 frames and calls Next.
			if (_autoWaitSec >= 0 && _state == STATE.WAIT_CLICK)
			{
				_autoWaitSec -= Time.deltaTime;
				if (_autoWaitSec < 0) Next();
			}

			// Runs after the timers, so a Next made this frame runs the next step in the same
			// frame.
			if (_state == STATE.EXEC) ExecuteStep();
		}

		private void ExecuteStep()
		{
			// 前のステップの取り消し可能な遅延実行は破棄する
			_delayedExecs.RemoveAll(x => _cancelableExecs.Contains(x.Value));
			// The dropped entries are already gone from _delayedExecs, so the tracking list is
			// emptied to match.
			_cancelableExecs.Clear();

			MessageWindowData = new ScenarioMessageWindowData();
			LogData = new ScenarioLogData();
			_commandController.ExecuteStep();

			if (MessageWindowData.Type != ScenarioMessageWindowData.WindowType.Unknown)
			{
				_view.LogsManager.AddLogData(LogData);
				_view.UpdateMessageWindow(MessageWindowData);
				// Only moves on if still EXEC, since a command in this step may have set another
				// state.
				if (_state == STATE.EXEC) _state = STATE.WAIT_MESSAGE;
				// In skip mode the text is completed at once, and OnEndMessage then sends the
				// state straight back to EXEC without waiting for a tap.
				if (_commandController.IsSkipMode) _view.FinishMessageTypewriter();
				return;
			}
			// A step with no message that is not the last leaves the state at EXEC, so steps
			// without messages run one per frame.
			if (_state == STATE.EXEC && _commandController.IsEnd) AllEnd();
		}

		private void AllEnd()
		{
			_state = STATE.END;
			_view.OnAllEnd();
		}

		/// <summary>メッセージ表示完了時: 終端アイコンを出してタップ (オートなら待ち時間) を待つ.</summary>
		public void OnEndMessage()
		{
			// Calls outside WAIT_MESSAGE, such as a second one for the same line, are ignored.
			if (_state != STATE.WAIT_MESSAGE) return;

			if (_commandController.IsSkipMode)
			{
				_state = STATE.EXEC;
				return;
			}
			_state = STATE.WAIT_CLICK;
			_view.SetActiveMessageEndIcon(true);
			// The interval comes from the view when auto mode is on; -1 turns the countdown off.
			_autoWaitSec = _isAutoMessage ? _view.GetIntervalOnAutoMessageMode() : -1;
		}

		public void OnClick()
		{
			if (_isPause) return;

			switch (_state)
			{
				case STATE.WAIT_MESSAGE:
					// The first tap while text is typing only completes it; the next tap, in
					// WAIT_CLICK, advances.
					_view.FinishMessageTypewriter();
					break;
				case STATE.WAIT_CLICK:
					Next();
					break;
			}
		}

		private void Next()
		{
			_autoWaitSec = -1;
			_view.SetActiveMessageEndIcon(false);
			// The end is checked here, so the last message still waits for a tap or the auto timer
			// before the scenario ends.
			if (_commandController.IsEnd)
			{
				AllEnd();
			}
			else
			{
				_state = STATE.EXEC;
			}
		}

		/// <summary>オート切り替え: a line already typed waits the auto interval from now (or a tap again).</summary>
		public void SetAutoMessageMode(bool isAutoMessage)
		{
			_isAutoMessage = isAutoMessage;
			// Only a line already in WAIT_CLICK restarts its wait here; a line still typing gets
			// the interval when OnEndMessage runs.
			if (_state == STATE.WAIT_CLICK) _autoWaitSec = _isAutoMessage ? _view.GetIntervalOnAutoMessageMode() : -1;
		}

		public void SetPause(bool isPause)
		{
			_isPause = isPause;
		}

		public ScenarioSkipEndType GetSkipEndType()
		{
			return _commandController.GetSkipEndType();
		}

		public void Skip()
		{
			_commandController.SwitchSkipMode();
			// Turning skip on or off while a line waits for a tap advances it at once.
			if (_state == STATE.WAIT_CLICK) Next();
		}

		public void PlayVoice(string voiceId)
		{
			GameMgr.GetIns().GetSoundMgr().PlayVoiceByStr(voiceId);
		}

		public void PlayLogVoice(string voiceId)
		{
			GameMgr.GetIns().GetSoundMgr().PlayVoiceByStr(voiceId);
		}

		public void StopLogVoice()
		{
			GameMgr.GetIns().GetSoundMgr().StopVoiceAll(0);
		}

		/// <summary>動画再生終了通知: 動画用のUI表示を戻す.</summary>
		public void OnEndPlayMovie()
		{
			_view.ChangeDispUiType(ScenarioFormat.DISP_UI_TYPE.通常);
		}

		public void SkipMovie()
		{
			MovieManager.Stop();
		}

		public void End()
		{
			// END stops Update from running steps, and pending delayed actions are dropped without
			// running.
			_state = STATE.END;
			_delayedExecs.Clear();
			_cancelableExecs.Clear();
		}

		public void Dispose()
		{
			// Releases the group loaded in the constructor; the text, name and message tables are
			// not cleared here.
			Toolbox.ResourcesManager.RemoveAssetGroup(_loadedAssets);
			_loadedAssets.Clear();
			_commandController = null;
			BgList.Clear();
			CharaList.Clear();
			MovieSubtitlesList.Clear();
		}
	}
}
