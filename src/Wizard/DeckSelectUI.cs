/*
 * Builds a paged deck-selection view. The decks of all groups, plus the recommend decks, are
 * gathered so that their skin and sleeve textures load as one asset group; PageData.CreatePageList
 * then splits the groups into pages of up to nine decks and may insert one recommend page. Two
 * DeckTable instances take turns: the incoming page is filled into the hidden table and slid in
 * while the other slides out, and IsPageMoving blocks further page changes until the slide ends.
 * Initialize must run first, because it builds both tables. Later UpdateDeckView calls release the
 * previous asset group before loading again.
 */
using Cute;
using static Cute.ResourcesManager;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Wizard.Data;
using zenvalor;
using Wizard.DeckSelect;
using Wizard.DeckSelect.FirstDisplayPageIndexGetter;

namespace Wizard
{
    using static Cute.Toolbox;

    /// <summary>
    /// デッキ選択UI
    /// </summary>
    public class DeckSelectUI : MonoBehaviour
    {
        /// <summary>
        /// Used both to split deck lists into pages and to size each DeckTable, so a page never
        /// holds more decks than a table has slots.
        /// </summary>
        private const int MAXNUM_DECK_PER_TABLE = 9;

        /// <summary>
        /// Threshold on the x of the drag vector passed to OnDragPanel; a smaller horizontal
        /// movement turns no page.
        /// </summary>
        private const float DRAG_DEGREE = 70f;

        /// <summary>
        /// Horizontal distance of the off-screen parking positions on either side of the visible
        /// page.
        /// </summary>
        private const float PAGE_INTERVAL = 1400f;

        /// <summary>
        /// Slide time in seconds; ChangePage calls made during it are ignored.
        /// </summary>
        private const float MOVE_PAGE_DURATION = 0.2f;

        private static readonly Vector3 VIEW_PAGE_POSITION = Vector3.zero;

        private static readonly Vector3 OUTSIDE_RIGHT_PAGE_POSITION = VIEW_PAGE_POSITION + Vector3.right * PAGE_INTERVAL;

        private static readonly Vector3 OUTSIDE_LEFT_PAGE_POSITION = VIEW_PAGE_POSITION + Vector3.left * PAGE_INTERVAL;

        /// <summary>
        /// Set from outside this class, read once by CreatePageList and reset to false there. While
        /// true, no recommend page is built.
        /// </summary>
        public static bool ntIsGathering = false;

        /// <summary>
        /// Set from outside this class, read once by CreatePageList and reset to false there. While
        /// true, the default-deck group is removed from the input list.
        /// </summary>
        public static bool ntIsColosseum = false;

        /// <summary>
        /// Not reset here. With BattleType.None it removes the CanUseRecommend requirement from the
        /// recommend-page check.
        /// </summary>
        public static bool isCopyDialog = false;

        /// <summary>
        /// デッキの見た目を変更
        /// </summary>
        [SerializeField]
        private DeckUI _deckFrameOriginal = null;

        /// <summary>
        /// 現在選ばれているデッキ群の名前
        /// </summary>
        [SerializeField]
        private UILabel _titleLabel = null;

        /// <summary>
        /// デッキ表示用テーブル
        /// </summary>
        [SerializeField]
        private UIGrid[] _deckTableGrids = new UIGrid[2];

        /// <summary>
        /// デッキ表示用テーブルのルート
        /// </summary>
        [SerializeField]
        private GameObject _deckTableRoot = null;

        /// <summary>
        /// Two tables that alternate; _deckTableIndex (0 or 1) marks the one currently on display.
        /// </summary>
        private DeckTable[] _deckTables = new DeckTable[2];

        private int _deckTableIndex = 0;

        /// <summary>
        /// ページインディケーターの見た目を変更
        /// </summary>
        [SerializeField]
        private UIPageIndicator _pageIndicatorOriginal = null;

        /// <summary>
        /// ページインディケーター
        /// _pageIndicatorOriginalから作成
        /// </summary>
        private UIPageIndicator _pageIndicator;

        /// <summary>
        /// ページインディケーターの親
        /// </summary>
        [SerializeField]
        private GameObject _pageIndicatorRoot = null;

