using static Cute.Toolbox;
using NtData;
using System;
using System.Collections;
using Wizard.Dialog.Setting;
using Wizard.Story;
using Wizard.Story.ChapterSelection;
using Wizard.Title;

namespace Wizard
{
    /// <summary>
    /// シナリオUI管理クラス.
    /// </summary>
    public class ScenarioUI : UIBase
    {
        //-----------------------------
        //!< メンバ変数.
        //-----------------------------

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objRoot;


        /// <summary>背景カメラ.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Camera m_cameraBackUi = null;

        /// <summary>3Dキャラクター演出用カメラ</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Camera _camera3d = null;

        /// <summary>立ち絵表示用カメラ</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Camera _cameraChara = null;

        /// <summary>背景.</summary>
        [UnityEngine.SerializeField]
        public ScenarioBackground Background;

        /// <summary>立ち絵ルートオブジェクト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objCharaRoot = null;

        /// <summary>立ち絵エフェクトルートオブジェクト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objCharaEffectRoot = null;

        /// <summary>3Dオブジェクトルートオブジェクト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _obj3dObjectRoot = null;

        /// <summary>アニメーションルートオブジェクト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _animationRoot = null;

        /// <summary>背景Anchor左下.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Transform m_transAnchorBL = null;

        /// <summary>背景Anchor右上.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.Transform m_transAnchorTR = null;


        /// <summary>フェードオブジェクト 黒.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objFadeBlack = null;

        /// <summary>フェードオブジェクト 白.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objFadeWhite = null;


        /// <summary>非表示にするUIのリスト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] m_objHideUiList = null;

        /// <summary>アニメーション演出時に非表示にするUIのリスト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _hideUiListOnAnimation = null;

        /// <summary>動画再生時に非表示にするUIのリスト.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] m_objHideUiListOnPlayMovie = null;

        /// <summary>メッセージウィンドウ.</summary>
        [UnityEngine.SerializeField]
        private ScenarioMessageWindow _messageWindow = null;

        /// <summary>アイテムウィンドウ</summary>
        [UnityEngine.SerializeField]
        private ScenarioItemWindow.ItemWindow _itemWindow = null;

        /// <summary>設定ボタン.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objSettingBtn = null;

        /// <summary>ログボタン.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objLogBtn = null;

        /// <summary>スキップボタン.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objSkipBtn = null;

        /// <summary>動画スキップボタン.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objSkipMovieBtn = null;

        /// <summary>UI非表示ボタン.</summary>
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_objHideUiBtn = null;


        /// <summary>設定ボタンのラベル.</summary>
        [UnityEngine.SerializeField]
        private UILabel m_labelSettingBtn = null;

        /// <summary>ログボタンのラベル.</summary>
        [UnityEngine.SerializeField]
        private UILabel m_labelLogBtn = null;

        /// <summary>スキップボタンのラベル.</summary>
        [UnityEngine.SerializeField]
        private UILabel m_labelSkipBtn = null;


        /// <summary>ログ管理クラス.</summary>
        [UnityEngine.SerializeField]
        private ScenarioLogsManager _logsManager = null;

        /// <summary>選択肢管理クラス.</summary>
        [UnityEngine.SerializeField]
        private ScenarioChoicesManager _choicesManager = null;


        private const float CHARA_STILL_WIDTH  = 1170.0f;
        private const float CHARA_STILL_HEIGHT = 720.0f;
        /// <summary>
        /// Aspect of the character art, 1170 / 720 = 1.625. GetCharaStillScale compares the screen
        /// aspect against this to choose between fitting the height and fitting the width.
        /// </summary>
        private const float CHARA_STILL_ASPECT = CHARA_STILL_WIDTH / CHARA_STILL_HEIGHT;

        /// <summary>再生中のボイスのフェードアウトの時間</summary>
        private const float VOICE_FADEOUT_TIME = 1f;

        /// <summary>再生中のSEのフェードアウトの時間</summary>
        private const float SE_FADEOUT_TIME = 1f;

        [UnityEngine.SerializeField]
        private float m_autoModeWaitTime = 1.0f;

        [UnityEngine.SerializeField]
        private float m_endIconWaitTime = 0.4f;

        [UnityEngine.SerializeField]
        public float m_thresholdPeakLevelOpenMouth = 0.03f;

        [UnityEngine.SerializeField]
        public float m_thresholdVoiceVolOpenMouth = 0.3f;

        /// <summary>シナリオのサマリー管理クラス</summary>
        private ScenarioSummary m_scenarioSummary;

        /// <summary>シナリオ管理クラス</summary>
        private Scenario m_scenario;

        /// <summary> UIの非表示モードかどうか</summary>
        private bool m_isHideUiMode;

        /// <summary>次のシーンに遷移可能かどうか</summary>
        private bool m_isPossibleTransitNextScene;

        /// <summary>現在のUI表示モード</summary>
        private ScenarioFormat.DISP_UI_TYPE m_dispUiType;

        /// <summary>全タグ完了時に呼ぶコルーチン</summary>
        private UnityEngine.Coroutine m_allEndCoroutine;

        /// <summary> シナリオ終了処理を開始したかどうか (多重呼び出し対策)</summary>
        private bool _isProcessingEnd;

        /// <summary>設定アイテムウィンドウ</summary>
        public ScenarioItemWindow.ItemWindow ItemWindow { get { return _itemWindow; } }

        /// <summary>ログ管理クラス</summary>
        public ScenarioLogsManager LogsManager { get { return _logsManager; } }

        /// <summary>選択肢管理クラス</summary>
        public ScenarioChoicesManager ChoicesManager { get { return _choicesManager; } }

        /// <summary> シナリオ情報 </summary>
        private ScenarioInfo _scenarioInfo;

        /// <summary>ストーリー選択での情報</summary>
        private SelectedStoryInfo SelectedStoryInfo { get { return Data.SelectedStoryInfo; } }

        /// <summary> チャプター選択画面のViewScene</summary>
        private UIManager.ViewScene ChapterSelectionView { get { return SelectedStoryInfo.ChapterSelectionView; } }


        ////////////////////////////////////////////////////////////////////////////////
        // シナリオでのみ使うDialog関連
        ////////////////////////////////////////////////////////////////////////////////

