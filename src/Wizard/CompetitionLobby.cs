/*
 * Builds and runs the competition lobby screen. On first start it requests the lobby state from
 * the server and stores it in _lobbyData. It then preloads the textures and effects listed in
 * _loadFileList, and only after that wires the buttons and fills the orbs, labels, leader
 * character, background, battle button and any free-entry result dialog from that one snapshot. A
 * slide-in coroutine waits for the screen fade and then tweens three panels from offset positions
 * back to their prefab positions. Button handlers open dialogs, or send retire and finish requests
 * whose callbacks show rewards or messages and then return to MyPage. Lobby assets are released in
 * OnDestroy, and deck view card assets are released when that view closes.
 */
using UnityEngine;
using Wizard.Scripts.Network.Data.TaskData.Arena;
using System.Collections;
using System;
using Cute;
using System.Collections.Generic;
using Wizard.Scripts.Network.Data.TaskData.Raid;
using Wizard;
using Wizard.Database;
using Wizard.Scripts.Database;

namespace Wizard {
    /// <summary>
    /// Lobby screen built on UIBase; onFirstStart is its entry point, and every other method is
    /// reached from it or from the buttons it wires.
    /// </summary>
    public class CompetitionLobby : UIBase {

        [SerializeField] GameObject _orbPrefab;                             // 勝利数を示すオーブのui
        [SerializeField] UIGrid _winOrbGridFirst4;                          // 4勝以下なら左から並べていくオーブの置き場所。8勝可能ならこっちを使う
        [SerializeField] UIGrid _winOrbGridLast3For7Win;                     // 7勝のときのために、最後の方に並べるオーブの置き場所
        [SerializeField] UIGrid _winOrbGridLast4For8Win;                     // 8勝のときのために、最後の方に並べるオーブの置き場所
        [SerializeField] UIGrid _loseOrbgrid;                               // 敗北数を示すオーブのuiを格納するグリッド
        [SerializeField] UILabel _winCountLabel;                            // 現在の勝利数を表示するラベル
        [SerializeField] UIButton _deckViewButton;                          // デッキ編集所を開くボタン
        [SerializeField] UIButton _stageSelectButton;                       // 種族ステージ一覧を開くボタン
        [SerializeField] UIButton _retireButton;                            // 対抗戦を棄権するボタン
        [SerializeField] GameObject _cardDetailPrefab;                      // カード詳細
        [SerializeField] GameObject _deckViewPrefab;                        // デッキ表示
        [SerializeField] UIButton _battleButton;                            // 戦闘開始ボタン
        [SerializeField] UILabel _battleButtonLabel;                        // 戦闘開始ボタンのテキスト
        [SerializeField] GameObject _stageSelectPrefab;                     // 種族ステージ一覧
        [SerializeField] UILabel _timeLimitLabel;                           // 期限表示する用のラベル
        [SerializeField] UILabel _bestWinCountLabel;                        // 連勝表示用ラベル

        [SerializeField] UITexture _classCharacter;                         // キャラクター画像
        [SerializeField] UIButton _detailButton;                            // 詳細表示用ボタン
        [SerializeField] GameObject _competitionDetailPrefab;               // 実行中の大会詳細をを表示するプレハブ
        [SerializeField] GameObject _winOrbLineFor7Win;                             // 7勝のときは、表示対象となるライン
        [SerializeField] GameObject _winOrbLineFor8Win;                             // 8勝のときは、表示対象となるライン
        [SerializeField] UITexture _bgTexture;                              // 背景用テクスチャ
        [SerializeField] GameObject _battleLocked;                          // プレイヤー数が一定量満たない場合に表示する用のウロボロスの蛇アニメーションGameObject
        [SerializeField] GameObject _animationFromRight;                    // 右から左に向かってアニメーションするゲームオブジェクト
        [SerializeField] GameObject _animationFromLeft;                     // 上から下に向かってアニメーションするゲームオブジェクト
        [SerializeField] GameObject _animationFromRight2;                   // 右から左に向かってアニメーションするゲームオブジェクト

        [SerializeField] UISprite _windowSprite;                            // ウインドウが表示されたタイミングを知るためのスプライト
        [SerializeField] UIPanel _rootPanel;                                // Screenをfadeするなどをコントロールする (fadeしないから要らない気がするけど…)

        [SerializeField] GameObject _competitionEntryDialog;                // 入場確定ダイアログ
        [SerializeField] GameObject _loseObjects;                           // 負けと出るオーブたちをまとめて表示非表示する用のオブジェクト群
        [SerializeField] UILabel _freeBattleText;                           // 説明文を丸ごと非表示にするときに使う
        [SerializeField] CardDetailUI _cardDetailDialog;                    // カード詳細
        [SerializeField] GameObject _permanentEntryParts;                   // 永久入場可能になったら表示するパーツを全部まとめたゲームオブジェクト
        [SerializeField] GameObject _freeBattleDialog;                      // 無料参加終了ダイアログ用プレハブ
        [SerializeField] UILabel _permanentEntryDetailTextLabel;            // 永久入場に関する説明文(n勝するまで下部挑戦回数が継続するので"n"を埋め込んだ文章を表示する)
        [SerializeField] UILabel _lockedLabel;                              // previewのみのときのロック説明文用