        /// <summary>
        /// 左矢印
        /// </summary>
        [SerializeField]
        private UIButton _leftButton = null;

        /// <summary>
        /// 右矢印
        /// </summary>
        [SerializeField]
        private UIButton _rightButton = null;

        /// <summary>
        /// ドラッグでページ送りをする時に使うコライダー
        /// </summary>
        [SerializeField]
        private BoxCollider _flickCollider = null;

        /// <summary>
        /// デッキが無いときに代わりに表示するテキスト
        /// </summary>
        [SerializeField]
        private UILabel _noDeckText = null;

        /// <summary>
        /// 注意文言のテキスト
        /// </summary>
        [SerializeField]
        private UILabel _cautionLabel = null;

        /// <summary>
        /// Receives the DeckData of a clicked slot.
        /// </summary>
        private System.Action<DeckData> OnSelectDeck;

        /// <summary>
        /// Receives the Format of a newly shown non-recommend page, or the requested format when no
        /// page exists.
        /// </summary>
        private System.Action<Format> OnChangePage;

        /// <summary>
        /// Lets the asynchronous load callback in UpdateDeckView stop once this component has been
        /// destroyed.
        /// </summary>
        private bool _isOnDestroy = false;

        /// <summary>
        /// Paths of the asset group currently loaded for this view; DeleteResource releases them.
        /// </summary>
        private List<string> _resourcePathList;

        private int _currentPageIndex;

        private List<PageData> _pageList;

        /// <summary>
        /// Becomes true after the first page build finishes. From then on, rebuilds release the old
        /// assets and destroy the old page indicator first.
        /// </summary>
        private bool _isInitialized;

        private bool _canUseNonPossessionCard;

        public UILabel TxtRecommendTip;

        private DeckSelectUIDialogTitle m_deckSelectDialogTitleUI;

        /// <summary>
        /// True from the start of a page slide until the incoming table's tween finishes.
        /// </summary>
        public bool IsPageMoving { get; private set; }

        /// <summary>
        /// onInitializeFinish fires only after the assets have loaded and the pages are built. It
        /// never fires if the object is destroyed during loading.
        /// </summary>
        public void Initialize(List<DeckGroup> deckGroupList, Format format, bool isVisibleCreateNew, System.Action<DeckData> onSelectDeck, System.Action<Format> onChangePage, System.Action onInitializeFinish, InitOptions initOptions = null, DeckSelectUIDialogTitle deckSelectDialogTitleUI = null)
        {
            m_deckSelectDialogTitleUI = deckSelectDialogTitleUI;
            // A null options object means no slot customization, no preferred first deck, no use
            // of non-possessed cards and the default first-page getter.
            if (initOptions == null)
            {
                initOptions = new InitOptions();
            }
            _canUseNonPossessionCard = initOptions.CanUseNonPossessionCard;

            // Drags on the flick collider and on deck slots (wired in DeckTable) both end up in
            // OnDragPanel.
            UIEventListener.Get(_flickCollider.gameObject).onDrag += (g, v) => OnDragPanel(v);
            UIEventListener.Get(_rightButton.gameObject).onClick += g => NextPage();
            UIEventListener.Get(_leftButton.gameObject).onClick += g => PrevPage();

            OnSelectDeck = onSelectDeck;
            OnChangePage = onChangePage;

            _deckTables[0] = new DeckTable(_deckTableGrids[0], _deckFrameOriginal, OnClickDeck, OnDragPanel, initOptions.OnUpdateDeckUICustomize);
            _deckTables[1] = new DeckTable(_deckTableGrids[1], _deckFrameOriginal, OnClickDeck, OnDragPanel, initOptions.OnUpdateDeckUICustomize);

            // Stays hidden until ShowCautionText is given a non-empty string.
            _cautionLabel.gameObject.SetActive(false);

            // _isInitialized is only set once the first page build has completed, so LoadResources
            // skips releasing assets during the first load.
            System.Action onSettingDeckListFinish = () =>
            {
                _isInitialized = true;
                EventExtension.Call(onInitializeFinish);
            };
            UpdateDeckView(deckGroupList, format, isVisibleCreateNew, onSettingDeckListFinish, initOptions.PrimaryFirstDisplayDeck, initOptions.FirstDisplayPageIndexGetter);
        }