        public static void NtAddPartWithToggle(DialogBase dialog, string desc, DialogBase.Size dialogSize = DialogBase.Size.S)
        {
            if (dialog == null) return;

            // ラベル部とトグル部を持ったパーツを生成
            UnityEngine.Vector3 localPos = new UnityEngine.Vector3(0, 0, 0);
            // The S and L sizes use the default part. Only S is shifted down by 12.
            var resPath = "UI/NtLabelToggleDialogPart";
            if (dialogSize == DialogBase.Size.M)
            {
                resPath = "UI/NtLabelToggleDialogPartM";
            }
            else if (dialogSize == DialogBase.Size.S)
            {
                localPos = new UnityEngine.Vector3(0, -12, 0);
            }
            var part = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(ResourcesManager.LoadObject<UnityEngine.GameObject>(resPath));
            var parts = part.GetComponent<NguiObjs>();
            if (parts != null)
            {
                parts.labels[0].text = desc;
                parts.labels[1].text = Data.SystemText.Get("Nt_Story_008");

                // テキスト送りオプションを作成・紐付け
                var option = new ScenarioOption();
                // The toggle is bound to a fresh ScenarioOption, and its change handler is reset,
                // so it starts from the current voice setting without firing on first start.
                parts.toggles[0].value = option.IsPlayVoice;
                parts.toggles[0].setNtIsFirstStartUseOnChange(false);
                parts.toggles[0].onChange.Clear();
                parts.toggles[0].onChange.Add(new EventDelegate(() =>
                {
                    option.IsPlayVoice = parts.toggles[0].value;
                    GameMgr.GetIns().GetSoundMgr().PlaySe(parts.toggles[0].value ? Se.TYPE.SYS_TOGGLE_ON : Se.TYPE.SYS_TOGGLE_OFF);
                }));
                parts.sprites[0].gameObject.SetActive(true); // トグルラベルを表示
            }

            // 作成したラベル部とトグル部を持ったパーツを親ダイアログに追加
            dialog.SetObj(part, localPos);
        }


        public override void onFirstStart()
        {
            base.onFirstStart();

            Background.GetColliderEventListener().onClick     = OnClickBg;
            UIEventListener.Get(m_objSettingBtn).onClick = OnClickSettingBtn;  // 設定ボタン
            UIEventListener.Get(m_objLogBtn).onClick     = OnClickLogBtn;      // ログボタン
            UIEventListener.Get(m_objSkipBtn).onClick    = OnClickSkipBtn;     // スキップボタン
            UIEventListener.Get(m_objSkipMovieBtn).onClick = OnClickSkipMovieBtn; // 動画スキップボタン
            UIEventListener.Get(m_objHideUiBtn).onClick  = OnClickHideUiBtn;   // UI非表示ボタン

            _messageWindow.SetMessageTypewriterEffectFinishCallback(new EventDelegate(OnEndMessage));


            // ボタンテキストの設定
            SystemText text = Data.SystemText;
            m_labelSettingBtn.text = text.Get("Scenario_0001");
            m_labelLogBtn.text     = text.Get("Scenario_0002");
            m_labelSkipBtn.text    = text.Get("Scenario_0003");
            
            // アイフォンX対応フェードインパネルリサイズ
            if (UIManager.IsIphoneX)
            {
                // Fade panels are enlarged 1.2 times so they cover the wider screen. The message
                // area resize needs at least two entries in the hide list.
                m_objFadeBlack.transform.localScale = m_objFadeWhite.transform.localScale = UnityEngine.Vector3.one * 1.2f;
                if (m_objHideUiList != null && m_objHideUiList.Length > 1)
                {
                    m_objHideUiList[1].transform.Find("MessageArea").GetComponent<UISprite>().width = 1600;
                }
            }
        }

        protected override void onOpen()
        {
            base.onOpen();

            StartCoroutine(Init());
        }

        protected override void onClose()
        {
            base.onClose();
        }


        private IEnumerator Init()
        {
            // シナリオの情報を取得
            yield return GetScenarioInfoCoroutine((result) =>
            {
                _scenarioInfo = result;
            });

            // テンポラリボイスのDL
            var downloadInfoTemporaryVoiceInfo = _scenarioInfo.TemporaryVoiceDownlaodInfo;
            if (downloadInfoTemporaryVoiceInfo != null)
            {
                yield return ScenarioTemporaryVoice.DownloadCoroutine(downloadInfoTemporaryVoiceInfo, null);
            }


            // 各種初期化
            InitVariable();

            // 3Dカメラは使用しない間は非アクティブにしておく
            _camera3d.gameObject.SetActive(false);
            _camera3d.transform.localPosition = UnityEngine.Vector3.zero;
            _camera3d.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);

            // 立ち絵カメラは使用しない間は非アクティブにしておく
            _cameraChara.gameObject.SetActive(false);

            _messageWindow.Init();
            _itemWindow.Init();
            
            // Restores the default UI state without sound, since this also runs when a chained
            // scenario restarts.
            SetHideUiMode(false, false);
            ChangeDispUiType(ScenarioFormat.DISP_UI_TYPE.通常, isForceChange: true);
            SetCameraBgColor(UnityEngine.Color.black);
            // A time of 0 makes both fade panels transparent at once.
            FadeIn_Black(0);
            FadeIn_White(0);

            // シナリオ生成
            yield return StartCoroutine(CreateScenario());

            // 背景初期化
            Background.Init(m_cameraBackUi, m_scenario.BgList);

            // Called before m_scenario.Start, once m_scenario exists, so the saved auto setting
            // reaches both the label and the scenario.
            ChangeAutoMessageMode();

            // メッセージログへ一つ前のストーリーのサマリーを追加
            AddBeforeSummaryToMessageLog();


            // 読み込みが終了したらシナリオ開始
            UIManager.GetInstance().OnReadyViewScene(
                true,
                () =>
                {
                    // The scenario only starts once UIManager reports the view as ready, so
                    // nothing plays under the loading screen.
                    m_scenario.Start();
                });
        }

        private IEnumerator GetScenarioInfoCoroutine(Action<ScenarioInfo> finishCallback)
        {
            // Builds the info from SelectedStoryInfo and calls back right away, so _scenarioInfo
            // is set before Init goes on.
            Cute.EventExtension.Call(finishCallback, new ScenarioInfo(SelectedStoryInfo));
            yield break;
        }

        /// <summary>
        /// 変数初期化.
        /// </summary>
        private void InitVariable()
        {
            m_scenario = null;
            m_scenarioSummary = null;
            m_isHideUiMode = false;
            m_isPossibleTransitNextScene = false;
            m_allEndCoroutine = null;
            _isProcessingEnd = false;
        }

