/*
 * Drives the bingo screen: it fetches the sheet state from the server, builds the square grid, the
 * ticket purchase area and the line-reward sidebar, and plays the full draw sequence after a
 * purchase. A draw runs as a chain of callbacks and coroutines: dark fade in, balls dropping and
 * revealing numbers, dark fade out, stamps and line lights, the "BINGO" animation, line-reward
 * dialog, treasure-box opening, box-reward dialog, and a final server refresh. Coroutines in that
 * chain are started on the UIManager and recorded in a shared list so that the skip button can
 * stop them together and jump straight to a combined reward dialog. Loaded asset paths also go
 * into a shared list and are released when the page closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cute;
using UnityEngine;

namespace Wizard.Bingo
{
	using static Cute.Toolbox;

	/// <summary>
	/// Screen controller for the bingo page. It keeps the last server sheet state in _bingoInfoData
	/// and the pending draw result in _bingoDrawTaskData; nearly every draw-sequence method reads
	/// one of these two.
	/// </summary>
	public class BingoPage : UIBase
    {
        /* 定数------------------------------------------------*/
        public const float EFFECT_DURATION_TOTAL = 1f;                             // effect の 再生時間
        public const float BALL_FALL_TIME = 0.7f;                                  // ボールが落ちてくるのにかかる時間
        /// <summary>
        /// Upper bound on sheets per purchase, applied in GetAblePackNumByGachaInfo. PlayStamp also
        /// reuses this value as the line-light padding count for 3x3 sheets.
        /// </summary>
        private const int MAX_BINGO_GACHA_NUM = 10;                             // ビンゴガチャで選択できる最大値
        /// <summary>
        /// Step between successive blocks lighting up along a completed line; PlayStamp multiplies
        /// it by block counts to space the light-on calls.
        /// </summary>
        private const float BLOCK_LIGHT_DELAY = 0.06f;                                    // 線発動スタンプ回転時間 0.05 + 0.01
        /// <summary>
        /// Reference cell size for a 3x3 sheet; UpdateBingoSheet multiplies it by
        /// _bingoBlockGridSizeCoef to get the grid cell size.
        /// </summary>
        private const float THREE_ROWS_SIZE = 90f;                                 // 三段ビンゴシートのスタンプサイズ
        /// <summary>
        /// Reference cell size used for every sheet that is not 3 squares wide, not only 5x5.
        /// </summary>
        private const float FIVE_ROWS_SIZE = 54f;                                  // 五段ビンゴシートのスタンプサイズ

        /* エフェクト------------------------------------------*/
        public const string BALL_FALL_EFFECT = "cmn_bingo_ball_1";                  // ボールが落ちてくるエフェクト
        public const string BALL_LIGHT_EFFECT = "cmn_bingo_ball_2";                 // ボールが発光するエフェクト
        public const string BINGO_EFFECT = "cmn_bingo_cmp_1";                       // BINGO! で光るエフェクト
        /// <summary>
        /// Format string whose placeholder RunOpenBoxEffect fills with the highest reward grade
        /// minus one.
        /// </summary>
        private const string TREASUREBOX_SPRITE_NAME = "box_2pick_0{0}_close";      // 報酬獲得時の宝箱スプライト
        /// <summary>
        /// Format string whose placeholder RunOpenBoxEffect fills with the highest reward grade
        /// itself, so sprite and effect indices differ by one.
        /// </summary>
        private const string TREASUREBOX_EFFECT_NAME = "cmn_arena_treasure_gp_{0}"; // 報酬獲得時の宝箱エフェクト

        /* テクスチャ------------------------------------------*/
        private const string BINGO_LINES_TEXUTRE_NAME = "bingo_lines";              // ビンゴの線のテクスチャファイル名
        private const string BINGO_STAMP_TEXUTRE_NAME = "bingo_square_stamp";       // スクエアのテクスチャファイル名
        private const string BINGO_SHEET_NAME = "bingosheet";                       // MyPage に出るビンゴシートの背景の下のテクスチャファイル名

        /* キャラクター----------------------------------------*/
        private const int BINGO_CHARA_STANDING_PIC_CHARA_ID = 3604;                 // ビンゴシートに出すキャラクターID

        /* ビンゴシートエリア----------------------------------*/
        [SerializeField]
        private UIGrid _gridBingBlockGrid;                          // ビンゴシートエリアの GridLayout
        [SerializeField]
        private GameObject _originBingoSheetBlock;                  // ビンゴシートエリアの 原版となるブロック

        /* ビンゴシート購入エリア------------------------------*/
        [SerializeField]
        private GachaLayoutPurchaseButton _bingoTicketAreaLayout;   // ビンゴシート購入エリアのレイアウト
        [SerializeField]
        private BingoSelectBuyNumPopup _prefabDialogSelectBuyNumber;    // 購入右（何枚購入するかを選択するダイアログ）

        /* フッターボタン--------------------------------------*/
        [SerializeField]
        private UIButton _questMissionButton;                    // フッターにある「クエストミッション」ボタン
        [SerializeField]
        private UIButton _rewardsButton;                         // フッターにある「全報酬」ボタン
        [SerializeField]
        private UIButton _detailsButton;                         // フッターにある「詳細」ボタン

        /* ビンゴサイドバー-----------------------------------*/
        [SerializeField]
        private GameObject _missionDialogPrefab;                 // 「ビンゴミッション」ダイアログの prefab
        [SerializeField]
        private GameObject _allRewardsDialogPrefab;              // 「ビンゴ報酬一覧」ダイアログの prefab

        /* ビンゴ演出-----------------------------------------*/
        [SerializeField]
        private TweenAlpha _fadeDarkBgTweenAlpha;                // 演出の際のビンゴシート以外の暗幕の Tween
        [SerializeField]
        private BoxCollider _notTouchMypageCollider;             // MyPage のタッチを禁止するコライダー

        /* サイドバービンゴ報酬一覧---------------------------*/
        [SerializeField]
        private UIGrid _bingoRewardsGrid;                        // サイドバーの ビンゴ報酬一覧 GridLayout
        [SerializeField]
        private UIScrollView _bingoRewardsScrollPanel;           // サイドバーの ビンゴ報酬一覧 ScrollPanel
        [SerializeField]
        private GameObject _bingoMissionItemPrefab;              // サイドバーのビンゴ報酬一覧アイテムの prefab

        /* ビンゴ演出-----------------------------------------*/
        [SerializeField]
        private BingoBall _originBingoBall;                      // ビンゴ演出で出てくるビンゴボールの 原版となるブロック
        [SerializeField]
        private UILabel _labelPeriod;                            // ビンゴ演出での期間表記
        [SerializeField]
        private UILabel _labelSheetNum;                          // ビンゴ演出でのビンゴシート番号表記
        [SerializeField]
        private GameObject _bingoBalls;                          // ビンゴ演出で出てくるビンゴボールの親要素
        [SerializeField]
        private RewardBase _rewardBase;                          // 報酬ダイアログの prefab

        /* ビンゴ演出 アニメーション--------------------------*/
        [SerializeField]
        private TweenAnimationGroup _bingoAnimation;             // 演出の際のビンゴのアニメーション
        [SerializeField]
        private TweenAnimationGroup _bingoLineAnimation;         // 演出の際の または のアニメーション
        [SerializeField]
        private UISpriteAtlasOverwriter _spriteAtlasOverwriter;  // 吹き出しの差し替えに使用するオーバーライダー
        [SerializeField]
        private UITexture _bgCharaTexture;                       // ビンゴ画面のキャラクターBGテクスチャ
        [SerializeField]
        private UITexture _animationLinesTexture;                // ビンゴ演出のアニメーションで使用するテクスチャ
        [SerializeField]
        private UIButton _skipButton;                            // スキップボタン
        [SerializeField]
        private UIButton _hiddenFullScreenButton;                // 画面を全部覆う透明なボタン
        [SerializeField]
        private GameObject _dustEffectContainer;                 // ボールの落下エフェクトのコンテナ

        /* ゲーム実装本体関連---------------------------------*/
        [SerializeField]
        private GameObject _bingoTicketButtonEffect;             // ボタンリング演出
        [SerializeField]
        private UITexture _bingoSheet;                           // ビンゴシートと暗幕の間に置かれるテクスチャ

        /* 宝箱開封 演出--------------*/
        [SerializeField]
        private GameObject _bingoAnimationFadeDarkBg;            // ビンゴ演出の暗幕の中で実行するスクリーンのディム
        [SerializeField]
        private TweenAlpha _bingoAnimationFadeDarkTweenAlpha;    // ビンゴ演出の暗幕


        /// <summary> サーバーから取得した、現在有効のビンゴマス目のリスト </summary>
        private List<BingoSheetBlock> _bingoSheetBlockList;
        /// <summary> サーバーから取得した、ビンゴシート情報 </summary>
        private BingoInfoTask.BingoInfoData _bingoInfoData;
        /// <summary> 購入を実行する際に作る、ビンゴ購入情報 </summary>
        private BingoDrawTask.BingoDrawTaskData _bingoDrawTaskData;

        /// <summary> 使用したテクスチャの管理クラス </summary>
        ResourceHandler _resourceHandler;
        /// <summary> リソースの破棄用データ </summary>
        private List<string> _loadedResourceList = new List<string>();
        /// <summary> 継続中の Coroutine </summary>
        private List<Coroutine> _inProcessCoroutines = new List<Coroutine>();
        /// <summary> 継続中のアニメーション </summary>
        private List<TweenAnimationGroup> _inProcessTweenAnimationGroup = new List<TweenAnimationGroup>();
        /// <summary> ビンゴ演出で生成したビンゴボールのリスト </summary>
        private List<BingoBall> _bingoBallList;

        /// <summary> ビンゴシートのブロックの 5x5 の場合のサイズ係数 </summary>
        private float _fiveFiveBlockScale = 0.6f;
        /// <summary>
        /// Multiplier from the reference square size to the grid cell size. For a 3x3 sheet the
        /// cell is 90 * 1.0889, about 98, and for a 5x5 sheet 54 * 1.0889, about 58.8.
        /// </summary>
        private float _bingoBlockGridSizeCoef = 1.0889f;
        /// <summary> ビンゴ演出で使用する選択 SE 用データ </summary>
        private List<string> _bingoSeList = new List<string>(new string[]
        { "se_sys_bng_ballfall_01" ,"se_sys_bng_number_open_01" ,
          "se_sys_bng_stamp_01", "se_sys_bng_line_01" , "se_sys_bng_line_02" , "se_sys_bng_line_03"
        , "se_sys_bng_line_04", "se_sys_bng_line_05", "se_sys_bng_line_06", "se_sys_bng_line_07", "se_sys_bng_line_08"
        , "se_sys_bng_line_09", "se_sys_bng_line_10", "se_sys_bng_line_11", "se_sys_bng_line_12", "se_sys_bng_bingo_01",
        "se_sys_bng_number_open_pre_01"});

        /// <summary>
        /// 宝箱開封演出のON/OFF
        /// </summary>
        private GameObject _boxOpenEffectObj;
        /// <summary>
        /// 宝箱開封演出時のエフェクトオブジェクト
        /// </summary>
        private GameObject _treasureEffectObj;
        /// <summary>
        /// 宝箱開封演出を立ち上げたか
        /// </summary>
        private Boolean _isPlayBoxOpenEffect;

        /// <summary>
        /// 開放済みビンゴシートのリスト
        /// </summary>
        private List<BingoInfoTask.SquareData> GetOpenedBingoBlock
        {
            // Recomputed from _bingoInfoData on each access, so it always reflects the latest
            // server data but allocates a new list every time it is read.
            get
            {
                // Throws if _bingoInfoData is still null, so callers rely on the server data
                // having arrived before Init or a refresh runs.
                return _bingoInfoData.SquareDataList.Where(squareData => squareData.IsOpen).ToList();
            }
        }

        /// <summary>
        /// ボール間の間隔（縦横共通）
        /// </summary>
        private const float BALL_SPACE = 40f;

        /// <summary>
        /// Layout for one ball count: up to three rows, each with a left-most ball position, a ball
        /// count and a horizontal step between balls. Unused rows have a count of zero.
        /// </summary>
        public struct BallPosData
        {
            public Vector3 Line1LeftPos { get; private set; }
            public Vector3 Line2LeftPos { get; private set; }
            public Vector3 Line3LeftPos { get; private set; }
            public int Line1Num { get; private set; }
            public int Line2Num { get; private set; }
            public int Line3Num { get; private set; }
            public float Line1Space { get; private set; }
            public float Line2Space { get; private set; }
            public float Line3Space { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="line1LeftPos">1行目の左端のボールの座標</param>
            /// <param name="line2LeftPos">2行目の左端のボールの座標</param>
            /// <param name="line3LeftPos">3行目の左端のボールの座標</param>
            /// <param name="line1Num">1行目のボールの個数</param>
            /// <param name="line2Num">2行目のボールの個数</param>
            /// <param name="line3Num">3行目のボールの個数</param>
            /// <param name="line1Space">1行目のボールの間隔</param>
            /// <param name="line2Space">2行目のボールの間隔</param>
            /// <param name="line3Space">3行目のボールの間隔</param>
            public BallPosData(Vector3 line1LeftPos, Vector3 line2LeftPos, Vector3 line3LeftPos, int line1Num, int line2Num, int line3Num, float line1Space, float line2Space, float line3Space)
            {
                this.Line1LeftPos = line1LeftPos;
                this.Line2LeftPos = line2LeftPos;
                this.Line3LeftPos = line3LeftPos;
                this.Line1Num = line1Num;
                this.Line2Num = line2Num;
                this.Line3Num = line3Num;
                this.Line1Space = line1Space;
                this.Line2Space = line2Space;
                this.Line3Space = line3Space;
            }
        }

        /// <summary>
        /// ビンゴボールの配置情報
        /// </summary>
        private Dictionary<int, BallPosData> _ballPosDataDic;
        /// <summary>
        /// ビンゴボールの配置情報の設定
        /// </summary>
        private void CreateBallPosDataDic()
        {
            // Both alignment values are the negated ball movement of the template ball, so each
            // ball's drop offset is cancelled and the layout centres on that point.
            float leftAlign = -_originBingoBall.GetBallMovement().x;
            float topAlign = -_originBingoBall.GetBallMovement().y;
            // Keys are hit counts from 1 to 10. Each row starts at leftAlign - (n - 1) * 80 and
            // steps by 160, which centres n balls on leftAlign; for 3 balls x is leftAlign - 160,
            // leftAlign, leftAlign + 160. For 6 balls two rows of three sit at topAlign + 80 and
            // topAlign - 80; for 7 to 10 balls three rows sit at topAlign + 160, topAlign and
            // topAlign - 160. The row counts in each entry add up to its key.
            _ballPosDataDic = new Dictionary<int, BallPosData>
            {
                {1, new BallPosData(new Vector3(leftAlign            , topAlign, 0), new Vector3(          0,             0, 0), new Vector3(          0,              0,   0), 1, 0, 0, 0,           0, 0)},
                {2, new BallPosData(new Vector3(leftAlign -1 * (BALL_SPACE * 2), topAlign, 0), new Vector3(          0,             0, 0), new Vector3(          0,              0,   0), 2, 0, 0, BALL_SPACE * 4, 0, 0)},
                {3, new BallPosData(new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign, 0), new Vector3(          0,             0, 0), new Vector3(          0,              0,   0), 3, 0, 0, BALL_SPACE * 4, 0, 0)},
                {4, new BallPosData(new Vector3(leftAlign -3 * (BALL_SPACE * 2), topAlign, 0), new Vector3(          0,             0, 0), new Vector3(          0,              0,   0), 4, 0, 0, BALL_SPACE * 4, 0, 0)},
                {5, new BallPosData(new Vector3(leftAlign -4 * (BALL_SPACE * 2), topAlign, 0), new Vector3(          0,             0, 0), new Vector3(          0,              0,   0), 5, 0, 0, BALL_SPACE * 4, 0, 0)},
                {6, new BallPosData(new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign + BALL_SPACE * 2, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign - BALL_SPACE * 2, 0), new Vector3(          0,   0), 3, 3, 0, BALL_SPACE * 4, BALL_SPACE * 4, 0)},
                {7, new BallPosData(new Vector3(leftAlign -1 * (BALL_SPACE * 2), topAlign + BALL_SPACE * 4, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign             , 0), new Vector3(leftAlign -1 * (BALL_SPACE * 2), topAlign - BALL_SPACE * 4, 0), 2, 3, 2, BALL_SPACE * 4, BALL_SPACE * 4, BALL_SPACE * 4)},
                {8, new BallPosData(new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign + BALL_SPACE * 4, 0), new Vector3(leftAlign -1 * (BALL_SPACE * 2), topAlign, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign - BALL_SPACE * 4, 0), 3, 2, 3, BALL_SPACE * 4, BALL_SPACE * 4, BALL_SPACE * 4)},
                {9, new BallPosData(new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign + BALL_SPACE * 4, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign - BALL_SPACE * 4, 0), 3, 3, 3, BALL_SPACE * 4, BALL_SPACE * 4, BALL_SPACE * 4)},
                {10,new BallPosData(new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign + BALL_SPACE * 4, 0), new Vector3(leftAlign -3 * (BALL_SPACE * 2), topAlign, 0), new Vector3(leftAlign -2 * (BALL_SPACE * 2), topAlign - BALL_SPACE * 4, 0), 3, 4, 3, BALL_SPACE * 4, BALL_SPACE * 4, BALL_SPACE * 4)}
            };
        }

        /// <summary>
        /// ビンゴ画面へのページ遷移
        /// </summary>
        public static void ChangeSceneBingoPage()
        {
            // Static entry point, so other screens can open the bingo page without holding a
            // reference to it.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Bingo);
        }

        /// <summary>
        /// 最初の生成処理
        /// </summary>
        public override void onFirstStart()
        {
            // Keeps the common footer menu visible on this page.
            IsShowFooterMenu = true;
            // The ResourceHandler is attached once here and reused for every later open. The
            // sidebar reward items get it as an argument, and UnloadResources releases what it
            // holds.
            _resourceHandler = NGUITools.AddMissingComponent<ResourceHandler>(gameObject);

            base.onFirstStart();
        }

        /// <summary>
        /// 起動時処理
        /// </summary>
        protected override void onOpen()
        {
            // Setup runs in two phases: the top bar, footer, atlas override and sound cue sheets
            // are prepared at once, while everything that depends on sheet data waits for
            // BingoInfoTask to return.
            base.onOpen();

            // データの初期化 -----------------------------------------
            CreateTopBar();
            InitFooter();
            InitSpriteAtlasOverwriter();
            AddSeCueSheet();

            // ビンゴシート情報を取得 ----------------------------------------------
            var task = new BingoInfoTask();
            // Init is called only from this connect callback, so the grid, purchase area and
            // buttons are built only after the sheet data has been stored.
            task.SetParameter();
            StartCoroutine(NetworkManager.Connect(
                task,
                (code) =>
                {
                    // The result is stored before Init, because Init returns early when
                    // _bingoInfoData is null.
                    _bingoInfoData = task.Result;
                    Init();
                }
            ));
        }

        /// <summary>
        /// 終了時の処理.
        /// </summary>
        protected override void onClose()
        {
            // Releases the loaded assets, hands MyPage touch back, and restores the footer label
            // colours that InitFooter overwrote.
            base.onClose();
            UnloadResources();

            // The collider is switched off here in case the page closes in the middle of a draw
            // sequence.
            _notTouchMypageCollider.enabled = false;
            // Undoes InitFooter's colour overwrite so other pages see the default footer.
            UIManager.GetInstance()._Footer.CancelOverwriteLabelColors();
            //暗幕オブジェクトを削除
            Destroy(_fadeDarkBgTweenAlpha.transform.parent.gameObject);
        }

        /// <summary>
        /// ビンゴ画面の描画に必要なデータを更新する
        /// </summary>
        private void Init()
        {
            // Guards against a connect callback that delivered no data; in that case nothing is
            // built and OnReadyViewScene is never reached.
            if (_bingoInfoData == null)
            {
                return;
            }

            // The ball layout depends on the template ball's movement offset, so it is built here,
            // before any purchase can lead to BingoMovement.
            CreateBallPosDataDic();

            // 暗幕レイヤー変更
            _fadeDarkBgTweenAlpha.gameObject.transform.parent.transform.parent = UIManager.GetInstance().transform;
            // The dark overlay's parent is moved under the UIManager, so it is no longer a child
            // of this page; onClose destroys it explicitly for that reason.
            _fadeDarkBgTweenAlpha.gameObject.transform.parent.gameObject.SetLayer(LayerMask.NameToLayer("MyPage"));
            // Fixed panel depth for the overlay; reward dialogs are set to depth 34 elsewhere on
            // this page.
            _fadeDarkBgTweenAlpha.gameObject.transform.parent.gameObject.GetComponent<UIPanel>().depth = 31;
            // MyPage のタッチコライダーをオフる
            _notTouchMypageCollider.enabled = false;
            // スキップボタンのカメラ設定
            _skipButton.GetComponent<UIAnchor>().uiCamera = UIManager.GetInstance().MyPageUICameraObj.GetComponent<Camera>();

            // Formats the event period from start and end time into a single string that is
            // inserted into the period label text.
            var startTime = ConvertTime.ToLocalByNT(_bingoInfoData.StartTime, _bingoInfoData.EndTime, ConvertTime.FORMAT.TIME_DATE_LONG);
            _labelPeriod.text = Data.SystemText.Get("Bingo_0001", new string[] { startTime });

            // The lists are created fresh here and filled by UpdateBingoSheet and BingoMovement;
            // skip and stamp code iterate them, so they must exist before any draw starts.
            _bingoSheetBlockList = new List<BingoSheetBlock>();
            _bingoBallList = new List<BingoBall>();
            // The callback runs only after all assets in LoadResources are in memory, which
            // SetTextures needs because it reads them with synchronous LoadObject calls.
            StartCoroutine(LoadResources(() =>
            {
                // 以下はテクスチャの差し替え処理
                SetTextures();

                // These five updates are the same set BingoInfoUpdate repeats after each draw; the
                // first-open flag here makes the sidebar scroll back to the top.
                UpdateBingoSheet();                 // シートエリアを描画
                UpdatePurchaseArea();               // ビンゴシート購入エリアを描画
                UpdateSideBarRewards(true);         // サイドバーを描画
                UpdateBingoSheetNum();              // ビンゴシートナンバーを更新
                UpdateBuyButton();                  // ビンゴシートボタンを更新

                // Shows first-visit tips for the bingo screen, if there are any, before the scene
                // reports itself as ready.
                UIManager.GetInstance().CheckFirstTips(FirstTips.TipsType.Bingo);

                UIManager.GetInstance().OnReadyViewScene();
            }));

            // The buttons are wired at once, not inside the load callback, so footer buttons work
            // while assets are still loading; their handlers read _bingoInfoData when clicked.
            CreateButtons();
        }

        /// <summary>
        /// トップバー生成
        /// </summary>
        private void CreateTopBar()
        {
            // Title text comes from a system text key; the back target is MyPage.
            var titleLabel = Data.SystemText.Get("Bingo_0023");

            // The top bar is placed on the MyPage layer and recoloured with the quest back-button
            // gradient.
            var topBar = UIManager.GetInstance().CreateTopBar(gameObject, titleLabel, UIManager.ViewScene.MyPage);
            topBar.gameObject.layer = LayerMask.NameToLayer("MyPage");
            topBar.OverwriteBackLabelColors(eColorCodeId.QuestBackButtonGradientTop, eColorCodeId.QuestBackButtonGradientBottom);
        }

        /// <summary>
        /// フッターの初期化に仕様する関数
        /// </summary>
        private void InitFooter()
        {
            // Recolours the shared footer labels; onClose calls CancelOverwriteLabelColors to undo
            // this.
            UIManager.GetInstance()._Footer.OverwriteLabelColors(
                eColorCodeId.QuestFooterGradientTop,
                eColorCodeId.QuestFooterGradientBottom,
                eColorCodeId.QuestFooterOutline
            );
            // Highlights the MyPage tab in the footer while this page is open.
            UIManager.GetInstance()._Footer.UpdateCurrentIndex((int)MyPageManager.MyPageMenu.Mypage);
        }

        /// <summary>
        /// Replaces sprites on the UIManager root and the system UI root with the quest atlas; the
        /// atlas is reached by loading a quest-atlas asset named "dummy".
        /// </summary>
        private void InitSpriteAtlasOverwriter()
        {
            // オーバーライドするアトラスをダミーから取得する
            var questAtlas = ResourcesManager.LoadObject<GameObject>(
                ResourcesManager.GetAssetTypePath("dummy", ResourcesManager.AssetLoadPathType.QuestAtlas)).GetComponent<UIAtlas>();

            var overwriteObjects = new UISpriteAtlasOverwriter.TargetObject[]{
                new UISpriteAtlasOverwriter.TargetObject(UIManager.GetInstance().UIManagerRoot.gameObject, true),
                new UISpriteAtlasOverwriter.TargetObject(UIManager.GetInstance().UIRootSystem.gameObject, true)
            };

            // 差し替えの初期化
            _spriteAtlasOverwriter.Init(questAtlas, overwriteObjects);
        }

        /// <summary>
        /// 1 ビンゴシートの SE 設定
        /// </summary>
        private void AddSeCueSheet()
        {
            // Registers one cue sheet per entry in _bingoSeList, each using the entry as both cue
            // sheet name and file stem, so the PlaySeByStr calls in the draw sequence can find
            // them by name.
            foreach (string key in _bingoSeList)
            {
                // File name is the key plus ".acb", looked up under the "s/" folder.
                AudioManager.AddCueSheet(key, key + ".acb", "s/");
            }
        }

        /// <summary>
        /// 主要ボタンの CallBack を生成
        /// </summary>
        private void CreateButtons()
        {
            // フッター クエストミッションボタン CallBack ------------------------
            _questMissionButton.onClick.Clear();
            // Each handler is cleared before it is added, so calling CreateButtons again does not
            // stack duplicate callbacks.
            _questMissionButton.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                BingoMissionDialog.Create(_missionDialogPrefab, _bingoInfoData);
            }));

            // フッター 詳細ボタン CallBack ------------------------
            _detailsButton.onClick.Clear();
            _detailsButton.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                OnClickDetailsButton();
            }));

            // フッター すべての報酬ボタン CallBack ------------------------
            _rewardsButton.onClick.Clear();
            _rewardsButton.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                BingoRewardsDialog.Create(_allRewardsDialogPrefab, _bingoInfoData);
            }));

            // スキップボタン CallBack -------------------
            _skipButton.onClick.Clear();
            // The skip button starts hidden; FadeInDark shows it once the dark overlay is fully
            // in, and the reward dialogs hide it again.
            _skipButton.gameObject.SetActive(false);
            // Skipping stops the whole draw sequence, so the button hides itself straight after
            // calling the skip routine.
            _skipButton.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                SkipBingoAnimationsAndEffects();
                _skipButton.gameObject.SetActive(false);

            }));

            // 暗幕演出背景ボタン CallBack -------------------
            _hiddenFullScreenButton.onClick.Clear();
            // Only cleared and hidden here; ShowBingoAnimationAndEffects gives this button its
            // handler once the "BINGO" animation has played for two seconds.
            _hiddenFullScreenButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// 詳細ボタンをクリックしたときに呼ばれるメソッド
        /// </summary>
        private void OnClickDetailsButton()
        {
            // With no notification id set, a plain dialog built from system text keys is shown;
            // otherwise the details open in the web view at a URL taken from system text.
            if (_bingoInfoData.NotificationId == "")
            {
                SystemText systemText = Data.SystemText;
                DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);

                dialog.SetSize(DialogBase.Size.M);
                dialog.SetTitleLabel(systemText.Get("Bingo_0007"));
                dialog.SetText(systemText.Get("Quest_0034"), false);
                dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            }
            else
            {
                UIManager.GetInstance().WebViewHelper.OpenBrowserNtWebView(Data.SystemText.Get("Nt_Url_029"));
            }
        }

        /// <summary>
        /// ビンゴシートエリアを描画する
        /// </summary>
        private void UpdateBingoSheet()
        {
            // Rebuilds the grid from scratch each time: old blocks are destroyed and the block
            // list is emptied, so indices in _bingoSheetBlockList always match SquareDataList.
            NGUITools.DestroyChildren(_gridBingBlockGrid.transform);
            _bingoSheetBlockList.Clear();
            _originBingoSheetBlock.SetActive(false);

            var squareList = _bingoInfoData.SquareDataList;
            // The side length is the square root of the total square count, so 9 squares give 3
            // per line and 25 give 5.
            var maxPerLine = (Int32)Mathf.Sqrt(_bingoInfoData.MaxSquareNum);

            // 5行5列の場合は、スケールを小さくする（暫定）
            var scale = maxPerLine == 5 ? _fiveFiveBlockScale : 1.0f;
            // Only a 3-wide sheet uses the larger reference size; every other width uses the
            // five-row size, and only a 5-wide sheet is scaled down to 0.6.
            var refSquareSize = maxPerLine == 3 ? THREE_ROWS_SIZE : FIVE_ROWS_SIZE;

            // Reads squareList by index up to MaxSquareNum, so the server list must hold at least
            // that many entries in display order.
            for (var i = 0; i < _bingoInfoData.MaxSquareNum; i++)
            {
                var item = NGUITools.AddChild(_gridBingBlockGrid.gameObject, _originBingoSheetBlock).GetComponent<BingoSheetBlock>();
                item.gameObject.SetActive(true);

                // Each block gets its display number, the treasure-box grade shown on it and
                // whether it is already stamped open.
                item.SetNumLabel(squareList[i].DisplayId, maxPerLine);
                item.SetBlockScale(scale);
                item.SetPartsVisible(true, squareList[i].TreasureBoxGradeId, squareList[i].IsOpen);

                _bingoSheetBlockList.Add(item);
            }

            _originBingoSheetBlock.gameObject.SetActive(false);
            _gridBingBlockGrid.maxPerLine = maxPerLine;
            // Cell width and height are equal, so the sheet forms a square grid; repositionNow
            // makes the grid lay out the new children.
            _gridBingBlockGrid.cellHeight = refSquareSize * _bingoBlockGridSizeCoef;
            _gridBingBlockGrid.cellWidth = refSquareSize * _bingoBlockGridSizeCoef;
            _gridBingBlockGrid.repositionNow = true;
        }

        /// <summary>
        /// ビンゴシートナンバーを更新する
        /// </summary>
        private void UpdateBingoSheetNum()
        {
            // The label is filled from a system text key with the sheet number, the count of
            // opened squares and the total square count, for example "2", "4", "9".
            _labelSheetNum.text = Data.SystemText.Get("Bingo_0002",
            new string[] {
                _bingoInfoData.SheetNum.ToString(),
                GetOpenedBingoBlock.Count.ToString(),
                _bingoInfoData.MaxSquareNum.ToString()
            });
        }

        /// <summary>
        /// ビンゴシート購入エリアを更新する
        /// </summary>
        private void UpdatePurchaseArea(int preCalculatedNum = -1)
        {
            // A value of zero or more shows that count in place of the server ticket count;
            // FadeInDark uses this to show the reduced count before the refresh arrives. A
            // negative result falls back to the server value.
            if (preCalculatedNum >= 0)
                _bingoTicketAreaLayout.SetHaveItemLabel(preCalculatedNum);
            else
                _bingoTicketAreaLayout.SetHaveItemLabel(_bingoInfoData.BingoTicketNum);

            // Re-registered on each update, so the purchase button always calls
            // OnClickPurchaseButton.
            _bingoTicketAreaLayout.SetOnClickPurchaseButton(OnClickPurchaseButton);
        }

        /// <summary>
        /// サイドバーの描画をする
        /// </summary>
        private void UpdateSideBarRewards(bool isFirstOpen = false)
        {
            // The sidebar is rebuilt from the current line-reward list on every update, with old
            // entries destroyed first.
            var lineRewards = _bingoInfoData.CurrentLineRewardList;

            NGUITools.DestroyChildren(_bingoRewardsGrid.transform);
            for (var i = 0; i < lineRewards.Count; i++)
            {
                // The flag is false for every item except the last, so the last entry gets a
                // different fourth argument from the rest.
                var isLastIndex = i + 1 == lineRewards.Count;

                var item = NGUITools
                    .AddChild(_bingoRewardsGrid.gameObject, _bingoMissionItemPrefab)
                    .GetComponent<AchievementWindowBase>();

                item.gameObject.SetActive(true);

                // Each item receives the line count, the reward, its cleared state, the last-item
                // flag and the shared resource handler.
                item.SetBingoSideBarRewards(
                    lineRewards[i].LineNum,
                    lineRewards[i].Reward,
                    lineRewards[i].IsCleared,
                    !isLastIndex,
                    _resourceHandler
                );
            }

            // The scroll view is reset when the sheet has no opened squares or on the first open,
            // and keeps its position on other refreshes.
            _bingoRewardsGrid.Reposition();
            // タッチクリアもしくは初回起動時にサイドバーを先頭に持ってくる
            if (GetOpenedBingoBlock.Count == 0 | isFirstOpen)
                _bingoRewardsScrollPanel.ResetPosition();
        }

        /// <summary>
        /// ビンゴ演出と演出でかかっているコルーチンを全て削除する
        /// </summary>
        private void SkipBingoAnimationsAndEffects()
        {
            // The draw coroutines were started on the UIManager instance, so they have to be
            // stopped through that same instance; null entries are skipped.
            if (_inProcessCoroutines.Count > 0)
            {
                foreach (Coroutine c in _inProcessCoroutines)
                {
                    if (c != null)
                    {
                        UIManager.GetInstance().StopCoroutine(c);
                    }
                }
            }
            // Each ball runs its own drop animation, which is stopped before the ball objects are
            // destroyed below.
            foreach (var unit in _bingoBallList)
            {
                unit.StopCoroutine();
            }
            // Stops iTween animations on this page object and its children, such as the
            // box-opening slides.
            iTween.Stop(gameObject, true);
            NGUITools.DestroyChildren(_bingoBalls.transform);
            NGUITools.DestroyChildren(_dustEffectContainer.transform);
            // Snaps the dark overlay straight to transparent with a zero-length tween.
            TweenAlpha.Begin(_fadeDarkBgTweenAlpha.gameObject, 0f, 0f);
            _notTouchMypageCollider.enabled = false;
            if (_inProcessTweenAnimationGroup.Count > 0)
            {
                foreach (var animation in _inProcessTweenAnimationGroup)
                {
                    animation.StopAllCoroutines();
                    Destroy(animation.gameObject);
                }
                _inProcessTweenAnimationGroup.Clear();
            }
            // Stops any stamp or light animations that are still running on the sheet blocks.
            foreach (var block in _bingoSheetBlockList)
            {
                block.CancelAnimations();
            }
            _hiddenFullScreenButton.onClick.Clear();
            _hiddenFullScreenButton.gameObject.SetActive(false);
            _bingoAnimationFadeDarkBg.SetActive(false);
            // Box-effect objects exist only while RunOpenBoxEffect or RunHideBoxEffect are active,
            // so each is checked for null before it is destroyed.
            if (_boxOpenEffectObj != null)
            {
                Destroy(_boxOpenEffectObj);
            }
            if (_treasureEffectObj != null)
            {
                Destroy(_treasureEffectObj);
            }
            // The back key is re-enabled here because the stopped RunOpenBoxEffect never reaches
            // its own re-enable step.
            _isPlayBoxOpenEffect = false;
            GameMgr.GetIns().GetInputMgr().isBackKeyEnable = true;
            // If the draw gave any rewards, they are all listed in one dialog whose close handler
            // refreshes the page; otherwise the page refreshes at once and touch input is
            // released.
            if (IsGetSomeRewards())
            {
                ShowAllRewardsDialog();
            }
            else
            {
                BingoInfoUpdate(() =>
                {
                    UIManager.GetInstance().offNotTouch();
                    _inProcessCoroutines.Clear();
                });
            }
        }

        /// <summary>
        /// ビンゴ画面のリソース読み込み
        /// </summary>
        private IEnumerator LoadResources(Action callBack)
        {
            // Collects asset paths for three effects, the character texture and three bingo
            // textures, loads them as one group, and records the paths so UnloadResources can
            // release them.
            List<string> loadList = new List<string>();

            foreach (string resourecePath in new string[] {
                BALL_FALL_EFFECT,
                BALL_LIGHT_EFFECT,
                BINGO_EFFECT,
            })
            {
                loadList.Add(ResourcesManager.GetAssetTypePath(resourecePath, ResourcesManager.AssetLoadPathType.Effect2D));
            }

            // The character id is formatted with at least two digits to build the asset path.
            loadList.Add(ResourcesManager.GetAssetTypePath(BINGO_CHARA_STANDING_PIC_CHARA_ID.ToString("00"), ResourcesManager.AssetLoadPathType.ClassCharaBase));

            foreach (string resourecePath in new string[]{
                BINGO_LINES_TEXUTRE_NAME,
                BINGO_STAMP_TEXUTRE_NAME,
                BINGO_SHEET_NAME,
            })
            {
                loadList.Add(ResourcesManager.GetAssetTypePath(resourecePath, ResourcesManager.AssetLoadPathType.Bingo));
            }

            // Waits for the whole group to load before recording paths and calling back.
            yield return StartCoroutine(ResourcesManager.LoadAssetGroupAsync(loadList));
            // Paths are recorded only after a finished load, so closing the page during loading
            // does not release this group.
            _loadedResourceList.AddRange(loadList);

            // Call is a helper on the delegate used throughout this page to invoke the callback.
            callBack.Call();
        }

        /// <summary>
        /// ビンゴ関連のリソースの破棄
        /// </summary>
        private void UnloadResources()
        {
            // Releases what the resource handler holds first, then every path collected in
            // _loadedResourceList, which includes both the initial group and assets added during
            // draws.
            _resourceHandler.UnloadAll();

            if (_loadedResourceList.Count > 0)
            {
                ResourcesManager.RemoveAssetGroup(_loadedResourceList);
                _loadedResourceList.Clear();
            }
        }

        /// <summary>
        /// 購入ボタンをタップした際の処理
        /// </summary>
        private void OnClickPurchaseButton()
        {
            // Plays the button sound and opens the quantity dialog; the purchase itself happens
            // later in BingoPurchase.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            CreateSelectBuyNumDialog();
        }

        /// <summary>
        /// 購入個数を選択するダイアログ生成
        /// </summary>
        private void CreateSelectBuyNumDialog()
        {
            // ダイアログ生成
            var dialog = UIManager.GetInstance().CreateDialogClose(false);
            // The dialog has no buttons of its own; the embedded quantity popup provides the
            // controls and calls BingoPurchase.
            dialog.SetSize(DialogBase.Size.M);
            dialog.SetTitleLabel(Data.SystemText.Get("Bingo_0014"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
            dialog.SetReturnMsg(null, "", "", "", "", "");
            // Raises the dialog panel depth so it draws above the bingo page.
            dialog.SetPanelDepth(100, false);
            // ガチャを引くことができるガチャアイテムのMax数を取得
            var maxDisplayNum = GetAblePackNumByGachaInfo();
            // ダイアログ生成
            var popDialog = Instantiate(_prefabDialogSelectBuyNumber);
            // The popup is a new instance of the prefab, activated before being placed inside the
            // dialog.
            popDialog.gameObject.SetActive(true);
            dialog.SetObj(popDialog.gameObject);
            // The popup receives the maximum it may offer, the count of opened squares, the sheet
            // data and BingoPurchase as its confirm callback.
            popDialog.Init(dialog, maxDisplayNum, GetOpenedBingoBlock.Count, _bingoInfoData, BingoPurchase);
        }

        /// <summary>
        ///  所持しているチケットを元にもっともガチャを引ける個数の数を取得する
        /// </summary>
        /// <returns>ガチャを引ける収穫限界数</returns>
        private Int32 GetAblePackNumByGachaInfo()
        {
            // Result is tickets divided by draw cost, limited to the lower of 10 and the number of
            // unopened squares. With 25 tickets, cost 2, 9 squares and 4 opened: 25 / 2 = 12, the
            // limit is min(10, 5) = 5, so 5 is returned.
            var bingoHitNum = GetOpenedBingoBlock.Count;

            // Integer division rounds down, so a leftover ticket that does not cover another draw
            // is ignored; the lower bound of 0 keeps the result from going negative.
            return Mathf.Clamp(
                _bingoInfoData.BingoTicketNum / _bingoInfoData.BingoDrawCost,
                0,
                Mathf.Min(MAX_BINGO_GACHA_NUM, _bingoInfoData.MaxSquareNum - bingoHitNum)
            );
        }

        /// <summary>
        /// Sends the draw request for the chosen count; the draw sequence starts only when the
        /// server answers.
        /// </summary>
        private void BingoPurchase(int buyNum)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);

            // The request carries the purchase count and the viewer id.
            var task = new BingoDrawTask();
            task.SetParameter(buyNum, Certification.ViewerId);
            StartCoroutine(NetworkManager.Connect(
                task,
                (code) =>
                {
                    // The result is kept in the field so that a skip can still show every reward
                    // through IsGetSomeRewards and ShowAllRewardsDialog.
                    _bingoDrawTaskData = task.Result;
                    FadeInDark(task.Result);
                }
            ));
        }

        /// <summary>
        /// ビンゴ演出開始Tween
        /// </summary>
        private void FadeInDark(BingoDrawTask.BingoDrawTaskData result)
        {
            // Blocks input on both the UI and the MyPage layer until the sequence finishes or is
            // skipped.
            UIManager.GetInstance().OpenNotTouch();
            _notTouchMypageCollider.enabled = true;
            // Shows tickets minus the number of hit squares, for example 7 tickets and 3 hits show
            // 4, until BingoInfoUpdate replaces it with the server value.
            UpdatePurchaseArea(_bingoInfoData.BingoTicketNum - result.HitSquareIdList.Count);

            // from is reset to 0 because FadeOutDark sets it to 1; the finished handler is
            // registered before the tween starts.
            _fadeDarkBgTweenAlpha.from = 0f;
            // Registered again on each run, replacing the handler FadeOutDark left on the same
            // tween.
            _fadeDarkBgTweenAlpha.SetOnFinished(() =>
            {
                _skipButton.gameObject.SetActive(true);
                _skipButton.gameObject.SetLayer(LayerMask.NameToLayer("SystemUI"));
                //ボールの動きを生成する
                BingoMovement(result, () =>
                {
                    UIManager.GetInstance().offNotTouch();
                    _notTouchMypageCollider.enabled = false;
                    _inProcessCoroutines.Clear();
                });
            });
            // Fades the overlay to full opacity over 0.6 seconds; the skip button and ball drop
            // start when this tween finishes.
            TweenAlpha.Begin(_fadeDarkBgTweenAlpha.gameObject, 0.6f, 1f);
        }

        /// <summary>
        /// ビンゴ演出終了Tween
        /// </summary>
        /// <param name="delay">待機時間</param>
        /// <param name="result">購入・ガチャの結果</param>
        private IEnumerator FadeOutDark(float delay, BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            // Waits so the revealed ball numbers stay visible; PlayBallEffect passes 3 seconds.
            yield return new WaitForSeconds(delay);

            // Balls are removed before the fade-out so the sheet is clear when the stamps play.
            NGUITools.DestroyChildren(_bingoBalls.transform);

            // Fades from 1 to 0 and chains PlayStamp on completion, recording it for the skip
            // routine.
            _fadeDarkBgTweenAlpha.from = 1f;
            // This replaces the fade-in handler registered in FadeInDark, since both use the same
            // tween object.
            _fadeDarkBgTweenAlpha.SetOnFinished(() =>
            {
                _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(PlayStamp(result, onBingoFinish)));
            });
            TweenAlpha.Begin(_fadeDarkBgTweenAlpha.gameObject, 0.6f, 0f);
        }

        /// <summary>
        /// ビンゴアニメーションを再生する
        /// </summary>
        /// <param name="result">購入結果</param>
        private void BingoMovement(BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            /*
             * 1 ball
             *
             * (-.....0...........X... X: leftAlign)
             *
             *
             * 2 balls
             *
             * (-....0...0........X... X: leftAlign)
             *
             *
             * 3 balls
             *
             * (-...0...0...0.....X... X: leftAlign)
             *
             *
             * 4 balls
             *
             * (-..0...0...0...0..X... X: leftAlign)
             *
             *
             * 5 balls
             *
             * (-.0...0...0...0...0X... X: leftAlign)
             *
             *
             * 6 balls
             *
             * (-...0...0...0......X... X: leftAlign)
             *
             * (-...0...0...0.......)
             *
             *
             * 7 balls
             *
             * (-.....0...0........X... X: leftAlign)
             *
             * (-...0...0...0......)
             *
             * (-.....0...0........)
             *
             *
             * 8 balls
             *
             * (-...0...0...0......X... X: leftAlign)
             *
             * (-.....0...0........)
             *
             * (-...0...0...0......)
             *
             *
             * 9 balls
             *
             * (-...0...0...0......X... X: leftAlign)
             *
             * (-...0...0...0......)
             *
             * (-...0...0...0......)
             *
             *
             * 10 balls
             *
             * (-...0...0...0......X... X: leftAlign)
             *
             * (-.0...0...0...0....)
             *
             * (-...0...0...0......)
             *
             */

            _bingoBallList.Clear();

            // The hit count chooses the layout; a count outside 1 to 10 leaves the default struct
            // with zero balls in every row, so no balls appear.
            int hit = result.HitSquareIdList.Count;
            NGUITools.DestroyChildren(_bingoBalls.transform);
            // Old balls are destroyed just before this so no earlier balls stay under the
            // container.
            _ballPosDataDic.TryGetValue(hit, out BallPosData bingoAnimationInfo);

            /* 1行目 */
            for (var i = 0; i < bingoAnimationInfo.Line1Num; i++)
            {
                // Balls are added row by row, left to right, so the list index runs across row 1,
                // then row 2, then row 3.
                BingoBall bingoBall = NGUITools.AddChild(_bingoBalls, _originBingoBall.gameObject).GetComponent<BingoBall>();
                bingoBall.gameObject.transform.localPosition = new Vector3(bingoAnimationInfo.Line1LeftPos.x + i * bingoAnimationInfo.Line1Space, bingoAnimationInfo.Line1LeftPos.y, 0);
                bingoBall.SetBallSprite(false);
                _bingoBallList.Add(bingoBall);
            }
            /* 2行目 */
            for (var i = 0; i < bingoAnimationInfo.Line2Num; i++)
            {
                BingoBall bingoBall = NGUITools.AddChild(_bingoBalls, _originBingoBall.gameObject).GetComponent<BingoBall>();
                bingoBall.gameObject.transform.localPosition = new Vector3(bingoAnimationInfo.Line2LeftPos.x + i * bingoAnimationInfo.Line2Space, bingoAnimationInfo.Line2LeftPos.y, 0);
                bingoBall.SetBallSprite(false);
                _bingoBallList.Add(bingoBall);
            }
            /* 3行目 */
            for (var i = 0; i < bingoAnimationInfo.Line3Num; i++)
            {
                BingoBall bingoBall = NGUITools.AddChild(_bingoBalls, _originBingoBall.gameObject).GetComponent<BingoBall>();
                bingoBall.gameObject.transform.localPosition = new Vector3(bingoAnimationInfo.Line3LeftPos.x + i * bingoAnimationInfo.Line3Space, bingoAnimationInfo.Line3LeftPos.y, 0);
                bingoBall.SetBallSprite(false);
                _bingoBallList.Add(bingoBall);
            }

            // Ball i shows the display number of the i-th hit square, which relies on the layout
            // making as many balls as there are hits.
            for (var i = 0; i < _bingoBallList.Count; i++)
            {
                // The server returns square ids, which GetDisplayIdBySquareId maps to the numbers
                // printed on the sheet.
                _bingoBallList[i].SetBallNum(GetDisplayIdBySquareId(result.HitSquareIdList[i]));
                var topAlign = -_originBingoBall.GetBallMovement().y;
                // Start delays are spread evenly over one second; with 4 balls they are 0, 0.25,
                // 0.5 and 0.75.
                var delay_0_to_1 = (1f / (_bingoBallList.Count)) * i;
                // The resting position shifted down by topAlign, converted to world space; its y
                // value is passed as the height of the dust effect.
                var localScaleContainer = _bingoBallList[i].transform.parent.transform.TransformPoint(new Vector3(_bingoBallList[i].transform.localPosition.x, _bingoBallList[i].transform.localPosition.y - topAlign, 0));

                // 落下アニメーション（カメラのローカル←スクリーン空間変換は、カメラにより配置する座標が異なり、事実上不可能）
                _bingoBallList[i].PlayTweenAnimation(_bingoBallList[i].transform.localPosition, delay_0_to_1);
                // 落下エフェクト再生
                _loadedResourceList.AddRange(_bingoBallList[i].PlayDustEffect(BALL_FALL_EFFECT, _dustEffectContainer, BALL_FALL_TIME, localScaleContainer.y, delay_0_to_1));

            }

            // Starts the reveal on the UIManager with a 1.7 second base delay and records it so
            // skip can stop it.
            _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(PlayBallEffect(_bingoBallList, 1.7f, result, onBingoFinish)));
        }

        /// <summary>
        /// ビンゴボールのエフェクト再生のコルーチン
        /// </summary>
        private IEnumerator PlayBallEffect(List<BingoBall> bingoBalls, float delay, BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            // Waits 1.3 seconds so the glow starts 0.4 seconds before the numbers appear at 1.7
            // seconds.
            yield return new WaitForSeconds(delay - 0.4f);

            foreach (var bingoBall in bingoBalls)
            {
                _loadedResourceList.AddRange(bingoBall.PlayEffect(BALL_LIGHT_EFFECT, false));
            }
            // The pre-reveal sound plays together with the glow effects on every ball.
            GameMgr.GetIns().GetSoundMgr().PlaySeByStr("se_sys_bng_number_open_pre_01", "se_sys_bng_number_open_pre_01");

            // After this second wait, every ball switches to its open sprite and shows its number
            // together.
            yield return new WaitForSeconds(0.4f);

            GameMgr.GetIns().GetSoundMgr().PlaySeByStr("se_sys_bng_number_open_01", "se_sys_bng_number_open_01");

            foreach (var bingoBall in bingoBalls)
            {
                bingoBall.SetBallSprite(true);
                bingoBall.SetNumSprite();
            }
            // The 3 second delay keeps the numbers on screen before FadeOutDark clears the balls.
            _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(FadeOutDark(3f, result, onBingoFinish)));
        }

        /// <summary>
        /// スタンプ再生のコルーチン
        /// </summary>
        /// <param name="result">購入結果</param>
        private IEnumerator PlayStamp(BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            // Stamps fall one after another, each starting 0.03 seconds after the previous,
            // beginning at 0.05. With 3 hits they start at 0.05, 0.08 and 0.11, and delay ends at
            // 0.14.
            var delay = 0.05f;
            GameMgr.GetIns().GetSoundMgr().PlaySeByStr("se_sys_bng_stamp_01", "se_sys_bng_stamp_01");

            // Hit ids are 1-based and match the block order built in UpdateBingoSheet, so id 1
            // maps to index 0.
            foreach (int hitSquareId in result.HitSquareIdList)
            {
                var squareIndex = hitSquareId - 1;
                var block = _bingoSheetBlockList[squareIndex];
                block.ResetStampTexture();
                block.SetStampVisible(true);
                //少しディレイをかけながら、スタンプが順番に落ちていくように実行
                block.StampDown(delay);
                // After the loop, delay holds the time just past the last stamp; the line lights
                // begin from it.
                delay += 0.03f;
            }

            // lightDelay grows line by line, so each completed line lights after the previous one.
            var lightDelay = delay;
            // Padding block count added per line: 10 for a 3-wide sheet, 8 otherwise.
            var refSquareSize = (Int32)Mathf.Sqrt(_bingoInfoData.MaxSquareNum) == 3 ? MAX_BINGO_GACHA_NUM : 8;
            for (var i = 0; i < result.CompletedLineConditionList.Count; i++)
            {
                // Each line's square ids are sorted so the light sweeps in ascending square order.
                var lineConditions = result.CompletedLineConditionList[i].OrderBy(a => a).ToList();

                // スンプが押されてから明るくなるまでWaitしているディレイ値
                lightDelay = lightDelay + (lineConditions.Count + refSquareSize) * BLOCK_LIGHT_DELAY;

                // Block ii lights at lightDelay - (count - ii) * 0.06. For a 3x3 sheet with stamps
                // ending at 0.14 and a 3-square line, lightDelay is 0.14 + 13 * 0.06 = 0.92, and
                // the blocks light at 0.74, 0.80 and 0.86.
                for (var ii = 0; ii < lineConditions.Count; ii++)
                {
                    if (ii == 0)
                    {
                        // Only the first block of each line plays the line sound, with the line
                        // index passed in so each line can use a different sound.
                        _bingoSheetBlockList[lineConditions[ii] - 1].PlaySe(i, lightDelay - (lineConditions.Count - ii) * BLOCK_LIGHT_DELAY);
                    }
                    _bingoSheetBlockList[lineConditions[ii] - 1].LightOn(lightDelay - (lineConditions.Count - ii) * BLOCK_LIGHT_DELAY);
                }
            }

            // Waits until the last light or stamp plus 0.15 seconds; with the example above that
            // is 1.07 seconds.
            yield return new WaitForSeconds(Mathf.Max(lightDelay, delay) + 0.15f);

            // The "BINGO" stage is started as a separate coroutine and recorded for skip.
            _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(ShowBingoAnimationAndEffects(result, onBingoFinish)));
        }

        /// <summary>
        /// ビンゴアニメーション開始
        /// </summary>
        /// <param name="result">購入結果</param>
        private IEnumerator ShowBingoAnimationAndEffects(BingoDrawTask.BingoDrawTaskData result, Action OnBingoFinish)
        {
            // A draw that completed no line skips the animation and goes straight on to the
            // line-reward step.
            if (result.CompletedLineConditionList.Count <= 0)
            {
                ShowLineRewardsDialog(result, OnBingoFinish);
                yield break;
            }
            GameMgr.GetIns().GetSoundMgr().PlaySeByStr("se_sys_bng_bingo_01", "se_sys_bng_bingo_01");
            // The animation is cloned under the dimming background so it draws inside the dark
            // layer.
            var bingoControl = NGUITools.AddChild(_bingoAnimationFadeDarkBg, _bingoAnimation.gameObject);
            var bingoAnimation = bingoControl.GetComponent<TweenAnimationGroup>();
            UIManager.GetInstance().AttachAtlas(bingoControl.gameObject, true);

            // Every clone is recorded so that skip, or a tap on the full-screen button, can stop
            // and destroy it.
            bingoAnimation.Play();
            _inProcessTweenAnimationGroup.Add(bingoAnimation);

            // エフェクトの生成
            var bingoEffect = Instantiate(ResourcesManager.LoadObject(ResourcesManager.GetAssetTypePath(BINGO_EFFECT, ResourcesManager.AssetLoadPathType.Effect2D)) as GameObject);
            // The effect becomes a child of the animation clone, so destroying the clone also
            // removes it.
            bingoEffect.transform.parent = bingoAnimation.gameObject.transform;
            // カメラを直下のUILayerに変える処理
            _loadedResourceList.AddRange(GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(bingoEffect));
            bingoEffect.transform.localPosition = Vector3.zero;
            bingoEffect.SetActive(true);

            // Gives the main animation a 0.3 second head start before the multi-line animation and
            // the dimming.
            yield return new WaitForSeconds(0.3f);

            // Played only when more than one line completed; the sprite name carries the line
            // count, so 2 lines use "bingo_lines_2".
            if (result.CompletedLineConditionList.Count > 1)
            {
                // 必要であれば「または」のアニメーションを行う
                var bingoLinesControl = NGUITools.AddChild(_bingoAnimationFadeDarkBg, _bingoLineAnimation.gameObject);
                var bingoLineAnimation = bingoLinesControl.GetComponent<TweenAnimationGroup>();

                bingoLinesControl.gameObject.SetActive(true);

                UIManager.GetInstance().AttachAtlas(bingoLinesControl.gameObject, true);
                var orLine = bingoLineAnimation.GetChildObject(0).GetComponentInChildren<UISprite>();
                orLine.spriteName = $"bingo_lines_{result.CompletedLineConditionList.Count.ToString()}";

                bingoLineAnimation.Play();
                _inProcessTweenAnimationGroup.Add(bingoLineAnimation);
            }

            // Resets the dimming tween before playing it so it replays from the start on each
            // draw.
            _bingoAnimationFadeDarkBg.SetActive(true);
            _bingoAnimationFadeDarkTweenAlpha.ResetToBeginning();
            _bingoAnimationFadeDarkTweenAlpha.PlayForward();

            // The animation cannot be dismissed for the first 2 seconds; after that a tap anywhere
            // moves on.
            yield return new WaitForSeconds(2f);

            // The tap handler destroys the animation clones, opens the line-reward step and hides
            // the full-screen button and the dimming.
            _hiddenFullScreenButton.onClick.Clear();
            _hiddenFullScreenButton.onClick.Add(new EventDelegate(() =>
            {
                foreach (var animation in _inProcessTweenAnimationGroup)
                {
                    Destroy(animation.gameObject);
                }
                _inProcessTweenAnimationGroup.Clear();
                ShowLineRewardsDialog(result, OnBingoFinish);
                _hiddenFullScreenButton.gameObject.SetActive(false);
                _bingoAnimationFadeDarkBg.SetActive(false);
            }));
            // Activated last so a tap cannot reach the handler before it is registered.
            _hiddenFullScreenButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// 線に関する報酬の表示を行う
        /// </summary>
        public void ShowLineRewardsDialog(BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            // With line rewards, the dialog is shown first and the box stage starts when it
            // closes; without them the box stage starts at once.
            if (result.LineRewardData.Count > 0)
            {
                UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
                var dialog = UIManager.GetInstance().CreateDialogClose(false);
                dialog.SetSize(DialogBase.Size.M);
                dialog.ResetBackViewAlpha();
                dialog.SetLayer("MyPage");
                dialog.SetPanelDepth(34, true);
                dialog.SetTitleLabel(Data.SystemText.Get("Bingo_0022"));
                dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                // The skip button is hidden while a reward dialog is open.
                _skipButton.gameObject.SetActive(false);
                // Closing the dialog starts the box-opening stage, recorded for skip, which calls
                // the box-reward dialog when it ends.
                dialog.OnClose = () =>
                {
                    _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(RunOpenBoxEffect(Data.SystemText.Get("Bingo_0020"), result, () =>
                    {
                        ShowTreatureBoxRewardsDialog(result, onBingoFinish);
                    })));
                };

                // One RewardBase inside the dialog lists every line reward; EndCreate runs after
                // all rewards are added.
                var rewardBase = NGUITools.AddChild(dialog.gameObject, _rewardBase.gameObject).GetComponent<RewardBase>();
                for (var i = 0; i < result.LineRewardData.Count; i++)
                {
                    rewardBase.AddReward(result.LineRewardData[i]);
                }
                rewardBase.EndCreate();
            }
            else
            {
                // Same box stage as in the dialog close handler, started at once.
                _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(RunOpenBoxEffect(Data.SystemText.Get("Bingo_0020"), result, () =>
                {
                    ShowTreatureBoxRewardsDialog(result, onBingoFinish);
                })));
            }
        }

        /// <summary>
        /// 宝箱に関する報酬の表示を行う
        /// </summary>
        public void ShowTreatureBoxRewardsDialog(BingoDrawTask.BingoDrawTaskData result, Action onBingoFinish)
        {
            // Fades the box overlay out, if it was shown, before the box-reward dialog appears.
            HideBoxEffect();
            // With box rewards the dialog's close handler refreshes the page; otherwise the
            // refresh runs at once. Both paths end in onBingoFinish.
            if (result.TreasureBoxReawrdList.Count > 0)
            {
                _skipButton.gameObject.SetActive(true);
                UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
                var dialog = UIManager.GetInstance().CreateDialogClose(false);
                dialog.SetSize(DialogBase.Size.M);
                dialog.SetLayer("MyPage");
                dialog.SetPanelDepth(34, false);
                dialog.SetTitleLabel(Data.SystemText.Get("Bingo_0021"));
                dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                _skipButton.gameObject.SetActive(false);
                // onBingoFinish runs only after the server refresh inside BingoInfoUpdate
                // finishes.
                dialog.OnClose = () =>
                {
                    BingoInfoUpdate(onBingoFinish);
                };

                var rewardBase = NGUITools.AddChild(dialog.gameObject, _rewardBase.gameObject).GetComponent<RewardBase>();
                for (var i = 0; i < result.TreasureBoxReawrdList.Count; i++)
                {
                    rewardBase.AddReward(result.TreasureBoxReawrdList[i]);
                }
                rewardBase.EndCreate();
            }
            else
            {
                // No box rewards, so the page refreshes straight away.
                BingoInfoUpdate(onBingoFinish);
            }
        }

        /// <summary>
        /// ビンゴシート情報を再取得して全表示を更新する
        /// </summary>
        private void BingoInfoUpdate(Action onBingoFinish)
        {
            // Every finished or skipped draw ends here, with the skip button hidden before the
            // request.
            _skipButton.gameObject.SetActive(false);
            var task = new BingoInfoTask();
            task.SetParameter();
            StartCoroutine(NetworkManager.Connect(
                task,
                (code) =>
                {
                    // Replaces the sheet data and repeats the same view updates as Init, except
                    // the sidebar keeps its scroll position unless no squares are open.
                    _bingoInfoData = task.Result;
                    UpdateBingoSheet();
                    UpdatePurchaseArea();
                    UpdateSideBarRewards();
                    UpdateBingoSheetNum();
                    UpdateBuyButton();
                    // Clearing the draw result means a later skip finds no rewards and only
                    // refreshes.
                    _bingoDrawTaskData = null;
                    // Releases input and clears the coroutine list through the callback the caller
                    // passed in.
                    onBingoFinish.Call();
                }
            ));
        }

        /// <summary>
        /// 購入ボタンのグレーアウト制御
        /// </summary>
        private void UpdateBuyButton()
        {
            // Greyed out when the last sheet is fully opened, or when no tickets are held. For
            // example, on the last of 3 sheets with every square open, or with 0 tickets, the
            // button turns grey and its ring effect is switched off.
            var isGray = false;

            // 全開放が完了しており、かつビンゴの購入回数が最大の場合のみグレーアウト
            isGray |= _bingoInfoData.MaxSheetNum == _bingoInfoData.SheetNum
            && _bingoInfoData.SquareDataList.Where(b => !b.IsOpen).ToList().Count == 0;

            // チケットを所持していない場合もグレーアウト
            isGray |= _bingoInfoData.BingoTicketNum == 0;

            // 必要であればボタンの色を変更する
            _bingoTicketAreaLayout.SetToGrayPurchaseButton(isGray);

            // ボタンのエフェクトのオン/オフ
            _bingoTicketButtonEffect.SetActive(!isGray);
        }

        /// <summary>
        /// ビンゴ画面のテクスチャを設定する
        /// </summary>
        private void SetTextures()
        {
            // Reads textures that LoadResources has loaded; called only from its completion
            // callback.
            _bgCharaTexture.mainTexture = ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath(BINGO_CHARA_STANDING_PIC_CHARA_ID.ToString("00"), ResourcesManager.AssetLoadPathType.ClassCharaBase)) as Texture;

            _animationLinesTexture.mainTexture = ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath(BINGO_LINES_TEXUTRE_NAME, ResourcesManager.AssetLoadPathType.Bingo)) as Texture;

            // The stamp texture is set on the template block, so every block that UpdateBingoSheet
            // clones from it shows the stamp.
            _originBingoSheetBlock.GetComponent<BingoSheetBlock>().SetStampTexture(
                ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath(BINGO_STAMP_TEXUTRE_NAME, ResourcesManager.AssetLoadPathType.Bingo)) as Texture);

            _bingoSheet.mainTexture = ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath(BINGO_SHEET_NAME, ResourcesManager.AssetLoadPathType.Bingo)) as Texture;
        }

        /// <summary>
        /// 当たり時の宝箱開封演出（コルーチン）
        /// </summary>
        private IEnumerator RunOpenBoxEffect(string message, BingoDrawTask.BingoDrawTaskData result, Action endAction)
        {
            // With no box rewards there is nothing to open, so the next step runs at once.
            if (result.TreasureBoxReawrdList.Count <= 0)
            {
                endAction.Call();
                yield break;
            }
            // Marks the overlay as shown so HideBoxEffect knows to fade and remove it.
            _isPlayBoxOpenEffect = true;
            var gradeId = 0;
            // The sprite and effect shown follow the highest grade among all box rewards.
            gradeId = result.TreasureBoxReawrdList.Max(d => d._gradeId).Value;
            UIManager.GetInstance().OpenNotTouch();
            // The back key is disabled during the box animation and re-enabled at the end. If
            // this coroutine is stopped by skipping, the skip handler re-enables it.
            GameMgr.GetIns().GetInputMgr().isBackKeyEnable = false;
            _notTouchMypageCollider.enabled = true;
            // The overlay is created under this page, with its background, window, box and label
            // reached by index through NguiObjs.
            _boxOpenEffectObj = NGUITools.AddChild(gameObject, Resources.Load("UI/layoutParts/RankWinnerRewardResultPanel") as GameObject);
            var nguiObjs = _boxOpenEffectObj.GetComponent<NguiObjs>();
            // Indices 0, 1 and 2 are the background, window and box sprites; RunHideBoxEffect
            // relies on the same order.
            var bg = nguiObjs.sprites[0];
            var window = nguiObjs.sprites[1];
            var box = nguiObjs.sprites[2];
            box.atlas = UIManager.GetInstance().GetAtlasList().FirstOrDefault(s => s.name == "Bingo");
            var label = nguiObjs.labels[0];
            label.text = message;

            var panel = _boxOpenEffectObj.GetComponent<UIPanel>();

            // The panel stays invisible while the grade effect loads, then appears with its parts
            // at zero alpha, ready to fade in.
            panel.alpha = 0f;

            // The sprite index is one less than the grade; a top grade of 3 gives
            // "box_2pick_02_close" and effect "cmn_arena_treasure_gp_3".
            box.spriteName = string.Format(TREASUREBOX_SPRITE_NAME, gradeId - 1);
            var loadEffectName = string.Format(TREASUREBOX_EFFECT_NAME, gradeId);

            List<string> loadList = new List<string>();
            loadList.Add(ResourcesManager.GetAssetTypePath(loadEffectName, ResourcesManager.AssetLoadPathType.Effect2D));
            // The grade effect is loaded asynchronously on the UIManager and its path recorded for
            // unloading.
            yield return UIManager.GetInstance().StartCoroutine(ResourcesManager.LoadAssetGroupAsync(loadList));
            _loadedResourceList.AddRange(loadList);
            // The effect is parented to the overlay so that destroying the overlay also destroys
            // the effect.
            _treasureEffectObj = Instantiate(ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath(loadEffectName, ResourcesManager.AssetLoadPathType.Effect2D)) as GameObject);
            _treasureEffectObj.transform.parent = _boxOpenEffectObj.transform;
            _loadedResourceList.AddRange(GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(_treasureEffectObj));
            _boxOpenEffectObj.SetLayer(LayerMask.NameToLayer("MyPage"));
            bg.alpha = 0f;
            box.alpha = 0f;
            label.alpha = 0f;

            // The background fades to 0.65 alpha and the label and box to full alpha over 0.5
            // seconds.
            panel.alpha = 1f;

            TweenAlpha.Begin(bg.gameObject, 0.5f, 0.65f);
            TweenAlpha.Begin(label.gameObject, 0.5f, 1f);
            TweenAlpha.Begin(box.gameObject, 0.5f, 1f);
            // The label slides from x 100 to 20, the window grows from 0.01 to full height and the
            // box rises to y 20, all over 0.5 seconds.
            label.transform.localPosition = new Vector3(100, 0, 0);
            window.transform.localScale = new Vector3(1, 0.01f, 1);
            box.transform.localPosition = new Vector3(180, 0, 0);

            iTween.MoveTo(label.gameObject,
                          iTween.Hash("x", 20f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
            iTween.ScaleTo(window.gameObject,
                       iTween.Hash("y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));
            iTween.MoveTo(box.gameObject,
                          iTween.Hash("y", 20f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));

            // After 0.8 seconds the label fades out and the box slides to x 0 over 0.7 seconds,
            // together with the box-open sound.
            yield return new WaitForSeconds(0.8f);

            TweenAlpha.Begin(label.gameObject, 0.5f, 0f);
            iTween.MoveTo(box.gameObject,
                          iTween.Hash("x", 0f, "time", BALL_FALL_TIME, "islocal", true, "easetype", iTween.EaseType.easeInOutExpo));

            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BOX_OPEN_SP);

            yield return new WaitForSeconds(1f);

            // The effect is placed where the box ended up and scaled by 320 * 1.75; the box sprite
            // is hidden so the effect takes its place.
            _treasureEffectObj.transform.localPosition = box.transform.localPosition;
            _treasureEffectObj.transform.localScale = Vector3.one * 320f * 1.75f;
            _treasureEffectObj.SetActive(true);
            box.gameObject.SetActive(false);

            yield return new WaitForSeconds(1.2f);

            // The next step runs before input is released, so the box-reward dialog opens while
            // touch is still blocked.
            endAction.Call();

            // Input is released only when the coroutine runs to the end; skip does the same in its
            // own cleanup.
            UIManager.GetInstance().offNotTouch();
            GameMgr.GetIns().GetInputMgr().isBackKeyEnable = true;
            _notTouchMypageCollider.enabled = false;
        }

        /// <summary>
        /// 宝箱開封演出OFF
        /// </summary>
        private void HideBoxEffect()
        {
            // Only starts the fade-out if the box overlay was shown; the fade is recorded so skip
            // can stop it.
            if (_isPlayBoxOpenEffect)
            {
                _inProcessCoroutines.Add(UIManager.GetInstance().StartCoroutine(RunHideBoxEffect()));
            }
        }

        /// <summary>
        /// 宝箱開封演出OFF処理（コルーチン）
        /// </summary>
        private IEnumerator RunHideBoxEffect()
        {
            // Uses the same sprite indices as RunOpenBoxEffect for the background and window.
            var nguiObjs = _boxOpenEffectObj.GetComponent<NguiObjs>();
            var bg = nguiObjs.sprites[0];
            var window = nguiObjs.sprites[1];

            TweenAlpha.Begin(bg.gameObject, 0.3f, 0f);
            TweenAlpha.Begin(window.gameObject, 0.3f, 0f);

            // The effect is switched off at once while the background and window fade over 0.3
            // seconds.
            _treasureEffectObj.SetActive(false);

            // After the fade the overlay is deactivated, destroyed and the flag cleared.
            yield return new WaitForSeconds(0.3f);

            _boxOpenEffectObj.SetActive(false);
            Destroy(_boxOpenEffectObj);
            _isPlayBoxOpenEffect = false;
        }

        /// <summary>
        /// 何らかの報酬を獲得したかどうかを判別
        /// </summary>
        private Boolean IsGetSomeRewards()
        {
            // False outside a draw, since the result is null then; true when either reward list
            // has an entry.
            return _bingoDrawTaskData != null && (_bingoDrawTaskData.LineRewardData.Count > 0 || _bingoDrawTaskData.TreasureBoxReawrdList.Count > 0);
        }

        /// <summary>
        /// すべての報酬リストを表示する
        /// </summary>
        private void ShowAllRewardsDialog()
        {
            // Used by skip to show line and box rewards in one dialog; closing it refreshes the
            // page and releases input.
            UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
            var dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetSize(DialogBase.Size.M);
            dialog.SetLayer("MyPage");
            dialog.SetPanelDepth(34, false);
            dialog.SetTitleLabel(Data.SystemText.Get("Bingo_0024"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.OnClose = () =>
            {
                BingoInfoUpdate(() =>
                {
                    UIManager.GetInstance().offNotTouch();
                    _inProcessCoroutines.Clear();
                });
            };

            // Line rewards are listed first, then box rewards, in one RewardBase.
            var rewardBase = NGUITools.AddChild(dialog.gameObject, _rewardBase.gameObject).GetComponent<RewardBase>();
            for (var i = 0; i < _bingoDrawTaskData.LineRewardData.Count; i++)
            {
                rewardBase.AddReward(_bingoDrawTaskData.LineRewardData[i]);
            }
            for (var i = 0; i < _bingoDrawTaskData.TreasureBoxReawrdList.Count; i++)
            {
                rewardBase.AddReward(_bingoDrawTaskData.TreasureBoxReawrdList[i]);
            }
            rewardBase.EndCreate();
        }

        /// <summary>
        /// サーバーから取得したビンゴシートの値から表示番号を取得する
        /// </summary>
        private Int32 GetDisplayIdBySquareId(Int32 squareId)
        {
            // Takes the display number of the first square whose server id matches.
            var displayId = _bingoInfoData.SquareDataList.Where(squareData =>
            squareData.SquareId == squareId
            ).FirstOrDefault().DisplayId;

            return displayId;
        }

        /// <summary>
        /// ビンゴラインを構成するブロックのリストを生成する
        /// </summary>
        private List<int> GetBingoLineBlocks(Int32 beginSquareId, Int32 endSquareID, Int32 squareNum)
        {
            var retList = new List<int>();
            Vector2 begin = new Vector2(beginSquareId / squareNum, beginSquareId % squareNum);
            Vector2 end = new Vector2(endSquareID / squareNum, endSquareID % squareNum);

            if (begin.x == end.x)
            {
                for (var i = (int)begin.y; i <= endSquareID; i += 1)
                {
                    retList.Add(i);
                }
                return retList;
            }
            else if (begin.y == end.y)
            {
                for (var i = (int)begin.y; i <= endSquareID; i += (squareNum))
                {
                    retList.Add(i);
                }
                return retList;
            }
            else if (begin.x == 0)
            {
                for (var i = 0; i < squareNum * squareNum; i += (squareNum + 1))
                {
                    retList.Add(i);
                }
                return retList;
            }
            for (var i = squareNum - 1; i < (squareNum * squareNum); i += (squareNum - 1))
            {
                retList.Add(i);
            }
            return retList;
        }
    }
}