        /// <summary>
        /// The flattened list is used only to collect textures; pages are built from the original
        /// groups once loading finishes.
        /// </summary>
        public void UpdateDeckView(List<DeckGroup> deckGroupList, Format format, bool isVisibleCreateNew, System.Action onSettingDeckListFinish = null, DeckData primaryFirstDisplayDeck = null, IFirstDisplayPageIndexGetter firstDisplayPageIndexGetter = null)
        {
            List<DeckData> deckDataList = new List<DeckData>();
            foreach (DeckGroup deckGroup in deckGroupList)
            {
                deckDataList.AddRange(deckGroup.DeckDataList);
            }

            LoadResources(deckDataList, () =>
            {
                // A destroyed view builds nothing and does not call onSettingDeckListFinish.
                if (_isOnDestroy)
                {
                    return;
                }
                // A null getter falls back to DefaultFirstDisplayPageIndexGetter.
                if (firstDisplayPageIndexGetter == null)
                {
                    firstDisplayPageIndexGetter = new DefaultFirstDisplayPageIndexGetter();
                }
                CreateDeckGroupPages(deckGroupList, isVisibleCreateNew, format, primaryFirstDisplayDeck, firstDisplayPageIndexGetter);
                EventExtension.Call(onSettingDeckListFinish);
            });
        }

        /// <summary>
        /// An empty string hides the label; the text is assigned either way.
        /// </summary>
        public void ShowCautionText(string cautionText)
        {
            _cautionLabel.gameObject.SetActive(cautionText != string.Empty);
            _cautionLabel.text = cautionText;
        }

        /// <summary>
        /// Redraws the visible table from the current page's data. It relies on a page list with at
        /// least one page.
        /// </summary>
        public void UpdateAllDeckUICurrentPage()
        {
            _deckTables[_deckTableIndex].UpdateDeckViewList(_pageList[_currentPageIndex].DeckViewList, _canUseNonPossessionCard);
        }

        /// <summary>
        /// Plays the button sound, then forwards the slot's DeckData.
        /// </summary>
        private void OnClickDeck(DeckUI deckUI)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            EventExtension.Call(OnSelectDeck, deckUI.Deck);
        }

        /// <summary>
        /// A rightward drag (positive x) shows the previous page, and a leftward one shows the
        /// next. For example, x = 80 calls PrevPage, x = -80 calls NextPage, and x = -50 does
        /// nothing.
        /// </summary>
        private void OnDragPanel(Vector2 dir)
        {
            if (dir.x >= DRAG_DEGREE)
            {
                PrevPage();
                return;
            }
            if (dir.x <= -DRAG_DEGREE)
            {
                NextPage();
            }
        }

        /// <summary>
        /// With zero or one page nothing happens. On the last page ChangePage rejects the
        /// out-of-range index, so the pages do not wrap around.
        /// </summary>
        private void NextPage()
        {
            if (_pageList.Count <= 1)
            {
                return;
            }
            ChangePage(_currentPageIndex + 1, ChangeMoveDirection.RIGHT);
        }

        private void PrevPage()
        {
            if (_pageList.Count <= 1)
            {
                return;
            }
            ChangePage(_currentPageIndex - 1, ChangeMoveDirection.LEFT);
        }