        /// <summary>
        /// シナリオ生成.
        /// </summary>
        private IEnumerator CreateScenario()
        {
            m_scenarioSummary = new ScenarioSummary(
                _scenarioInfo.SectionId,
                _scenarioInfo.SectionClassId);

            m_scenario = new Scenario(
                this,
                _scenarioInfo.ScenarioId,
                _scenarioInfo.Option);

            // Waits until both the summary and the scenario have finished loading. If either never
            // becomes valid, Init stalls here.
            while (!(m_scenarioSummary.IsValid && m_scenario.IsValid()))
            {
                yield return null;
            }
        }

        /// <summary>
        /// シナリオ破棄.
        /// </summary>
        private void DisposeScenario()
        {
            // The order matters. Children and animations are destroyed after the scenario is
            // disposed, and the pending end-icon coroutine is stopped last, so it cannot act on a
            // disposed scenario.
            m_scenarioSummary.Dispose();
            m_scenarioSummary = null;

            m_scenario.Dispose();
            m_scenario = null;

            NGUITools.DestroyChildren(m_objCharaRoot.transform);
            NGUITools.DestroyChildren(m_objCharaEffectRoot.transform);
            NGUITools.DestroyChildren(_obj3dObjectRoot.transform);
            DestroyAnimations();

            Background.Destroy();
            _logsManager.Dispose();
            _choicesManager.Dispose();

            if (m_allEndCoroutine != null)
            {
                StopCoroutine(m_allEndCoroutine);
                m_allEndCoroutine = null;
            }
        }

        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
            if (m_scenario != null)
            {
                m_scenario.Update();
            }
        }


        private void OnClickBg(UnityEngine.GameObject g)
        {
            // UI非表示ボタンで隠している場合は、UIを戻してポーズを解除する
            if (m_isHideUiMode && m_dispUiType != ScenarioFormat.DISP_UI_TYPE.非表示)
            {
                SetHideUiMode(false);
                m_scenario.SetPause(false);
                return;
            }

            // テキスト送りオプションでオートを選択しているならオートメッセージのインターバル中にタップしていると画面遷移してしまう。（着弾が速いため）
            if (m_isPossibleTransitNextScene)
            {
                End(ScenarioEndType.Normal);
            }
            else
            {
                m_scenario.OnClick();
            }
        }

        /// <summary>
        /// メッセージ表示完了時
        /// </summary>
        private void OnEndMessage()
        {
            if (m_scenario != null)
            {
                m_scenario.OnEndMessage();
            }
        }


        private void OnClickSettingBtn(UnityEngine.GameObject g)
        {
            ShowSettingDialog();
        }

        private void ShowSettingDialog()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // 設定ダイアログ作製
            var text = Data.SystemText;
            var dialog = SettingBase.CreateDialog(SettingBase.Type.SCENARIO, "OtherTop_0003");
            dialog.SetTitleLabel(text.Get("Scenario_0001"));

            // 設定ダイアログの右側ボタンを設定
            if (_scenarioInfo.IsTutorial)
            {
                // Tutorials cannot be retired, so only a close button is offered.
                dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
            }
            else
            {
                dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_RedBtn);
                dialog.SetButtonText(text.Get("Scenario_0008"), text.Get("Scenario_0007"));
                dialog.onPushButton2 += () =>
                {
                    End(ScenarioEndType.Retired);
                };
            }

            // 設定ダイアログが閉じられたとき、バックログを閉じたときにシナリオのポーズを解除する
            dialog.OnClose += () =>
            {
                // Every dialog below pauses the scenario when it opens and unpauses it when it
                // closes, so the two calls stay paired.
                m_scenario.SetPause(false);
            };

            //オート表示切り替えのコールバック追加
            dialog.GetComponentInChildren<SettingBase>().FindItem(SettingBase.ID.AUTO_MESSAGE).AddChangeCallback(
                () =>
                {
                    ChangeAutoMessageMode();
                });

            // シナリオを一時停止し、発言のない立ち絵がしゃべる問題を回避する
            m_scenario.SetPause(true);
        }


        /// <summary>
        /// バックログボタンクリック
        /// </summary>
        /// <param name="g">G.</param>
        private void OnClickLogBtn(UnityEngine.GameObject g)
        {
            // SE鳴らす
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            var logsUI = _logsManager.CreateLogsUI();
            DialogBase pDialog = UIManager.GetInstance().CreateDialogClose(false);
            pDialog.SetSize(DialogBase.Size.M);
            pDialog.SetTitleLabel(Data.SystemText.Get("Scenario_0002"));
            pDialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
            pDialog.SetObj(logsUI.gameObject);
            pDialog.AttachScrollView(logsUI.ScrollView, logsUI.ScrollStartValue);

            pDialog.OnClose += () =>
            {
                // A voice started from the log is stopped when the dialog closes, so it does not
                // overlap with the resumed scenario.
                m_scenario.StopLogVoice();
                m_scenario.SetPause(false);
            };

            // シナリオを一時停止し、発言のない立ち絵がしゃべる問題を回避する
            m_scenario.SetPause(true);
        }


        private void OnClickSkipBtn(UnityEngine.GameObject g)
        {
            // SE鳴らす
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            // シナリオを一時停止し、発言のない立ち絵がしゃべる問題を回避する
            m_scenario.SetPause(true);

            var confirmDialog = OpenSkipConfirmDialog();
            confirmDialog.OnClose += (() =>
            {
                m_scenario.SetPause(false);
            });
        }

        /// <summary>
        /// スキップ確認ダイアログを開く.
        /// </summary>
        private DialogBase OpenSkipConfirmDialog()
        {
            // Any skip end type not listed here throws, and no dialog is opened.
            switch (m_scenario.GetSkipEndType())
            {
                case ScenarioSkipEndType.Last:     return OpenSkipConfirmDialog_ToLast();
                case ScenarioSkipEndType.Choices:  return OpenSkipConfirmDialog_ToChoices();
                case ScenarioSkipEndType.EndMark:  return OpenSkipConfirmDialog_ToEndMark();
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// スキップ確認ダイアログを開く.
        /// 選択肢ではなく、シナリオ終了までスキップする場合
        /// </summary>
        private DialogBase OpenSkipConfirmDialog_ToLast()
        {
            var data = m_scenarioSummary.GetData(_scenarioInfo.ChapterId, _scenarioInfo.SubChapterId);
            var dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetTitleLabel(data.Title);
            dialog.SetText(_scenarioInfo.IsFirstHalf ? data.BeforeSummary : data.AfterSummary, true);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.SetButtonText(Data.SystemText.Get("Scenario_0004"));
            // No click sound is set here, because End plays the transition sound itself.
            dialog.ClickSe_Btn1 = Se.TYPE.NONE;
            dialog.onPushButton1 += () => { End(ScenarioEndType.Normal); };
            return dialog;
        }

        /// <summary>
        /// スキップ確認ダイアログを開く.
        /// 選択肢までスキップする場合
        /// </summary>
        private DialogBase OpenSkipConfirmDialog_ToChoices()
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetTitleLabel(Data.SystemText.Get("Scenario_0011"));
            dialog.SetText(Data.SystemText.Get("Scenario_0012"), false);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.SetButtonText(Data.SystemText.Get("Scenario_0013"));
            dialog.onPushButton1 += () =>
            {
                // Unpausing before Skip stops dialogue from starting to play the moment the skip
                // completes.
                m_scenario.SetPause(false);  // EndMark扱いの場合、一時停止状態のままスキップしてしまうと、スキップ完了した瞬間にポーズ解除となりセリフ進行が走り始めてしまうのでここでポーズ解除しておく
                m_scenario.Skip();
            };
            return dialog;
        }

        /// <summary>
        /// スキップ確認ダイアログを開く.
        /// EndMarkタグまでスキップする場合
        /// </summary>
        private DialogBase OpenSkipConfirmDialog_ToEndMark()
        {
            var data = m_scenarioSummary.GetData(_scenarioInfo.ChapterId, _scenarioInfo.SubChapterId);
            var dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetTitleLabel(data.Title);
            dialog.SetText(_scenarioInfo.IsFirstHalf ? data.BeforeSummary : data.AfterSummary, true);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.SetButtonText(Data.SystemText.Get("Scenario_0004"));
            dialog.onPushButton1 += () =>
            {
                m_scenario.SetPause(false);  // EndMark扱いの場合、一時停止状態のままスキップしてしまうと、スキップ完了した瞬間にポーズ解除となりセリフ進行が走り始めてしまうのでここでポーズ解除しておく
                m_scenario.Skip();
            };
            return dialog;
        }

        /// <summary>
        /// シナリオ終了.
        /// </summary>
        public void End(ScenarioEndType endType)
        {
            // 多重呼び出し対策
            if (_isProcessingEnd)
            {
                return;
            }
            _isProcessingEnd = true;


            // 再生中の音を止める
            m_scenario.End();
            GameMgr.GetIns().GetSoundMgr().StopVoiceAll(VOICE_FADEOUT_TIME);


            // シナリオ終了の情報を取得
            var data = new ScenarioEndProcessing.EndProcessingParameter(
                SelectedStoryInfo,
                GameMgr.GetIns().GetDataMgr().SkipStorySpecialBatlleResult,
                endType,
                m_scenario.Result);

            // シナリオ終了の情報から、各種通信を行う
            StartCoroutine(new ScenarioEndProcessing.EndProcessingController().ExecuteCoroutine(data, () =>
            {
                ChangeNextScene(endType, m_scenario.Result);
            }));
        }

        /// <summary>
        /// 次のシーンに遷移.
        /// </summary>
        public void ChangeNextScene(ScenarioEndType endType, ScenarioResultType result)
        {
            var uiMgr = UIManager.GetInstance();
            var param = new UIManager.ChangeViewSceneParam();

            object sceneParam = null;
            var nextScene = GetNextScene(endType, result, param, out sceneParam);

            // メインチュートリアル最後のシナリオが終了した場合
            if (SelectedStoryInfo.IsTutorial && Data.Load.data._userTutorial.tutorial_step == 31)
            {
                UIManager.GetInstance().LoadingViewManager.DestroyBackgroundDownloadInfo();
                ResourcesManager.RequestDownloadStopForMainDownload();
                // When a download cannot start, the zip patch list decides what gets reset. With
                // pending patches, only the background state is reset. With none, the download
                // lock is also released and any async asset jobs are cancelled.
                if (!ResourcesManager.CanStartDownload())
                {
                    if (ResourceDownloader.mZipPactchList != null && ResourceDownloader.mZipPactchList.Count > 0)
                    {
                        ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.None;
                    }
                    else
                    {
                        //全体処理なので全キャンセル
                        ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.None;
                        ResourcesManager.SetDownloadProcessLock(false);
                        AssetManager.CancelDownloadAsyncJob();
                    }
                }
                else
                {
                    ResourcesManager.BgDownloadState = Cute.ResourcesManager.BackgroundDownloadState.None;
                }
                TelreVan.TelreVanMgr.GetInstance().StopDownload();

                ResourceDownloader assetDownloader = new ResourceDownloader(uiMgr);
                uiMgr.createInSceneCenterLoading(false, false, true, Data.SystemText.Get("System_0057"));

                assetDownloader.CalculatePredownloadList(
               (normalResourceDownloadList, smallResourceDownloadList) =>
               {
                    // DL候補のリストを切り替え
                    var downloadList = Cute.CustomPreference.IsNormalResource ? normalResourceDownloadList : smallResourceDownloadList;

                    uiMgr.closeInSceneCenterLoading(true, false);

                    // Any pending normal or small resource list, zip patch, or new background size
                    // sends the player to the asset downloader instead of changing the scene
                    // directly. The downloader is given nextScene to go to afterwards.
                    if ((downloadList != null && downloadList.Count > 0) || (ResourceDownloader.mZipPactchList != null && ResourceDownloader.mZipPactchList.Count > 0) || (ResourceDownloader.mFileTotalSizeNewBackground > 0))
                    {
                        ResourceDownloader.needSkipTutorialZip = true;
                        uiMgr.CreatFadeClose(() =>
                        {
                            gameObject.SetActive(false);
                            assetDownloader.DownloadAssetList(nextScene, null);
                        });
                    }
                    else
                    {
                        // The current view is not destroyed by ChangeViewScene. It is destroyed in
                        // StopSoundOnChangeNextScene, after the BGM fade ends. The lock-count
                        // increment here is matched by the decrement in that same callback.
                        param.IsDestroy_CurrentView = false;
                        uiMgr.ChangeViewScene(nextScene, param, sceneParam);
                        uiMgr.Force_Increment_LockCountChangeView();
                    }
                    StopSoundOnChangeNextScene(nextScene);
                    PlaySeOnChangeNextScene(endType);
                });
                return;
            }
            // シナリオ画面以外へ遷移する場合
            if (nextScene != UIManager.ViewScene.Scenario)
            {
                param.IsDestroy_CurrentView = false;
                uiMgr.ChangeViewScene(nextScene, param, sceneParam);
                uiMgr.Force_Increment_LockCountChangeView();

                StopSoundOnChangeNextScene(nextScene);
                PlaySeOnChangeNextScene(endType);
            }
            else    // チェイン遷移の場合
            {
                uiMgr.CreatFadeClose(() =>
                {
                    DisposeScenario();
                    onOpen();
                });
                StopSoundOnChangeNextScene(nextScene);
                PlaySeOnChangeNextScene(endType);
            }
        }

        private void StopSoundOnChangeNextScene(UIManager.ViewScene nextScene)
        {
            var uiMgr = UIManager.GetInstance();
            var soundMgr = GameMgr.GetIns().GetSoundMgr();

            // シナリオ画面以外へ遷移する場合
            if (nextScene != UIManager.ViewScene.Scenario)
            {
                soundMgr.StopBGM(() =>
                {
                    DisposeScenario();
                    uiMgr.DestroyView(UIManager.ViewScene.Scenario);

                    uiMgr.AssetBundleLeaveRemove(nextScene);
                    uiMgr.Force_Decrement_LockCountChangeView();
                }, 2.0f);
            }
            else
            {
                soundMgr.StopBGM(null, 2.0f);
            }
            soundMgr.StopSeAll(SE_FADEOUT_TIME);
        }

        private void PlaySeOnChangeNextScene(ScenarioEndType endType)
        {
            Se.TYPE seType;
            switch (endType)
            {
                case ScenarioEndType.Normal:
                    seType = (Se.TYPE.SYS_BTN_DECIDE_TRANS);
                    break;

                case ScenarioEndType.Retired:
                    seType = (Se.TYPE.SYS_BTN_CANCEL_TRANS);
                    break;

                case ScenarioEndType.Forced:
                    seType = (Se.TYPE.NONE);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("endType");
            }

            if (seType != Se.TYPE.NONE)
                GameMgr.GetIns().GetSoundMgr().PlaySe(seType);
        }


        /// <summary>
        /// param and nextScene are changed only for steps 1, 11, 21 and 31. Any other step leaves
        /// both as they came in.
        /// </summary>
        private void GetNextSceneByTutorialStep(int tutorialStep, ref UIManager.ChangeViewSceneParam param, ref UIManager.ViewScene nextScene)
        {
            UIManager uiMgr = UIManager.GetInstance();
            switch (tutorialStep)
            {
                case 1: // チュートリアル１-１前半終了
                    if (SelectedStoryInfo.IsSkipBattle)
                    {
                        nextScene = UIManager.ViewScene.AreaSelect;
                    }
                    else
                    {
                        param.IsShow_CardIntroduction = true;
                        GameMgr.GetIns().SetTutorialBattleManager(GameMgr.TutorialBattleType.Chapter1);
                        nextScene = UIManager.ViewScene.Battle;
                    }
                    break;
                case 11:  // チュートリアル１-２前半終了
                    if (SelectedStoryInfo.IsSkipBattle)
                    {
                        nextScene = UIManager.ViewScene.AreaSelect;
                    }
                    else
                    {
                        param.IsShow_CardIntroduction = true;
                        GameMgr.GetIns().SetTutorialBattleManager(GameMgr.TutorialBattleType.Chapter2);
                        nextScene = UIManager.ViewScene.Battle;
                    }
                    break;
                case 21:  // チュートリアル１-３終了
                    nextScene = UIManager.ViewScene.AreaSelect;
                    break;
                case 31:  // メインチュートリアル最後のシナリオが終了
                    // After the final tutorial scenario the area selection view is destroyed. The
                    // player then goes to the login bonus if there is bonus data, otherwise to the
                    // room.
                    uiMgr.DestroyView(UIManager.ViewScene.AreaSelect);
                    uiMgr.setAssetBundleEnd(false);
                    nextScene = Data.Load.data.IsExistLoginBonusData() ? UIManager.ViewScene.LoginBonus : UIManager.ViewScene.Room;
                    break;
            }
        }


        /// <summary>
        /// 戻りシーンを取得する
        /// </summary>
        /// <param name="result">シナリオの結果</param>
        /// <returns>戻りシーン</returns>
        private UIManager.ViewScene GetNextScene(ScenarioEndType endType, ScenarioResultType result, UIManager.ChangeViewSceneParam param, out object sceneParam)
        {
            // Retiring or losing always returns to chapter selection, whatever the tutorial or
            // half flags say.
            sceneParam = null;
            if (endType == ScenarioEndType.Retired || result == ScenarioResultType.Lose)
            {
                return ChapterSelectionView;
            }


            // If the tutorial step matches no case in GetNextSceneByTutorialStep, the scene stays
            // None and is returned as is.
            UIManager.ViewScene scene = UIManager.ViewScene.None;

            // チュートリアルカテゴリなら個別処理
            if (SelectedStoryInfo.IsTutorialCategory)
            {
                // リプレイか本編かで分ける
                if (SelectedStoryInfo.IsTutorialReplay)
                {
                    GetNextSceneByTutorialStep(Data.Load.data._userTutorial.tutorial_replay_step, ref param, ref scene);
                }
                else
                {
                    GetNextSceneByTutorialStep(Data.Load.data._userTutorial.tutorial_step, ref param, ref scene);
                }
            }
            // 前半なら前半専用（バトルがなくてもこのフラグです）
            else if (SelectedStoryInfo.IsFirstHalf)
            {
                // 前半ストーリの未所得判定。前半終了後、後半に行くのセッティングの前に行う
                if (!SelectedStoryInfo.ExistsBattle)
                {
                    scene = GetNextScene_ScenarioAfterBattle();
                }
                else
                {
                    // スキップ設定ならば部を変えて後半へ
                    if (SelectedStoryInfo.IsSkipBattle)
                    {
                        // Skipping the battle moves straight on to the second half. Returning
                        // Scenario makes ChangeNextScene reuse this view as a chained transition.
                        SelectedStoryInfo.SetPart(ScenarioPart.SecondHalf);
                        scene = UIManager.ViewScene.Scenario;
                    }
                    // 戦闘設定ならば戦闘画面へ
                    else
                    {
                        param.IsShow_CardIntroduction = true;
                        scene = UIManager.ViewScene.Battle;

                        // クラスチュートリアルなら対応したクラスチュートリアルバトルマネージャを設定する
                        if (SelectedStoryInfo.IsClassTutorial)
                        {
                            // ChapterClassId is cast directly to the clan type, so for class
                            // tutorials its values must line up with CardBasePrm.ClanType.
                            var clanType = (CardBasePrm.ClanType)SelectedStoryInfo.ChapterClassId;
                            GameMgr.GetIns().SetClassTutorialBattleManager(clanType);
                        }
                    }
                }
            }
            // 後半なら戻るシーン判定
            else
            {
                scene = GetNextScene_ScenarioAfterBattle();
            }


            // シーンにより追加のセッティング
            if (scene == UIManager.ViewScene.ClassSelectionPage)
            {
                sceneParam = ClassSelectionPageParam.CreateStorySelect();

                // ストーリー再生直前にプリビルドデッキ作成を行う必要があれば、エリア選択画面からのデッキ状況から起こる不整合を回避するためにここでデッキ全体更新条件を立てる
                Data.StoryInfo.IsPreBuildDeck = false;
            }
            return scene;
        }

        private UIManager.ViewScene GetNextScene_ScenarioAfterBattle()
        {
            // 最終章クリア、または次のストーリーなしならば、戻り先のシーンへ
            if (SelectedStoryInfo.LastChapterClearTextId != null || SelectedStoryInfo.NextChapterId == 0)
            {
                return StoryChapterSelectionUtility.GetBackScene(SelectedStoryInfo);
            }
            else
            {
                return ChapterSelectionView;
            }
        }


        /// <summary>
        /// スキップムービー.
        /// </summary>
        /// <param name="g">G.</param>
        private void OnClickSkipMovieBtn(UnityEngine.GameObject g)
        {
            // SE鳴らす
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            m_scenario.SkipMovie();
        }
        /// <summary>
        /// UI非表示ボタンクリック.
        /// </summary>
        /// <param name="g">G.</param>
        private void OnClickHideUiBtn(UnityEngine.GameObject g)
        {
            // Pauses the scenario while the UI is hidden.
            SetHideUiMode(true);
            m_scenario.SetPause(true);
        }
        /// <summary>
        /// 自動送りモード切替のコールバック
        /// </summary>
        private void ChangeAutoMessageMode()
        {
            bool isAutoMessage = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.AUTO_MESSAGE);
            _messageWindow.SetActiveAutoPlayingLabel(isAutoMessage);

            if (m_scenario != null)
            {
                m_scenario.SetAutoMessageMode(isAutoMessage);
            }
        }

        /// <summary>
        /// UI非表示モードをセット
        /// </summary>
        /// <param name="isHideUiMode">UIを非表示にするかどうか</param>
        private void SetHideUiMode(bool isHideUiMode, bool isPlaySe = true)
        {
            if (isPlaySe)
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(isHideUiMode ? Se.TYPE.SYS_FACE_HIDE : Se.TYPE.SYS_FACE_RETURN);
            }

            m_isHideUiMode = isHideUiMode;

            bool active = !isHideUiMode;  // アクティブ状態にするフラグ
            for (int i = 0; i < m_objHideUiList.Length; ++i)
            {
                m_objHideUiList[i].SetActive(active);
            }

            _messageWindow.SetActive(active);
        }

        /// <summary>
        /// ルートオブジェクト取得.
        /// </summary>
        public UnityEngine.GameObject GetRootObj()
        {
            return m_objRoot;
        }


        /// <summary>
        /// 立ち絵追加.
        /// </summary>
        public UnityEngine.GameObject AddCharaPrefab(UnityEngine.GameObject prefab)
        {
            return NGUITools.AddChild(m_objCharaRoot, prefab);
        }

        /// <summary>
        /// 立ち絵表示エフェクト追加.
        /// </summary>
        public UnityEngine.GameObject AddCharaEffectPrefab(UnityEngine.GameObject prefab)
        {
            // With scenario effects turned off in the options, an empty object is returned
            // instead, so callers still get a GameObject.
            if (!PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.NT_SCENARIO_EFFECT))
            {
                return new UnityEngine.GameObject();
            }
            return NGUITools.AddChild(m_objCharaEffectRoot, prefab);
        }


        /// <summary>
        /// 3Dオブジェクト追加.
        /// </summary>
        public UnityEngine.GameObject Add3dObjectPrefab(UnityEngine.GameObject prefab)
        {
            // 指定のカメラが映せるレイヤーをあてがってインスタンス生成
            var inst = NGUITools.AddChild(_obj3dObjectRoot, prefab);
            // Gives the object the 3D camera's layer so that only that camera renders it.
            inst.SetLayer(_camera3d.gameObject.layer);

            return inst;
        }

        /// <summary>
        /// 立ち絵レイヤー設定.
        /// </summary>
        public void SetCharaLayer(int layer)
        {
            foreach (UnityEngine.Transform t in m_objCharaRoot.transform)
            {
                t.gameObject.SetLayer(layer);
            }
        }

        /// <summary>
        /// 立ち絵表示エフェクトレイヤー設定.
        /// </summary>
        public void SetCharaEffectLayer(int layer)
        {
            foreach (UnityEngine.Transform t in m_objCharaEffectRoot.transform)
            {
                t.gameObject.SetLayer(layer);
            }
        }

        /// <summary>
        /// フィルターレイヤー設定.
        /// </summary>
        public void SetFilterLayer(int layer)
        {
            Background.SetFilterLayer(layer);
        }

        /// <summary>
        /// 背景スプライトのカメラカラー設定.
        /// </summary>
        public void SetCameraBgColor(UnityEngine.Color color)
        {
            m_cameraBackUi.backgroundColor = color;
        }

        /// <summary>
        /// 背景スプライトのカメラカラー取得.
        /// </summary>
        public UnityEngine.Color GetCamraBgColor()
        {
            return m_cameraBackUi.backgroundColor;
        }

        /// <summary>
        /// 背景表示カメラ取得.
        /// </summary>
        /// <returns>The camera.</returns>
        public UnityEngine.Camera GetBackUiCamera()
        {
            return m_cameraBackUi;
        }

        /// <summary>
        /// 3Dキャラクター演出用カメラを取得
        /// </summary>
        public UnityEngine.Camera Get3dCamera()
        {
            return _camera3d;
        }

        /// <summary>
        /// 立ち絵表示カメラを取得
        /// </summary>
        /// <returns></returns>
        public UnityEngine.Camera GetCharaCamera()
        {
            return _cameraChara;
        }

        /// <summary>
        /// 立ち絵のスケールを取得
        /// </summary>
        /// <returns></returns>
        public float GetCharaStillScale()
        {
            // Keeps the character art covering the screen. The art is 1170x720, an aspect of
            // 1.625. On a screen narrower than that, such as 4:3 (1.333), the art is scaled to fit
            // the UI height: with manualHeight 720 the scale is 720 / 720 = 1.0. On a wider
            // screen, such as 1920x1080 (1.778), it is scaled to fit the UI width instead: 720 *
            // 1.778 / 1170 ≈ 1.094.
            var screenAspect = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
            if (screenAspect < CHARA_STILL_ASPECT)
            {
                return UIManager.GetInstance().UIManagerRoot.manualHeight / CHARA_STILL_HEIGHT;
            }
            return UIManager.GetInstance().UIManagerRoot.manualHeight * screenAspect / CHARA_STILL_WIDTH;
        }


        /// <summary>
        /// 画面の中央に配置された黒のフェードオブジェクトを見えなくする処理.
        /// </summary>
        /// <param name="time">フェードさせる時間.</param>
        public void FadeIn_Black(float time)
        {
            // Each fade first snaps to the starting alpha, so it always runs through the full
            // range whatever the current alpha is.
            TweenAlpha.Begin(m_objFadeBlack, 0, 1.0f);
            TweenAlpha.Begin(m_objFadeBlack, time, 0f);
        }

        /// <summary>
        /// 画面の中央に配置された黒のフェードオブジェクトを見える状態にして止める処理.
        /// </summary>
        /// <param name="time">フェードさせる時間.</param>
        public void FadeOut_Black(float time)
        {
            // Starts from fully transparent, then fades to opaque over time seconds.
            TweenAlpha.Begin(m_objFadeBlack, 0, 0f);
            TweenAlpha.Begin(m_objFadeBlack, time, 1.0f);
        }

        /// <summary>
        /// 画面の中央に配置された白のフェードオブジェクトを見えなくする処理.
        /// </summary>
        /// <param name="time">フェードさせる時間.</param>
        public void FadeIn_White(float time)
        {
            TweenAlpha.Begin(m_objFadeWhite, 0, 1.0f);
            TweenAlpha.Begin(m_objFadeWhite, time, 0f);
        }

        /// <summary>
        /// 画面の中央に配置された白のフェードオブジェクトを見える状態にして止める処理.
        /// </summary>
        /// <param name="time">フェードさせる時間.</param>
        public void FadeOut_White(float time)
        {
            TweenAlpha.Begin(m_objFadeWhite, 0, 0f);
            TweenAlpha.Begin(m_objFadeWhite, time, 1.0f);
        }
        /// <summary>
        /// オートモード時の待ち時間
        /// </summary>
        /// <returns>時間</returns>
        public float GetIntervalOnAutoMessageMode()
        {
            return m_autoModeWaitTime;
        }

        /// <summary>
        /// 一つ前のストーリーを読んでいる場合にその時のサマリー情報をログに登録する
        /// </summary>
        private void AddBeforeSummaryToMessageLog()
        {
            int id;

            if (_scenarioInfo.IsTutorialCategory)
            {
                if (_scenarioInfo.ChapterId == 1)
                {
                    return;
                }
                // In the tutorial category the previous story is the previous chapter, and chapter
                // 1 has none. Otherwise the second half adds the same chapter's summary for the
                // first half.
                id = _scenarioInfo.ChapterId - 1;
            }
            else
            {
                if (_scenarioInfo.IsFirstHalf)
                {
                    return;
                }
                id = _scenarioInfo.ChapterId;
            }

            var speach = m_scenarioSummary.GetData(id, _scenarioInfo.SubChapterId).BeforeSummary;

            var tempLogData = new ScenarioLogData();
            tempLogData.SetName(Data.SystemText.Get("Scenario_0006")); //名前
            tempLogData.SetMessage("BeforeSummary_TextId", speach);
            _logsManager.AddLogData(tempLogData);
        }

        /// <summary>
        /// メッセージウィンドウの更新
        /// </summary>
        /// <param name="data">データ</param>
        public void UpdateMessageWindow(ScenarioMessageWindowData data)
        {
            _messageWindow.UpdateMessageWindow(data);
            _messageWindow.BeginMessageTypewriterEffect();
        }

        /// <summary>
        /// メッセージ送り演出の終了処理
        /// </summary>
        public void FinishMessageTypewriter()
        {
            _messageWindow.FinishMessageTypewriterEffect();
        }

        /// <summary>
        /// メッセージ終端アイコンアクティブ設定
        /// </summary>
        /// <param name="flag">設定値</param>
        public void SetActiveMessageEndIcon(bool flag)
        {
            _messageWindow.SetActiveMessageEndIcon(flag);
        }

        /// <summary>
        /// 演出終端アイコンアクティブ設定
        /// </summary>
        public void OnAllEnd()
        {
            // When the UI is hidden there is no end icon to show, so the next tap may move on at
            // once. Otherwise, taps only move on after m_endIconWaitTime, once the icon appears.
            if (m_dispUiType == ScenarioFormat.DISP_UI_TYPE.非表示)
            {
                m_isPossibleTransitNextScene = true;
                return;
            }

            // The coroutine is kept so that DisposeScenario can stop it. Otherwise the callback
            // could fire after a chained scenario has restarted and set
            // m_isPossibleTransitNextScene for the new one.
            m_allEndCoroutine = StartCoroutine(Timer.DelayMethod(m_endIconWaitTime, () =>
            {
                _messageWindow.SetActiveScenarioEndIcon(true);
                m_isPossibleTransitNextScene = true;
                m_allEndCoroutine = null;
            }));
        }


        /// <summary>
        /// 相対座標を絶対座標に変換
        /// </summary>
        /// <param name="relativePosX">相対座標Ｘ -1.0f 〜 1.0f</param>
        /// <param name="relativePosY">相対座標Ｙ -1.0f 〜 1.0f</param>
        /// <param name="posZ">Ｚ</param>
        /// <returns>絶対座標</returns>
        public UnityEngine.Vector3 ConvAbsolutePos(float relativePosX, float relativePosY, float posZ)
        {
            float blX = m_transAnchorBL.position.x;
            float trX = m_transAnchorTR.position.x;
            float blY = m_transAnchorBL.position.y;
            float trY = m_transAnchorTR.position.y;

            float centerX = (blX + trX) * 0.5f;
            float centerY = (blY + trY) * 0.5f;

            // Maps -1..1 onto the anchor rectangle. For example, with BL x = -2 and TR x = 2 the
            // center is 0, so a relative x of 0.5 gives 1.
            return new UnityEngine.Vector3(centerX + (trX - centerX) * relativePosX, centerY + (trY - centerY) * relativePosY, posZ);
        }


        public UnityEngine.Vector2 GetAbsoluteSize()
        {
            // Half the anchor rectangle's size, the same unit that ConvAbsolutePos scales the
            // relative position by.
            return new UnityEngine.Vector2(UnityEngine.Mathf.Abs(m_transAnchorBL.position.x - m_transAnchorTR.position.x) * 0.5f,
                                    UnityEngine.Mathf.Abs(m_transAnchorBL.position.y - m_transAnchorTR.position.y) * 0.5f);
        }

        /// <summary>
        /// エフェクトプレハブのフェードアウト演出が終了した際のコールバック
        /// </summary>
        /// <param name="prefab">エフェクトのプレハブ</param>
        public void OnEndFadeoutPrefab(UnityEngine.GameObject prefab)
        {
            prefab.SetActive(false);
        }


        /// <summary>
        /// アニメーションの作成.
        /// </summary>
        public ScenarioAnimation.AnimationBase CreateAnimation(string prefabName)
        {
            var prefab = UnityEngine.Resources.Load("UI/LayoutParts/Scenario/Animation/" + prefabName) as UnityEngine.GameObject;
            var go = NGUITools.AddChild(_animationRoot, prefab);
            var animation = go.GetComponent<ScenarioAnimation.AnimationBase>();
            animation.LoadResources();

            return animation;
        }

        /// <summary>
        /// アニメーションの破棄.
        /// </summary>
        private void DestroyAnimations()
        {
            // The search includes inactive children, so hidden animations also unload their
            // resources before being destroyed.
            var list = _animationRoot.GetComponentsInChildren<ScenarioAnimation.AnimationBase>(true);
            for (int i = 0, iMax = list.Length; i < iMax; ++i)
            {
                list[i].UnloadResources();
            }

            NGUITools.DestroyChildren(_animationRoot.transform);
        }

        /// <summary>
        /// 表示UIの表示モードを切り替え
        /// </summary>
        /// <param name="type">モード</param>
        public void ChangeDispUiType(ScenarioFormat.DISP_UI_TYPE type, bool isForceChange = false)
        {
            // A type equal to the current one is ignored unless forced. Init forces it because
            // m_dispUiType may still hold the previous chained scenario's mode.
            if (m_dispUiType == type && isForceChange == false)
            {
                return;
            }

            // 現在のモードに応じたUI非表示処理を行う
            var preDispUiType = m_dispUiType;
            var dispUiType = (m_dispUiType = type);
            switch (preDispUiType)
            {
                case ScenarioFormat.DISP_UI_TYPE.非表示:
                    SetHideUiMode(false, false);
                    break;

                case ScenarioFormat.DISP_UI_TYPE.アニメーション:
                    SetActiveAnimationUi(false);
                    break;

                case ScenarioFormat.DISP_UI_TYPE.動画:
                    SetActiveMovieUi(false);
                    break;
            }

            // 変更後のモードに応じたUI表示処理を行う
            switch (dispUiType)
            {
                case ScenarioFormat.DISP_UI_TYPE.非表示:
                    SetHideUiMode(true, false);
                    break;

                case ScenarioFormat.DISP_UI_TYPE.アニメーション:
                    SetActiveAnimationUi(true);
                    break;

                case ScenarioFormat.DISP_UI_TYPE.動画:
                    SetActiveMovieUi(true);
                    break;
            }
        }

        /// <summary>
        /// アニメーション演出時のUI制御
        /// </summary>
        /// <param name="isActive">UIを有効化するかどうか</param>
        private void SetActiveAnimationUi(bool isActive)
        {
            // The argument means "animation mode active", so the listed UI is hidden when it is
            // true.
            bool active = !isActive;  // アクティブ状態にするフラグ
            for (int i = 0; i < _hideUiListOnAnimation.Length; ++i)
            {
                _hideUiListOnAnimation[i].SetActive(active);
            }
        }

        /// <summary>
        /// 動画再生時にUIの表示を切り替える
        /// </summary>
        /// <param name="isActive">UIを有効化するかどうか</param>
        private void SetActiveMovieUi(bool isActive)
        {
            // The listed UI is hidden while a movie plays, and the movie skip button is shown only
            // during that time.
            bool active = !isActive;  // アクティブ状態にするフラグ
            for (int i = 0; i < m_objHideUiListOnPlayMovie.Length; ++i)
            {
                m_objHideUiListOnPlayMovie[i].SetActive(active);
            }
            m_objSkipMovieBtn.SetActive(isActive);
        }

        /// <summary>
        /// メッセージウィンドウのアクティブ設定
        /// </summary>
        /// <param name="isActive">アクティブ状態</param>
        public void SetActiveMessageWindow(bool isActive)
        {
            _messageWindow.SetActive(isActive);
        }

        /// <summary>
        /// シナリオ情報
        /// </summary>
        private class ScenarioInfo
        {
            public string ScenarioId { get; }
            public int SectionId { get; }
            /// <summary>
            /// The nullable IDs are passed straight to ScenarioId and ScenarioSummary. Null is a
            /// valid value for stories that don't have that level.
            /// </summary>
            public int? SectionClassId { get; }
            public int? ChapterClassId { get; }
            public int ChapterId { get; }
            public int? SubChapterId { get; }
            public ScenarioOption Option { get; }
            public ScenarioTemporaryVoice.DownloadInfo TemporaryVoiceDownlaodInfo { get; }

            public bool IsFirstHalf { get; }
            public bool IsSecondHalf { get; }
            public bool IsTutorialCategory { get; }
            public bool IsTutorial { get; }


            public ScenarioInfo(SelectedStoryInfo storyInfo)
            {
                ScenarioId = Wizard.ScenarioId.GetScenarioId(storyInfo.SectionId, storyInfo.ChapterClassId, storyInfo.ChapterId, storyInfo.SubChapterId, storyInfo.Part);
                SectionId = storyInfo.SectionId;
                SectionClassId = storyInfo.SectionClassId;
                ChapterClassId = storyInfo.ChapterClassId;
                ChapterId = storyInfo.ChapterId;
                SubChapterId = storyInfo.SubChapterId;
                Option = storyInfo.Option;
                TemporaryVoiceDownlaodInfo = storyInfo.TemporaryVoiceDownloadInfo;

                IsFirstHalf = storyInfo.IsFirstHalf;
                IsSecondHalf = storyInfo.IsSecondHalf;
                IsTutorialCategory = storyInfo.IsTutorialCategory;
                IsTutorial = storyInfo.IsTutorial;
            }
        }
    }
}