        /// <summary>
        /// Card asset paths loaded for the deck view; non-null only while those assets are held,
        /// and CloseDeckView releases them and resets the field to null.
        /// </summary>
        private List<string> _loadCardAssetList;
        private const string BG_TEXTURE_PATH = "bg_competition";
        /// <summary>
        /// Layer index of "Detail", looked up in InitializeDeckView and stored as a static shared
        /// by all instances; the card detail panel and card list are placed on it.
        /// </summary>
        private static int DetailLayer;
        private CardDetailUI _cardDetail;
        /// <summary>
        /// Server snapshot of the lobby, set once in the lobby request callback; the Initialize
        /// methods and click handlers all read it, so none of them can run before that callback.
        /// </summary>
        private CompetitionLobbyData _lobbyData;
        /// <summary>
        /// Glow on the battle button, created inactive in InitializeBattleButton and switched on at
        /// the end of StartAnimationUI.
        /// </summary>
        GameObject _battleButtonEffect;
        /// <summary>
        /// Number of win orbs placed in the left grid; orbs with index 4 and above go to the
        /// right-hand grid.
        /// </summary>
        private const int FIST_WIN_GRID_COUNT = 4;
        /// <summary>
        /// Max win count that selects the four-slot right grid and its line; any other max win
        /// count uses the three-slot layout.
        /// </summary>
        private const int ORB_LAYOUT_BASE_WIN = 8;


        /// <summary>
        /// Created in InitializeDeckView, filled by ShowDeckView and hidden by CloseDeckView.
        /// </summary>
        public UICardList UiCardList { get; set; }