        /// <summary>
        /// Collects one texture path per distinct skin and sleeve, starts a single asynchronous
        /// group load, and calls onFinish when it completes.
        /// </summary>
        private void LoadResources(List<DeckData> deckDataList, System.Action onFinish)
        {
            // On rebuilds the previous asset group is released before _resourcePathList is
            // replaced.
            if (_isInitialized)
            {
                DeleteResource();
            }

            _resourcePathList = new List<string>();
            List<int> skinIdList = new List<int>(deckDataList.Count);
            List<long> sleeveIdList = new List<long>(deckDataList.Count);

            foreach (DeckData deckData in deckDataList)
            {
                // Decks with no cards contribute no textures.
                if (deckData.IsNoCard())
                {
                    continue;
                }

                // The id lists deduplicate paths. Three decks sharing one skin id add a single
                // deck-list texture path.
                int skinId = deckData.GetSkinId(false);
                if (!skinIdList.Contains(skinId))
                {
                    skinIdList.Add(skinId);
                    _resourcePathList.Add(ResourcesManager.GetAssetTypePath(skinId.ToString(), AssetLoadPathType.DeckListTexture, false));
                }

                // The sleeve id is passed through GetExistingSleeveId before deduplication and
                // path lookup.
                long sleeveId = ResourcesManager.GetExistingSleeveId(deckData.GetDeckSleeveID());
                if (!sleeveIdList.Contains(sleeveId))
                {
                    sleeveIdList.Add(sleeveId);
                    _resourcePathList.Add(ResourcesManager.GetAssetTypePath(sleeveId.ToString(), AssetLoadPathType.SleeveTexture, false));
                    var sleeve = Master.SleeveMgr.Get(sleeveId);
                    // Premium sleeves add their extra asset paths to the same list through the ref
                    // parameter.
                    if (sleeve.IsPremiumSleeve)
                    {
                        UIManager.GetInstance().getUIBase_CardManager().AddPremireSleevePath(ref _resourcePathList, sleeve);
                    }
                }
            }

            // Recommend-deck textures are loaded even if no recommend page ends up being built.
            // Here the sleeve id is used as returned, and no premium paths are added.
            foreach (DeckData recommendDeck in GameMgr.GetIns().GetDataMgr().m_RecommendDeckDataDict.Values.ToArray())
            {
                if (recommendDeck.IsNoCard())
                {
                    continue;
                }

                int skinId = recommendDeck.GetSkinId(false);
                if (!skinIdList.Contains(skinId))
                {
                    skinIdList.Add(skinId);
                    _resourcePathList.Add(ResourcesManager.GetAssetTypePath(skinId.ToString(), AssetLoadPathType.DeckListTexture, false));
                }

                long sleeveId = recommendDeck.GetDeckSleeveID();
                if (!sleeveIdList.Contains(sleeveId))
                {
                    sleeveIdList.Add(sleeveId);
                    _resourcePathList.Add(ResourcesManager.GetAssetTypePath(sleeveId.ToString(), AssetLoadPathType.SleeveTexture, false));
                }
            }

            // The scene loading indicator stays up until the group load completes. It is closed
            // before onFinish runs.
            UIManager.GetInstance().createInSceneCenterLoading(false, false, true, null);
            // The coroutine runs on the UIManager instance rather than on this component.
            UIManager.GetInstance().StartCoroutine(ResourcesManager.LoadAssetGroupAsync(_resourcePathList, () =>
            {
                UIManager.GetInstance().closeInSceneCenterLoading(true, false);
                EventExtension.Call(onFinish);
            }, true));
        }

        /// <summary>
        /// With no pages, the deck table, indicator, flick area and arrows are hidden, the no-deck
        /// text is shown, and OnChangePage gets the requested format. Otherwise the first page
        /// comes from the getter and is shown without animation.
        /// </summary>
        private void CreateDeckGroupPages(List<DeckGroup> deckGroupList, bool isVisibleCreateNew, Format format, DeckData primaryFirstDisplayDeck, IFirstDisplayPageIndexGetter firstDisplayPageIndexGetter)
        {
            _pageList = PageData.CreatePageList(deckGroupList, isVisibleCreateNew);
            bool existPage = _pageList.Count > 0;

            _deckTableRoot.SetActive(existPage);
            _noDeckText.gameObject.SetActive(!existPage);
            // Hidden on every build; ChangePage still writes the page's group name into it.
            _titleLabel.gameObject.SetActive(false);
            TxtRecommendTip.text = "";
            // The template stays inactive; each build shows a fresh clone under
            // _pageIndicatorRoot.
            _pageIndicatorOriginal.gameObject.SetActive(false);
            _pageIndicatorRoot.SetActive(existPage);

            if (existPage)
            {
                // On rebuilds the clone from the previous build is destroyed before a new one is
                // made.
                if (_isInitialized && _pageIndicator != null)
                {
                    Destroy(_pageIndicator.gameObject);
                }
                _pageIndicator = NGUITools.AddChild(_pageIndicatorRoot, _pageIndicatorOriginal.gameObject).GetComponent<UIPageIndicator>();
                _pageIndicator.gameObject.SetActive(true);
            }

            _flickCollider.gameObject.SetActive(existPage);
            // Arrows show only with two or more pages; ChangePage then hides the one pointing past
            // either end.
            _rightButton.gameObject.SetActive(_pageList.Count > 1);
            _leftButton.gameObject.SetActive(_pageList.Count > 1);

            if (existPage)
            {
                _currentPageIndex = firstDisplayPageIndexGetter.Get(_pageList, format, primaryFirstDisplayDeck, _canUseNonPossessionCard);
                // The indicator counts from 1, so page index 0 shows as 1 of Count.
                _pageIndicator.Init(_pageList.Count, _currentPageIndex + 1);
                // NONE places the tables without a tween; OnChangePage is reported from inside
                // ChangePage.
                ChangePage(_currentPageIndex, ChangeMoveDirection.NONE);
                return;
            }

            EventExtension.Call(OnChangePage, format);
        }

        /// <summary>
        /// Ignored while a slide is running or when the index is out of range. Otherwise it updates
        /// the title, table, indicator and arrows. For example, with 3 pages, moving to index 2
        /// shows the left arrow and hides the right.
        /// </summary>
        private void ChangePage(int nextPageIndex, ChangeMoveDirection moveDirection)
        {
            if (IsPageMoving)
            {
                return;
            }
            if (!IsValidPageIndex(nextPageIndex))
            {
                return;
            }

            PageData nextPageData = _pageList[nextPageIndex];
            _currentPageIndex = nextPageIndex;
            _titleLabel.text = nextPageData.GroupName;
            ChangeDeckTable(nextPageData, moveDirection);
            _pageIndicator.UpdateIndicator(_currentPageIndex + 1);
            _leftButton.gameObject.SetActive(0 < nextPageIndex);
            _rightButton.gameObject.SetActive(nextPageIndex < _pageList.Count - 1);
            TxtRecommendTip.text = "";

            // Recommend pages set the dialog title and tip instead of reporting a format through
            // OnChangePage.
            if (nextPageData.IsRecommendDeck)
            {
                UpdateTitleObjet();
                return;
            }

            EventExtension.Call(OnChangePage, nextPageData.Format);
        }

        /// <summary>
        /// The dialog title object is optional; the tip text is set either way.
        /// </summary>
        private void UpdateTitleObjet()
        {
            if (m_deckSelectDialogTitleUI != null)
            {
                m_deckSelectDialogTitleUI.SetRecommendDeckTitleInfo();
            }
            TxtRecommendTip.text = NtRecommendDeckOpenType.GetRecommendTip();
        }