        /// <summary>
        /// Hides the root panel and the left panel so nothing shows before the slide-in, selects
        /// the arena footer tab, and sets the battle type to Competition before any data arrives.
        /// </summary>
        public override void onFirstStart() {
            base.onFirstStart();
            _rootPanel.alpha = 0;
            _animationFromLeft.SetActive(false);

            UIManager.GetInstance().ShowFooterMenu(true);
            UIManager.GetInstance()._Footer.UpdateCurrentIndex((int)MyPageMenu.TopHeaderIndex.F_ARENA);
            GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Competition;

            // Everything below runs inside this request's callback, so the screen is built only
            // after task.Data is available.
            var task = new CompetitionLobbyInfoTask();
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) => {
                // Must be stored before LoadResource, whose path builders read DeckData and
                // CompetitionInfo from it.
                _lobbyData = task.Data;

                // UI setup waits for the asset group to finish, because InitializeClassCharacter
                // and InitializeBackGround fetch textures by the same paths and the battle button
                // effect uses the preloaded effect assets.
                LoadResource(() => {
                    StartCoroutine(StartAnimationUI());
                    InitializeRetireButton();
                    _deckViewButton.onClick.Add(new EventDelegate(() => { OnClickDeckViewButton(); }));
                    _stageSelectButton.onClick.Add(new EventDelegate(() => { OnClickStageSelectButton(); }));
                    _detailButton.onClick.Add(new EventDelegate(() => { OnClickDetailButton(); }));

                    _winCountLabel.text = _lobbyData.WinCount.ToString();

                    InitializeTopBar();
                    InitializeOrbList(_lobbyData);
                    InitializeDeckView();
                    InitializeBattleButton();
                    InitializeBestWinCountLabel();
                    InitializeClassCharacter();
                    InitializeBackGround();
                    InitializeInduceEntryDialog();
                    _timeLimitLabel.text = Data.SystemText.Get("Competition_0003", new string[] { _lobbyData.CompetitionInfo.EndTimeText });
                    // Reported last, after every part of the lobby has been filled.
                    UIManager.GetInstance().OnReadyViewScene();
                });
            }));
        }

        /// <summary>
        /// Releases the asset group loaded in LoadResource, then empties the list; the battle
        /// button effect was given this same list as its UnloadAssetList.
        /// </summary>
        protected override void OnDestroy() {
            base.OnDestroy();
            Toolbox.ResourcesManager.RemoveAssetGroup(_loadFileList);
            _loadFileList.Clear();
        }

        #region リソース読み込み
        /// <summary>
        /// The skin id is zero-padded to two digits, so skin 7 becomes "07"; LoadResource passes
        /// false and InitializeClassCharacter passes true for the same asset.
        /// </summary>
        private string GetCharacterTexturePath(bool isFetch) {
            var skinId = _lobbyData.DeckData.GetSkinId();
            return Toolbox.ResourcesManager.GetAssetTypePath(skinId.ToString("00"), ResourcesManager.AssetLoadPathType.ClassCharaBase, isFetch);
        }
        private string GetBackGroundTexturePath(bool isFetch) {
            return Toolbox.ResourcesManager.GetAssetTypePath(BG_TEXTURE_PATH, ResourcesManager.AssetLoadPathType.Background, isFetch);
        }
        /// <summary>
        /// Every asset path this lobby loads; LoadResource fills it, the battle button effect
        /// receives it, and OnDestroy releases it as one group.
        /// </summary>
        private List<string> _loadFileList = new List<string>();
        /// <summary>
        /// Queues the leader character, the background, the button and orb effects, and both
        /// free-entry dialog images for the current competition, then loads them as one group and
        /// calls onFinish when the load completes.
        /// </summary>
        private void LoadResource(Action onFinish) {
            _loadFileList.Add(GetCharacterTexturePath(false));
            _loadFileList.Add(GetBackGroundTexturePath(false));
            _loadFileList.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_btn_1", ResourcesManager.AssetLoadPathType.Effect2D, false));
            _loadFileList.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_orb_1", ResourcesManager.AssetLoadPathType.Effect2D, false));
            _loadFileList.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_orb_2", ResourcesManager.AssetLoadPathType.Effect2D, false));
            //大会が終わったことを匂わせるダイアログのリソースを追加
            int currentCompetitionId = _lobbyData.CompetitionInfo.CompetitionId;
            // With the {0:D4} format, competition id 12 becomes competition_dialog_0012_win; both
            // images are loaded whether or not a dialog will be shown.
            _loadFileList.Add(Toolbox.ResourcesManager.GetAssetTypePath(String.Format(COMPETITION_DIALOG_TEXTURE_PATH_WIN, currentCompetitionId), ResourcesManager.AssetLoadPathType.UiDownLoad, false));
            _loadFileList.Add(Toolbox.ResourcesManager.GetAssetTypePath(String.Format(COMPETITION_DIALOG_TEXTURE_PATH_LOSE, currentCompetitionId), ResourcesManager.AssetLoadPathType.UiDownLoad, false));
            StartCoroutine(Toolbox.ResourcesManager.LoadAssetGroupAsync(_loadFileList, () => {
                onFinish?.Invoke();
            }, true));
        }
        #endregion
        
        //リーダーのキャラを初期化
        private void InitializeClassCharacter() {
            // Fetches the texture preloaded by LoadResource, using the fetch form of the same
            // path.
            _classCharacter.mainTexture = Toolbox.ResourcesManager.LoadObject(GetCharacterTexturePath(true), true, false) as Texture;
        }

        private void InitializeBackGround() {
            // Same pattern as the character: the fetch form of the background path preloaded in
            // LoadResource.
            _bgTexture.mainTexture = Toolbox.ResourcesManager.LoadObject(GetBackGroundTexturePath(true), true, false) as Texture;
        }

        /// <summary>
        /// Both formats zero-pad the id to four digits; LoadResource and
        /// InitializeInduceEntryDialog each build paths from these, so both produce the same name
        /// for the same competition id.
        /// </summary>
        private const string COMPETITION_DIALOG_TEXTURE_PATH_WIN = "competition_dialog_{0:D4}_win";
        private const string COMPETITION_DIALOG_TEXTURE_PATH_LOSE = "competition_dialog_{0:D4}_lose";
        /// <summary>
        /// Shows the free-entry result dialog when the server reports one: Victory uses the win
        /// image, Lose uses the lose image, and None returns without a dialog. The OK button leads
        /// to the entry dialog.
        /// </summary>
        private void InitializeInduceEntryDialog() {
            if (_lobbyData.FreebieFinishDialogType == CompetitionLobbyData.FreebieFinishDialog.None) {
                return;
            }
            //勝ちか負けかで表示するダイアログの画像を切り替える
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.M);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetButtonText(Data.SystemText.Get("Competition_0036"));
            dialog.SetTitleLabel(Data.SystemText.Get("Competition_0060"));
            // The content is created before the switch, so for a type not handled below the dialog
            // still opens, but without this content attached.
            var content = UnityEngine.Object.Instantiate(_freeBattleDialog);

            switch(_lobbyData.FreebieFinishDialogType) {
                case CompetitionLobbyData.FreebieFinishDialog.Victory:
                    var victoryStartImagePath = String.Format(COMPETITION_DIALOG_TEXTURE_PATH_WIN, _lobbyData.CompetitionInfo.CompetitionId);
                    content.GetComponent<CompetitionFreeBattleDialog>().Init(victoryStartImagePath);
                    dialog.SetObj(content);
                    break;
                case CompetitionLobbyData.FreebieFinishDialog.Lose:
                    var loseStartImagePath = String.Format(COMPETITION_DIALOG_TEXTURE_PATH_LOSE, _lobbyData.CompetitionInfo.CompetitionId);
                    content.GetComponent<CompetitionFreeBattleDialog>().Init(loseStartImagePath);
                    dialog.SetObj(content);
                    break;
                default:
                    Debug.LogError("_lobbyData.FreebieFinishDialogに対応していないタイプになっている：" + _lobbyData.FreebieFinishDialogType.ToString());
                    break;
            }
            
            // OK opens the same entry dialog as the permanent-entry battle button.
            dialog.onPushButton1 = () => { OnClickEntryButton(); };
        }

        /// <summary>
        /// The retire button's visibility changes only when battle is disabled: it is hidden after
        /// a tournament win or when no challenges are left, and shown otherwise. While battle is
        /// enabled it keeps its prefab state. The flag passed to SetObjectToGrey is true only in
        /// the shown-with-challenges case or before permanent entry, and the click handler is added
        /// in every case.
        /// </summary>
        private void InitializeRetireButton() {
            var isRetireEnable = false;
            if (_lobbyData.IsEnableBattle == false) {
                var isRetireButtonActive = true;
                if (_lobbyData.IsTournamentWin == true) {
                    isRetireButtonActive = false;
                } else if (_lobbyData.ChallangeCount == 0) {
                    isRetireButtonActive = false;
                } else {
                    isRetireButtonActive = true;
                    isRetireEnable = true;
                }
                _retireButton.gameObject.SetActive(isRetireButtonActive);
            }
           
            // Before permanent entry the flag is forced to true, whatever the branches above
            // chose.
            isRetireEnable |= _lobbyData.IsBeforePermanentEntry;
            UIManager.SetObjectToGrey(_retireButton.gameObject, isRetireEnable);
            _retireButton.onClick.Add(new EventDelegate(() => { OnClickRetireButton(); }));
        }

        /// <summary>
        /// Picks the subtitle text in priority order. Released free entry shows the free challenge
        /// count, and the permanent-entry-ready status shows one of two texts for CunnrentWinCount
        /// 0 or 1. After those come tournament win with the competition name, no best wins, and
        /// finally the best win count. In the permanent-entry-ready case with any other
        /// CunnrentWinCount, the label keeps its existing text.
        /// </summary>
        private void InitializeBestWinCountLabel() {
            if (_lobbyData.CompetitionInfo.FreebieStatus == ArenaCompetition.FreebieStatusType.Release) {
                _bestWinCountLabel.text = Data.SystemText.Get("Competition_0053", new string[] { _lobbyData.CompetitionInfo.FreebieChallengeCount.ToString() });
                return;
            } else if(_lobbyData.CompetitionInfo.FreebieStatus == ArenaCompetition.FreebieStatusType.CanPermanentEntry) {
                if(_lobbyData.CompetitionInfo.CunnrentWinCount == 0) {
                    //まだ無料参加で勝ててない場合…
                    _bestWinCountLabel.text = Data.SystemText.Get("Competition_0052");
                    return;
                }else if(_lobbyData.CompetitionInfo.CunnrentWinCount == 1) {
                    //1度でも無料参加で勝てた場合
                    _bestWinCountLabel.text = Data.SystemText.Get("Competition_0051");
                    return;
                }
            } else if (_lobbyData.IsTournamentWin == true) {
                _bestWinCountLabel.text = Data.SystemText.Get("Competition_0033", new string[] { _lobbyData.CompetitionInfo.CompetitionName });
            } else if (_lobbyData.BestWinCount == 0) {
                _bestWinCountLabel.text = Data.SystemText.Get("Competition_0041");
            } else {
                _bestWinCountLabel.text = Data.SystemText.Get("Competition_0013", new string[] { _lobbyData.BestWinCount.ToString() });
            }
            
        }

        /// <summary>
        /// Sets one label and one click handler, checked in this order: permanent entry available,
        /// battle enabled, tournament won, challenges left, any reward, otherwise. Only the
        /// permanent-entry branch changes the sprites, shows the permanent entry parts and switches
        /// the glow colour.
        /// </summary>
        private void InitializeBattleButton() {
            var battleButtonEffectColor = eColorCodeId.DECISION_BTN_2_COLOR;
            if (_lobbyData.IsEnablePermanentEntry) {
                _battleButton.gameObject.GetComponent<UISprite>().spriteName = "btn_decision_03_off";
                _battleButton.normalSprite = "btn_decision_03_off";
                _battleButton.pressedSprite = "btn_decision_03_on";
                _battleButtonLabel.text = Data.SystemText.Get("Competition_0068");
                // Embeds ChallangeCount in the permanent entry text; a count of 3 fills the
                // placeholder with "3".
                _permanentEntryDetailTextLabel.text = Data.SystemText.Get("Competition_0057", new string[] { _lobbyData.ChallangeCount.ToString() });
                _battleButton.onClick.Add(new EventDelegate(() => { OnClickEntryButton(); }));
                _permanentEntryParts.SetActive(true);
                battleButtonEffectColor = eColorCodeId.COMPETITION_DECISION_BUTTON_EFFECT_COLOR;
            }
            else {
                _permanentEntryParts.SetActive(false);
                if (_lobbyData.IsEnableBattle) {
                    _battleButtonLabel.text = Data.SystemText.Get("Competition_0044");
                    _battleButton.onClick.Add(new EventDelegate(() => { OnClickBattleStartButton(); }));
                }
                else if (_lobbyData.IsTournamentWin) {
                    _battleButtonLabel.text = Data.SystemText.Get("Arena_0027");
                    _battleButton.onClick.Add(new EventDelegate(() => { OnClickReceiveRewardButton(); }));
                }
                else if (_lobbyData.ChallangeCount > 0) {
                    //敗北している場合
                    _battleButtonLabel.text = Data.SystemText.Get("Competition_0030");
                    // Reached only when battle is disabled and the tournament was not won, so the
                    // remaining challenges are ended through the finish request rather than by
                    // collecting rewards.
                    _battleButton.onClick.Add(new EventDelegate(() => { OnClickChallangeFinishRestChallangeCount(); }));
                }
                else if (_lobbyData.HaveAnyReward) {
                    _battleButtonLabel.text = Data.SystemText.Get("Arena_0027");
                    _battleButton.onClick.Add(new EventDelegate(() => { OnClickReceiveRewardButton(); }));
                }
                else {
                    // With no challenges and no reward, the button still sends the finish request
                    // through the reward handler, which then goes straight to MyPage.
                    _battleButtonLabel.text = Data.SystemText.Get("Competition_0030");
                    _battleButton.onClick.Add(new EventDelegate(() => { OnClickReceiveRewardButton(); }));
                }
            }

            // Created inactive so it stays hidden during the slide-in; UnloadAssetList ties it to
            // the lobby's asset list, which is released in OnDestroy.
            _battleButtonEffect = EffectUtility.CreateEffect2D(new Effect2dCreateParam() {
                Parent = _battleButton.gameObject, 
                EffectName = "cmn_ui_btn_1", 
                ColorCode = battleButtonEffectColor, 
                InitActive = false, 
                UnloadAssetList = _loadFileList
            });
        }

        /// <summary>
        /// Builds the hidden card detail panel and deck list once; the card list receives the
        /// detail panel, CloseDeckView as its close callback, and the Detail layer name.
        /// </summary>
        private void InitializeDeckView() {
            DetailLayer = LayerMask.NameToLayer("Detail");
            _cardDetail = UnityEngine.Object.Instantiate(_cardDetailPrefab).GetComponent<CardDetailUI>();
            // Parents the detail panel to this lobby and resets its position and scale, so it sits
            // at the lobby's origin at normal size.
            _cardDetail.transform.parent = transform;
            _cardDetail.transform.localPosition = Vector3.zero;
            _cardDetail.transform.localScale = Vector3.one;
            _cardDetail.Initialize(DetailLayer, CardMaster.CardMasterId.Default, null);
            // Flavor text, voice and evolution buttons are turned off for this view.
            _cardDetail.IsShowFlavorTextButton = false;
            _cardDetail.IsShowVoiceButton = false;
            _cardDetail.IsShowEvolutionButton = false;
            _cardDetail.gameObject.SetActive(false);

            UiCardList = UnityEngine.Object.Instantiate(_deckViewPrefab).GetComponent<UICardList>();
            UiCardList.Init(gameObject, _cardDetail, null, CloseDeckView, LayerMask.LayerToName(DetailLayer));
            UiCardList.SetActive(false);
        }

        /// <summary>
        /// The header's back target is MyPage, and once that change finishes it calls
        /// GoToCompetition; the header is moved to the FrontUI layer.
        /// </summary>
        private void InitializeTopBar() {
            var changeViewParam = new UIManager.ChangeViewSceneParam() {
                MyPageMenuIndex = (int)MyPageMenu.TopHeaderIndex.F_ARENA,
                IsCutCardMotion = true,
                OnFinishChangeView = () => { MyPageMenu.Instance.GoToCompetition(); }
            };
            string title = Data.SystemText.Get("Competition_0006");
            UIHeader header = UIManager.GetInstance().CreateTopBar(gameObject, title, UIManager.ViewScene.MyPage, false, changeViewParam);
            header.gameObject.layer = LayerMask.NameToLayer("FrontUI");
        }

        /// <summary>
        /// Creates MaxWinCount win orbs and MaxLoseCount lose orbs, and fills the first WinCount or
        /// LoseCount of them. It also toggles the locked and free-entry parts by
        /// IsBeforePermanentEntry. The layout is read from _lobbyData and the counts from the
        /// parameter, which onFirstStart passes as the same object.
        /// </summary>
        private void InitializeOrbList(CompetitionLobbyData lobbyData) {
            var parentFirst4 = _winOrbGridFirst4;
            // For MaxWinCount 8 the four-slot right grid holds orbs 4 to 7; for 7 the three-slot
            // grid holds orbs 4 to 6.
            var parentLast = _lobbyData.MaxWinCount == ORB_LAYOUT_BASE_WIN ? _winOrbGridLast4For8Win : _winOrbGridLast3For7Win;

            // Exactly one of the two lines is active, matching the grid chosen above.
            _winOrbLineFor7Win.SetActive(_lobbyData.MaxWinCount != ORB_LAYOUT_BASE_WIN);
            _winOrbLineFor8Win.SetActive(_lobbyData.MaxWinCount == ORB_LAYOUT_BASE_WIN);

            List<GameObject> orbList = new List<GameObject>();
            
            // 勝利数のオーブを生成
            for (int i = 0; i < lobbyData.MaxWinCount; i++) {
                var parent = i < FIST_WIN_GRID_COUNT ? parentFirst4 : parentLast;
                var winOrb = NGUITools.AddChild(parent.gameObject, _orbPrefab);
                var winCompetitionOrb = winOrb.GetComponent<CompetitionOrb>();

                // オーブの状態
                var status = i < lobbyData.WinCount ? CompetitionOrbData.OrbStatus.Win : CompetitionOrbData.OrbStatus.Empty;
                // 勝利数の級位
                var winLevelText = Data.SystemText.Get("Arena_0043", new string[] { (i + 1).ToString() });

                // Before permanent entry, every orb except the one at index
                // MaxFreebieChallengeCount - 1 gets the flag; with MaxFreebieChallengeCount 3, orb
                // 2 is the exception. That orb gets the flag back when there is no free win yet
                // and the status is CanPermanentEntry, and this check does not look at
                // IsBeforePermanentEntry.
                var expectedChallangeCount = i != _lobbyData.CompetitionInfo.MaxFreebieChallengeCount - 1 && _lobbyData.IsBeforePermanentEntry;
                if(i == _lobbyData.CompetitionInfo.MaxFreebieChallengeCount - 1 && _lobbyData.CompetitionInfo.CunnrentWinCount == 0 && _lobbyData.CompetitionInfo.FreebieStatus == ArenaCompetition.FreebieStatusType.CanPermanentEntry) {
                    expectedChallangeCount = true;
                }
                
                // With WinCount 2, orbs 0 and 1 are Win and the rest are Empty; the level text
                // gets i + 1, so orb 0 is labelled with 1.
                CompetitionOrbData winOrbData = new CompetitionOrbData(status, winLevelText, expectedChallangeCount);

                //生成後に設定できる値を設定
                winCompetitionOrb.Initialize(winOrbData);
                orbList.Add(winOrb);
            }

            // 負けた回数のオーブを生成する為
            for (int i = 0; i < lobbyData.MaxLoseCount; i++) {
                //生成する
                var loseOrb = NGUITools.AddChild(_loseOrbgrid.gameObject, _orbPrefab);
                //サイズを小さくする (Winratioオーブそのものが小さくなっているからUIGridだけではマージンがへんになっちゃう)
                loseOrb.transform.localScale = LOSE_ORB_SCALE;
                // Each lose orb is added to the lose grid and shrunk by LOSE_ORB_SCALE before its
                // component is set up.
                var loseCompetitionOrb = loseOrb.GetComponent<CompetitionOrb>();

                //オーブの状態
                var loseStatus = i < lobbyData.LoseCount ? CompetitionOrbData.OrbStatus.Lose : CompetitionOrbData.OrbStatus.Empty;
                // Lose orbs carry no label and never get the flag.
                var loseOrbData = new CompetitionOrbData(loseStatus, string.Empty, false);
                //生成後に設定できる値を設定
                loseCompetitionOrb.Initialize(loseOrbData);
                orbList.Add(loseOrb);
            }

            // Before permanent entry, the locked animation and the free-entry text are shown and
            // the lose orbs are hidden; after permanent entry it is the reverse.
            _battleLocked.SetActive(_lobbyData.IsBeforePermanentEntry);
            _loseObjects.SetActive(!_lobbyData.IsBeforePermanentEntry);
            _freeBattleText.gameObject.SetActive(_lobbyData.IsBeforePermanentEntry);
            // The locked text embeds MaxFreebieChallengeCount and is set in every case, whether or
            // not it is shown.
            _lockedLabel.text = Data.SystemText.Get("Competition_0050", new string[] { _lobbyData.CompetitionInfo.MaxFreebieChallengeCount.ToString() });

            // Orbs are activated only in this callback, after the particle shader step for the
            // whole list completes.
            GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(orbList, () => {
                //パーティクル生成後、非表示を解除する。
                foreach (var orb in orbList) {
                    orb.SetActive(true);
                }
            }, false, false);
            // The grids are repositioned after all children are added, so that UIGrid lays out the
            // new orbs.
            parentFirst4.Reposition();
            parentLast.Reposition();
            _loseOrbgrid.Reposition();
        }

        #region OnClick系メソッド群
        /// <summary>
        /// Opens a closable dialog holding a new stage list instance, with a single OK button.
        /// </summary>
        private void OnClickStageSelectButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var stageSelectGameObject = UnityEngine.Object.Instantiate(_stageSelectPrefab);
            var text = Data.SystemText;
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetObj(stageSelectGameObject);
            dialog.SetTitleLabel(text.Get("Common_0021"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
        }

        private void OnClickDeckViewButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            ShowDeckView(_lobbyData.DeckData);
        }

        /// <summary>
        /// Shows a loading indicator while the deck's card assets load. It then fills the list and
        /// enables sharing and the QR thumbnail before the delayed activation.
        /// </summary>
        private void ShowDeckView(DeckData deck) {
            UIManager.GetInstance().createInSceneCenterLoading();

            StartCoroutine(LoadDeckCard(deck, () => {
                UIManager.GetInstance().closeInSceneCenterLoading();
                UiCardList.SetDeck(deck, null);
                UiCardList.SetShareButtonUse(true);
                UiCardList.SetQRSmallTexture();
                // 1フレーム後にアクティブに設定する
                StartCoroutine(WaitSingleFrame(() => { UiCardList.SetActive(true);}));
            }));
        }

        /// <summary>
        /// Yields exactly one frame, then calls onFinish if it is not null.
        /// </summary>
        private IEnumerator WaitSingleFrame(Action onFinish) {
            yield return null;
            onFinish?.Call();
        }

        /// <summary>
        /// Clears the list's previous data before asking it which asset paths the deck's cards
        /// need. The paths are kept in _loadCardAssetList so CloseDeckView can release them.
        /// </summary>
        private IEnumerator LoadDeckCard(DeckData deck, Action onFinish) {
            IList<int> cardIdList = deck.GetCardIdList();
            UiCardList.RemoveData();
            _loadCardAssetList = UiCardList.GetLoadFileList(cardIdList as List<int>);

            // onFinish is called directly after loading with no null check, so callers pass a
            // non-null action.
            yield return StartCoroutine(Toolbox.ResourcesManager.LoadAssetGroupAsync(_loadCardAssetList, null, true));
            onFinish();
        }

        /// <summary>
        /// Releases the deck view's card assets once and clears the field, so closing again
        /// releases nothing; the list is hidden either way.
        /// </summary>
        private void CloseDeckView() {
            if (_loadCardAssetList != null) {
                Toolbox.ResourcesManager.RemoveAssetGroup(_loadCardAssetList);
                _loadCardAssetList = null;
            }
            UiCardList.SetActive(false);
        }

        /// <summary>
        /// Same text choice as the last two cases of InitializeBestWinCountLabel: the best win
        /// count when above 0, otherwise the no-wins text.
        /// </summary>
        private string GetWinCountMessage() {
            if (_lobbyData.BestWinCount > 0) {
                return Data.SystemText.Get("Competition_0013", new string[] { _lobbyData.BestWinCount.ToString() });
            } else {
                return Data.SystemText.Get("Competition_0041");
            }
        }
        
        //リタイアボタン
        private void OnClickRetireButton() {

            // With no challenges left, the message depends on whether rewards are pending; with
            // challenges left a single message is used. The win-count text is appended after a
            // blank line, and the confirm action is chosen by the same ChallangeCount test below.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var title = Data.SystemText;
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetTitleLabel(title.Get("Common_0051"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.RedBtn_CancelBtn);
            dialog.SetButtonText(Data.SystemText.Get("Dia_Arena_006_Button"));
            string retireMessage = string.Empty;
            var winCountMessage = GetWinCountMessage();

            //挑戦権がないとき
            if (_lobbyData.ChallangeCount == 0) {
                //挑戦権なし＆報酬がある→報酬が獲得できますよメッセージ
                if(_lobbyData.HaveAnyReward == true) {
                    retireMessage = Data.SystemText.Get("Competition_0008");
                } else {
                    retireMessage = Data.SystemText.Get("Competition_0034");
                }
            }
            else {
                //挑戦権がある場合
                retireMessage = Data.SystemText.Get("Competition_0020");
            }
            dialog.SetText(retireMessage + "\n\n" + winCountMessage, false);
            
            if (_lobbyData.ChallangeCount == 0) {
                dialog.onPushButton1 = () => {
                    DecideRetireWithoutChallangeCount();
                };
            } else {
                dialog.onPushButton1 = () => {
                    DecideRetireExistChallangeCount();
                };
            }
        }

        /// <summary>
        /// Sends the retire request, and on its callback shows rewards or the follow-up message.
        /// </summary>
        private void DecideRetireWithoutChallangeCount() {
            var task = new Wizard.Scripts.Network.Data.TaskData.Arena.CompetitionRetireTask();
            StartCoroutine(Toolbox.NetworkManager.Connect(task, (resultCode) => {
                RetireTaskSuccessWithReward(task);
            }));
        }

        /// <summary>
        /// With pending rewards, shows task.RewardList and goes to MyPage when that dialog closes;
        /// otherwise it defers to OnAfterRetireTask.
        /// </summary>
        private void RetireTaskSuccessWithReward(Wizard.Scripts.Network.Data.TaskData.Arena.CompetitionRetireTask task) {
            if (_lobbyData.HaveAnyReward) {
                ShowReceiveRewardDialog(task.RewardList, () => {
                    UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
                });
            } else {
                OnAfterRetireTask();
            }
        }

        /// <summary>
        /// Reads ChallangeCount from the lobby data fetched at start. With 0 it goes straight to
        /// MyPage; otherwise it shows the remaining count and the win text, then goes to MyPage
        /// when closed.
        /// </summary>
        private void OnAfterRetireTask() {
            //挑戦権が残っていないとき
            if(_lobbyData.ChallangeCount == 0) {
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
            }else {
                //挑戦権が残っている場合
                var retireCompleteMessage = Data.SystemText.Get("Competition_0037", new string[] { _lobbyData.ChallangeCount.ToString() });
                var completeMessage = GetWinCountMessage();
                var dialog = UIManager.GetInstance().CreateConfirmationDialog(retireCompleteMessage + "\n\n" + completeMessage , "");
                dialog.SetTitleLabel(Data.SystemText.Get("Competition_0006"));
                dialog.OnClose = () => { UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);};
            }
        }

        /// <summary>
        /// Retiring with challenges left skips the reward check and goes straight to the follow-up
        /// message.
        /// </summary>
        private void DecideRetireExistChallangeCount() {
            var task = new Wizard.Scripts.Network.Data.TaskData.Arena.CompetitionRetireTask();
            StartCoroutine(Toolbox.NetworkManager.Connect(task, (resultCode) => {
                OnAfterRetireTask();
            }));
        }

        /// <summary>
        /// Sets up shared state before switching to the match scene: the current format from the
        /// lobby, battle type Competition, the lobby deck saved as the last selected deck, and
        /// IsRankMatching cleared.
        /// </summary>
        private void OnClickBattleStartButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
            var dataMgr = GameMgr.GetIns().GetDataMgr();
            Data.CurrentFormat = _lobbyData.Format;
            GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Competition;
            DeckListUtility.DataMgrSaveLastSelectDeckData(_lobbyData.DeckData);
            Data.ArenaData.CompetitionData.IsRankMatching = false;
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.RankMatch);
        }

        /// <summary>
        /// Shows the entry dialog with the competition entry rewards from
        /// Data.ArenaData.CompetitionData.EntryRewardList as icons without labels. The reward block
        /// is moved 100 depth lower and placed at y -95.
        /// </summary>
        private void OnClickEntryButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.XL);
            dialog.SetTitleLabel(Data.SystemText.Get("Competition_0017"));
            var content = GameObject.Instantiate(_competitionEntryDialog);
            var competitionEntryDialog = content.GetComponent<ArenaEntryDialogBase>();
            competitionEntryDialog.ParentDialog = dialog;
            dialog.SetObj(content.gameObject);

            //参加報酬を表示
            var arenaEntryRewardDtoList = Data.ArenaData.CompetitionData.EntryRewardList;
            var reward = NGUITools.AddChild(competitionEntryDialog.gameObject, UIManager.GetInstance().GetRewardDialogPrefab().gameObject).GetComponent<RewardBase>();
            NGUITools.AdjustDepth(reward.gameObject, -100);
            reward.SetCardDetailUI(_cardDetailDialog);
            foreach (var arenaEntryRewardDto in arenaEntryRewardDtoList) {
                reward.AddReward(arenaEntryRewardDto);
            }
            reward.SetActiveRewardLabel(false);
            reward.SetOnlyIconEndCreate(false);
            reward.transform.localPosition = new Vector3(reward.transform.position.x, -95, reward.transform.position.z);
            var layout = DialogBase.ButtonLayout.CloseBtn;
            dialog.SetButtonLayout(layout);
        }
        
        /// <summary>
        /// Finishes a run that ended with challenges remaining. The message shows ChallangeCount
        /// from the lobby data fetched at start, and closing the dialog goes to MyPage.
        /// </summary>
        private void OnClickChallangeFinishRestChallangeCount() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var task = new Wizard.Scripts.Network.Data.TaskData.Arena.CompetitionFinishTask();
            StartCoroutine(Toolbox.NetworkManager.Connect(task, (resultCode) => {
                var retireCompleteMessage = Data.SystemText.Get("Competition_0037", new string[] { _lobbyData.ChallangeCount.ToString() });
                var completeMessage = GetWinCountMessage();

                var dialog = UIManager.GetInstance().CreateConfirmationDialog(retireCompleteMessage + "\n\n" + completeMessage, "");
                dialog.SetTitleLabel(Data.SystemText.Get("Competition_0006"));
                dialog.OnClose = () => { UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage); };
            }));
        }

        /// <summary>
        /// Sends the finish request and hands the task to OnSuccessCompetitionFinish, which reads
        /// its RewardList.
        /// </summary>
        private void OnClickReceiveRewardButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var task = new Wizard.Scripts.Network.Data.TaskData.Arena.CompetitionFinishTask();
            StartCoroutine(Toolbox.NetworkManager.Connect(task, (resultCode) => {
                OnSuccessCompetitionFinish(task);
            }));
        }

        /// <summary>
        /// 報酬のダイアログを表示するルーチン
        /// </summary>
        private void ShowReceiveRewardDialog(List<ReceivedReward> rewardList, Action onFinish) {
            // Uses the Loading layer, adds every reward in list order, finalises with EndCreate,
            // and runs onFinish when the dialog closes.
            var dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.M);
            dialog.SetTitleLabel(Data.SystemText.Get("Mail_0021"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetLayer("Loading");
            var reward = NGUITools.AddChild(dialog.gameObject, UIManager.GetInstance().GetRewardDialogPrefab().gameObject).GetComponent<RewardBase>();
            for (int i = 0; i < rewardList.Count; ++i)
                reward.AddReward(rewardList[i]);
            reward.EndCreate();

            dialog.OnClose = () => {onFinish?.Call();};
        }

        /// <summary>
        /// HaveAnyReward comes from the lobby data fetched at start, not from the response; when it
        /// is false the reward list is not shown.
        /// </summary>
        private void OnSuccessCompetitionFinish(CompetitionFinishTask task) {
            if (_lobbyData.HaveAnyReward == false) {
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
            } else {
                ShowReceiveRewardDialog(task.RewardList, () => { UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage); });
            }
        }

        /// <summary>
        /// Shows the running competition's details in a closable dialog built from the detail
        /// prefab, passing the dialog, the competition info and true to CompetitionDetail.Init.
        /// </summary>
        private void OnClickDetailButton() {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            var dialog = UIManager.GetInstance().CreateDialogClose();
            var content = UnityEngine.Object.Instantiate(_competitionDetailPrefab);
            dialog.SetObj(content);

            content.GetComponent<CompetitionDetail>().Init(dialog, _lobbyData.CompetitionInfo, true);
        }
        #endregion

        /// <summary>
        /// Scale applied to each lose orb so the lose grid spacing fits the smaller orbs.
        /// </summary>
        private readonly Vector3 LOSE_ORB_SCALE = new Vector3(0.57f, 0.57f, 1);
        /// <summary>
        /// Waits for the screen fade, records each panel's prefab position, and offsets it by the
        /// ArenaUIBase entry constants. It then reveals the root panel and tweens all three back
        /// over 0.5 s, with delays of 0, 0.2 and 0.5 s. The window sound coroutine and the button
        /// glow start as soon as the tweens are queued.
        /// </summary>
        private IEnumerator StartAnimationUI() {
            //FadeInが終わるまで待機
            while (UIManager.GetInstance().isFading()) {
                yield return null;
            }
            // Recorded before offsetting, so each tween returns its panel exactly to its layout
            // position.
            var rightPosition = _animationFromRight.transform.localPosition;
            var leftPosition = _animationFromLeft.transform.localPosition;
            var rightPosition2 = _animationFromRight2.transform.localPosition;

            //アニメーションの初期値に移動させ
            _animationFromRight.transform.localPosition = rightPosition + ArenaUIBase.LEADER_ENTRY_POSITION;
            _animationFromLeft.transform.localPosition = leftPosition + ArenaUIBase.WINDOW_ENTRY_POSITION;
            _animationFromRight2.transform.localPosition = rightPosition2 + ArenaUIBase.BATTLE_BUTTON_ENTRY_POSITION;

            // Alpha and the left panel are restored only after the offsets are applied, so the
            // panels never appear at their final place first.
            _rootPanel.alpha = 1;
            _animationFromLeft.SetActive(true);
            //アニメーションの終了値に向かってTweenしていく
            iTween.MoveTo(_animationFromRight, iTween.Hash(
            "position", rightPosition,
                "time", 0.5f,
                "delay", 0.0f,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo,
                "oncomplete", "OnCompleteWindowMoveTween",
                "oncompletetarget", gameObject
            ));
            iTween.MoveTo(_animationFromLeft, iTween.Hash(
            "position", leftPosition,
                "time", 0.5f,
                "delay", 0.2f,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo
            ));
            StartCoroutine(WindowMoveSePlay());
            iTween.MoveTo(_animationFromRight2, iTween.Hash(
            "position", rightPosition2,
                "time", 0.5f,
                "delay", 0.5f,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo,
                "oncompletetarget", gameObject
            ));

            _battleButtonEffect.SetActive(true);
        }

        /// <summary>
        /// Polls once per frame until the window sprite is visible inside the root panel, then
        /// plays the window sound once and stops.
        /// </summary>
        IEnumerator WindowMoveSePlay() {
            while (true) {
                if (_rootPanel.IsVisible(_windowSprite)) {
                    GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_WINDOW_MOVE);
                    break;
                }
                yield return null;
            }
        }
    }
}