        /// <summary>
        /// Valid indices run from 0 to Count - 1.
        /// </summary>
        private bool IsValidPageIndex(int pageIndex)
        {
            if (_pageList.Count <= pageIndex)
            {
                return false;
            }
            if (pageIndex < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the hidden table with the next page, then makes it the displayed one. RIGHT starts
        /// it at +PAGE_INTERVAL and sends the old table to -PAGE_INTERVAL, and LEFT does the
        /// mirror. Both tweens last MOVE_PAGE_DURATION.
        /// </summary>
        private void ChangeDeckTable(PageData nextPageData, ChangeMoveDirection moveDirection)
        {
            if (IsPageMoving)
            {
                return;
            }

            DeckTable currentTable = _deckTables[_deckTableIndex];
            // 1 - index flips between 0 and 1.
            _deckTableIndex = 1 - _deckTableIndex;
            DeckTable nextTable = _deckTables[_deckTableIndex];
            nextTable.UpdateDeckViewList(nextPageData.DeckViewList, _canUseNonPossessionCard);

            if (moveDirection == ChangeMoveDirection.NONE)
            {
                // Without animation, the old table is simply parked off-screen to the right.
                nextTable.Obj.transform.localPosition = VIEW_PAGE_POSITION;
                currentTable.Obj.transform.localPosition = OUTSIDE_RIGHT_PAGE_POSITION;
                return;
            }

            bool isRight = moveDirection == ChangeMoveDirection.RIGHT;
            // Starting positions are set explicitly so each slide begins from the same layout.
            currentTable.Obj.transform.localPosition = VIEW_PAGE_POSITION;
            nextTable.Obj.transform.localPosition = isRight ? OUTSIDE_RIGHT_PAGE_POSITION : OUTSIDE_LEFT_PAGE_POSITION;
            IsPageMoving = true;
            TweenPosition.Begin(currentTable.Obj, MOVE_PAGE_DURATION, isRight ? OUTSIDE_LEFT_PAGE_POSITION : OUTSIDE_RIGHT_PAGE_POSITION);
            // Only the incoming table's tween clears IsPageMoving; both tweens share one duration.
            TweenPosition.Begin(nextTable.Obj, MOVE_PAGE_DURATION, VIEW_PAGE_POSITION).SetOnFinished(() =>
            {
                IsPageMoving = false;
            });
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);
        }

        /// <summary>
        /// The flag stops a pending load callback from building pages after destruction.
        /// </summary>
        private void OnDestroy()
        {
            _isOnDestroy = true;
            DeleteResource();
        }

        /// <summary>
        /// Clear keeps the list instance, so a second call removes an empty group.
        /// </summary>
        private void DeleteResource()
        {
            if (_resourcePathList != null)
            {
                ResourcesManager.RemoveAssetGroup(_resourcePathList);
                _resourcePathList.Clear();
            }
        }

        /// <summary>
        /// 初期化オプション
        /// </summary>
        public class InitOptions
        {
            /// <summary>
            /// Called after each slot's UpdateView, for extra per-slot adjustments.
            /// </summary>
            public System.Action<DeckUI> OnUpdateDeckUICustomize { get; set; }

            /// <summary>
            /// Handed to the first-page getter to choose the starting page.
            /// </summary>
            public DeckData PrimaryFirstDisplayDeck { get; set; }

            /// <summary>
            /// Forwarded to DeckUI.UpdateView and to the first-page getter.
            /// </summary>
            public bool CanUseNonPossessionCard { get; set; }

            public IFirstDisplayPageIndexGetter FirstDisplayPageIndexGetter { get; set; }
        }

        /// <summary>
        /// 1ページ分の表示データ
        /// </summary>
        public class PageData
        {
            public Format Format { get; private set; }

            public DeckAttributeType AttributeType { get; private set; }

            public string GroupName { get; private set; }

            public List<DeckUI.DeckViewData> DeckViewList { get; private set; }

            /// <summary>
            /// Decided by the first entry only; a null or empty list counts as not recommended.
            /// </summary>
            public bool IsRecommendDeck
            {
                get
                {
                    if (DeckViewList == null || DeckViewList.Count == 0)
                    {
                        return false;
                    }
                    return DeckViewList[0].Deck.IsRecommendDeck();
                }
            }

            /// <summary>
            /// Builds pages group by group, adds at most one recommend page before or after a
            /// group, and resets the two static flags. It may remove the default-deck group from
            /// the caller's list.
            /// </summary>
            public static List<PageData> CreatePageList(List<DeckGroup> deckGroupList, bool isVisibleCreateNew)
            {
                List<PageData> pageList = new List<PageData>();
                bool isRecommendChecked = false;
                bool existDefaultDeck = false;
                int defaultDeckGroupIndex = 0;

                for (int i = 0; i < deckGroupList.Count; i++)
                {
                    // The null-conditional makes an empty group count as having no attribute. If
                    // several groups qualify, the last one wins.
                    if (deckGroupList[i].DeckDataList.FirstOrDefault()?.DeckAttributeType == DeckAttributeType.DefaultDeck)
                    {
                        existDefaultDeck = true;
                        defaultDeckGroupIndex = i;
                    }
                }

                if (ntIsColosseum && existDefaultDeck)
                {
                    existDefaultDeck = false;
                    // This mutates the list passed in, so the caller's deck groups lose the
                    // default group too.
                    deckGroupList.RemoveAt(defaultDeckGroupIndex);
                }

                foreach (DeckGroup deckGroup in deckGroupList)
                {
                    bool addRecommendAfterGroup = false;
                    DeckAttributeType? firstAttributeType = deckGroup.DeckDataList.FirstOrDefault()?.DeckAttributeType;

                    // The recommend decision runs at the first group that is not a custom-deck
                    // group, and only when a default-deck group exists. An empty group also passes
                    // the first test.
                    if (firstAttributeType != DeckAttributeType.CustomDeck && !isRecommendChecked && existDefaultDeck)
                    {
                        // In the fast competition, non-default groups at this point are skipped
                        // entirely, and isRecommendChecked stays false so the next group is
                        // checked again.
                        if (firstAttributeType != DeckAttributeType.DefaultDeck && OCFastCompetitionManager.GetInstance().IsInOCFastCompetition())
                        {
                            continue;
                        }

                        DataMgr.BattleType battleType = GameMgr.GetIns().GetDataMgr().m_BattleType;
                        bool canShowRecommend = true;
                        // Battle types in this list show a recommend page only when
                        // CanUseRecommend is true.
                        bool needsRecommendCheck = (battleType == DataMgr.BattleType.None && !isCopyDialog)
                            || battleType == DataMgr.BattleType.RoomBattle
                            || battleType == DataMgr.BattleType.RoomTwoPick
                            || battleType == DataMgr.BattleType.RankBattle;
                        if (needsRecommendCheck && !NtRecommendDeckOpenType.CanUseRecommend())
                        {
                            canShowRecommend = false;
                        }
                        if (ntIsGathering)
                        {
                            canShowRecommend = false;
                        }

                        var recommendDeckDataDict = GameMgr.GetIns().GetDataMgr().m_RecommendDeckDataDict;
                        // Needs recommend to be enabled, at least one recommend deck, and neither
                        // the gathering flag nor a failed check above.
                        if (NtRecommendDeckOpenType.CanRecommend && recommendDeckDataDict.Count > 0 && canShowRecommend)
                        {
                            // The else branch is reached only for battle types outside the checked
                            // list. Then the recommend page follows this group's pages instead of
                            // preceding them.
                            if (NtRecommendDeckOpenType.CanUseRecommend())
                            {
                                List<DeckUI.DeckViewData> recommendViewList = DeckUI.DeckViewData.CreateDeckViewList(recommendDeckDataDict.Values.ToList(), false);
                                // The recommend page takes this group's format and attribute, and
                                // its label comes from system text.
                                pageList.Add(new PageData(recommendViewList, deckGroup.DeckFormat, deckGroup.AttributeType, Data.SystemText.Get("Nt_CardList_002")));
                            }
                            else
                            {
                                addRecommendAfterGroup = true;
                            }
                        }
                        // Once set, no further group can add a recommend page in this call.
                        isRecommendChecked = true;
                    }

                    List<DeckUI.DeckViewData> deckViewList = DeckUI.DeckViewData.CreateDeckViewList(deckGroup.DeckDataList, isVisibleCreateNew);
                    // A group whose views are all Empty produces no page.
                    if (!deckViewList.Any(d => d.ViewType != DeckUI.eViewType.Empty))
                    {
                        continue;
                    }

                    int pageNumber = 0;
                    for (int i = 0; i < deckViewList.Count; i++)
                    {
                        // Every ninth index starts a new page. A page whose first slot would be
                        // Empty is never started, and that ends the group. For example, 20
                        // non-empty views give pages of 9, 9 and 2.
                        if (i % MAXNUM_DECK_PER_TABLE == 0)
                        {
                            if (deckViewList[i].ViewType == DeckUI.eViewType.Empty)
                            {
                                break;
                            }
                            pageNumber++;
                            // Header numbers count from 1 within each group.
                            string groupName = DeckListUtility.DeckListHeader(deckGroup.AttributeType, pageNumber);
                            pageList.Add(new PageData(new List<DeckUI.DeckViewData>(), deckGroup.DeckFormat, deckGroup.AttributeType, groupName));
                        }
                        // The view goes onto the page most recently added for this group.
                        pageList.Last().AddDeckViewList(deckViewList[i]);
                    }

                    if (addRecommendAfterGroup)
                    {
                        List<DeckUI.DeckViewData> recommendViewList = DeckUI.DeckViewData.CreateDeckViewList(GameMgr.GetIns().GetDataMgr().m_RecommendDeckDataDict.Values.ToList(), false);
                        pageList.Add(new PageData(recommendViewList, deckGroup.DeckFormat, deckGroup.AttributeType, Data.SystemText.Get("Nt_CardList_002")));
                    }
                }

                // Both flags apply to a single build only.
                ntIsGathering = false;
                ntIsColosseum = false;
                return pageList;
            }

            /// <summary>
            /// Private, so pages are created only through CreatePageList.
            /// </summary>
            private PageData(List<DeckUI.DeckViewData> deckViewList, Format format, DeckAttributeType attributeType, string groupName)
            {
                DeckViewList = deckViewList;
                Format = format;
                AttributeType = attributeType;
                GroupName = groupName;
            }

            private void AddDeckViewList(DeckUI.DeckViewData deckViewData)
            {
                DeckViewList.Add(deckViewData);
            }
        }

        /// <summary>
        /// デッキを並べるテーブル
        /// </summary>
        private class DeckTable
        {
            /// <summary>
            /// Optional per-slot callback, run after each slot is refreshed.
            /// </summary>
            private System.Action<DeckUI> _onUpdateDeckUICustomize;

            /// <summary>
            /// Always holds MAXNUM_DECK_PER_TABLE slots, created in the constructor.
            /// </summary>
            private List<DeckUI> _deckUIList = new List<DeckUI>();

            public GameObject Obj { get; private set; }

            /// <summary>
            /// Clones the template nine times into the grid and starts each clone hidden. Drags on
            /// a slot are forwarded so dragging across a deck still turns pages.
            /// </summary>
            public DeckTable(UIGrid uiGrid, DeckUI originalDeckUI, System.Action<DeckUI> onClick, System.Action<Vector2> onDrag, System.Action<DeckUI> onUpdateDeckUICustomize)
            {
                _onUpdateDeckUICustomize = onUpdateDeckUICustomize;
                for (int i = 0; i < MAXNUM_DECK_PER_TABLE; i++)
                {
                    DeckUI deckUI = NGUITools.AddChild(uiGrid.gameObject, originalDeckUI.gameObject).GetComponent<DeckUI>();
                    deckUI.Initialize(onClick, null);
                    UIEventListener.Get(deckUI.gameObject).onDrag += (g, v) => EventExtension.Call(onDrag, v);
                    _deckUIList.Add(deckUI);
                    deckUI.gameObject.SetActive(false);
                }
                // Asks the grid to lay out its new children.
                uiGrid.repositionNow = true;
                Obj = uiGrid.gameObject;
                Obj.SetActive(true);
            }

            /// <summary>
            /// Shows and fills the first N slots and hides the rest. For example, 2 views fill
            /// slots 0 and 1 and hide slots 2 to 8, and views beyond the ninth are not shown.
            /// </summary>
            public void UpdateDeckViewList(List<DeckUI.DeckViewData> deckViewList, bool canUseNonPossessionCard)
            {
                for (int i = 0; i < _deckUIList.Count; i++)
                {
                    if (deckViewList.Count > i)
                    {
                        DeckUI deckUI = _deckUIList[i];
                        deckUI.gameObject.SetActive(true);
                        deckUI.UpdateView(deckViewList[i], canUseNonPossessionCard, true);
                        EventExtension.Call(_onUpdateDeckUICustomize, deckUI);
                    }
                    else
                    {
                        _deckUIList[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// NONE places pages without a slide, RIGHT moves to the next page and LEFT to the previous
        /// one.
        /// </summary>
        private enum ChangeMoveDirection
        {
            NONE = 0,
            RIGHT = 1,
            LEFT = 2,
        }
    }
}
