/*
 * Shows the cards from an opened pack, grouped into rarity rows and split across pages, and loads
 * each page's card objects lazily. Init counts duplicate card ids and keeps one entry per id. It
 * orders the entries from highest rarity down, splits them into pages of at most two rows, builds
 * page indicators and takes over the card detail drag handler. ViewCardList shows a 1-based page
 * from the cache or by loading it, and each completed view may prefetch the next page. IsLoading,
 * m_isCenterLoading and m_isInitLoadFinish together gate flicks and the page buttons. OnDestroy
 * restores the drag handler and releases the effect assets.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cute;
using Shop;
using static Wizard.CardMaster;
using System.Runtime.CompilerServices;

namespace Wizard
{
    public class GachaResultBuyCardPack : UIBase
    {
        /// <summary>
        /// Maximum cards per row, indexed by rarity minus one.
        /// </summary>
        readonly int[] MAX_COLUMN_RARELITY = new int[] { 8, 8, 8, 8 };
        /// <summary>
        /// Local offset for each grid when two rarity rows share a page.
        /// </summary>
        readonly Vector3 GRID_LOCAL_POSITION = Vector3.up * -6;
        /// <summary>
        /// Local offset for the grid when a page holds a single rarity.
        /// </summary>
        readonly Vector3 GRID_ONLY_ONE_LOCAL_POSITION = Vector3.up * -15;
        readonly Vector3 NEW_LABEL_POSITION = Vector3.up * -150;
        /// <summary>
        /// A page holds at most this many rows, so it shows at most two rarities.
        /// </summary>
        const int MAX_ROW_IN_PAGE = 2;
        const float CARD_SCALE = 0.55f;
        const string FREE_PACK_LEADER_SKIN_EFFECT = "gch_result_skin_1";

        /// <summary>
        /// Card entries per page; page N is at index N - 1.
        /// </summary>
        List<List<CardPack>> m_CardPackListPerPage = new List<List<CardPack>>();
        /// <summary>
        /// Loaded card objects keyed by 1-based page number. Pages are added in order, so the keys
        /// run from 1 up to Count.
        /// </summary>
        Dictionary<int, List<UIBase_CardManager.CardObjData>> m_Page_LoadedCard_Dictionary = new Dictionary<int, List<UIBase_CardManager.CardObjData>>();
        /// <summary>
        /// How many copies of each card id the pack contained, shown on each card.
        /// </summary>
        Dictionary<int, int> m_CardId_Num_Dictionary = new Dictionary<int, int>();
        /// <summary>
        /// Asset paths of the loaded cards, handed to the dialog so it can unload them on close.
        /// </summary>
        List<string> m_LoadedAssetPathList = new List<string>();
        /// <summary>
        /// Ids of cards flagged as free pack leader skins, which get the extra 2D effect.
        /// </summary>
        List<int> _specialEffectCardList = new List<int>();
        /// <summary>
        /// Every loaded card object in load order. The list index equals the CharIdx temp index set
        /// in LoadCardList, and showPreCard relies on this.
        /// </summary>
        List<UIBase_CardManager.CardObjData> m_CardPackList = new List<UIBase_CardManager.CardObjData>();
        /// <summary>
        /// One toggle per page, used as the page indicator.
        /// </summary>
        List<UIToggle> m_IndicaatorList = new List<UIToggle>();

        public bool IsFlickEnable { get; set; }
        public bool IsLoading { get; private set; }
        public List<string> _loadedAssetPathList { get { return m_LoadedAssetPathList; } }
        public bool IsDialogCloseStart { get; set; }

        /// <summary>
        /// The drag handler CardDetailUI had before Init, put back in OnDestroy.
        /// </summary>
        Action<Vector2> oldDragAction;
        /// <summary>
        /// Minimum horizontal drag distance in the detail view before it steps to another card.
        /// </summary>
        const float FLICK_MARGIN = 70.0f;

        [SerializeField] UIButton m_buttonNext;
        [SerializeField] UIButton m_buttonPrev;

        [SerializeField] UIGrid gridLegendary;
        [SerializeField] UIGrid gridGold;
        [SerializeField] UIGrid gridSilver;
        [SerializeField] UIGrid gridBronze;
        [SerializeField] GameObject cardObjPool;

        [SerializeField] GameObject parentLegendary;
        [SerializeField] GameObject parentGold;
        [SerializeField] GameObject parentSilver;
        [SerializeField] GameObject parentBronze;

        [SerializeField] UILabel labelLegendary;
        [SerializeField] UILabel labelGold;
        [SerializeField] UILabel labelSilver;
        [SerializeField] UILabel labelBronze;

        [SerializeField] GameObject m_RarityParentRow1;
        [SerializeField] GameObject m_RarityParentRow2;

        [SerializeField]
        UIToggle m_IndicatorBase;

        [SerializeField]
        private UITexture _particleTexture = null;

        /// <summary>
        /// The page being shown. It is 1-based and stays 0 until the first ViewCardList.
        /// </summary>
        int currentPage = 0;

        private CardDetailUI m_cardDetailUI;
        /// <summary>
        /// Set only when the prefetch of the page after the current one finishes. Until then,
        /// flicks and the page buttons do nothing.
        /// </summary>
        private bool m_isInitLoadFinish;

        private bool m_isCenterLoading = false;

        private bool _isLoadEffectFinish = false;
        /// <summary>
        /// Set while a newly created particle group waits for its effect material. LoadCardList
        /// will not start a card load while it is set.
        /// </summary>
        private bool _isWaitingEffectMaterial = false;

        private int m_cardTempIdx = 0;

        private UIParticleEffectGroup _particleGroup;

        List<string> _loadEffectList = new List<string>();
        List<GameObject> _effectList = new List<GameObject>();

        /// <summary>
        /// A flick with negative x goes to the next page and any other flick goes to the previous
        /// one. Both go through the same guards as the buttons.
        /// </summary>
        void Update()
        {
            if (m_isCenterLoading)
            {
                return;
            }
            if (!m_isInitLoadFinish)
            {
                return;
            }
            
            if (GameMgr.GetIns().GetInputMgr().IsFlick() && IsFlickEnable)
            {
                var flickVec = GameMgr.GetIns().GetInputMgr().GetFlickVec();
                if (flickVec.x < 0)
                {
                    OnNextButton();
                }
                else
                {
                    OnPrevButton();
                }
            }
        }

        [SerializeField] 
        UILabel m_labelPackNumHeader;
        [SerializeField]
        UILabel m_labelPackNum;
        [SerializeField]
        UIButton m_btnShareObject;

        /// <summary>
        /// The purchase count header and value appear only when purchaseGachaNum is positive.
        /// </summary>
        public void Init(List<CardPack> cardPackList, CardDetailUI cardDetailUI, int purchaseGachaNum )
        {
            m_cardTempIdx = 0;
            m_labelPackNumHeader.gameObject.SetActive(purchaseGachaNum > 0);
            m_labelPackNum.gameObject.SetActive(purchaseGachaNum > 0);
            m_labelPackNumHeader.text = Data.SystemText.Get("Nt_Shop_041");
            m_labelPackNum.text = purchaseGachaNum.ToString();

            // 共有ボタンの設定
            SetShareButton(cardPackList);

            m_cardDetailUI = cardDetailUI;
            IsFlickEnable = true;

            // 何枚持っていたかを保持する
            List<CardPack> tempList = new List<CardPack>();
            // Duplicates are only counted. For example, ids [A, B, A] give counts {A: 2, B: 1} and
            // tempList [A, B].
            for (int i = 0; i < cardPackList.Count; i++)
            {
                int id = cardPackList[i].card_id;
                if (m_CardId_Num_Dictionary.ContainsKey(id) == true)
                {
                    m_CardId_Num_Dictionary[id]++;
                }
                else
                {
                    m_CardId_Num_Dictionary.Add(id, 1);
                    tempList.Add(cardPackList[i]);
                }
            }

            // Every occurrence is added, duplicates included, and Contains in AddCardObjToGrid is
            // the only use.
            foreach (var emitCard in cardPackList)
            {
                if (emitCard.IsFreePackLeaderSkin == false)
                {
                    continue;
                }
                _specialEffectCardList.Add(emitCard.card_id);
            }
            // 強い順に挿入
            var newCardList = new List<CardPack>();
            // Rarities 4 down to 1 are sorted separately and appended in that order. Entries with
            // any other rarity are dropped here.
            newCardList.AddRange(SortCardList(tempList.FindAll(m => (m.rarity == 4))));
            newCardList.AddRange(SortCardList(tempList.FindAll(m => (m.rarity == 3))));
            newCardList.AddRange(SortCardList(tempList.FindAll(m => (m.rarity == 2))));
            newCardList.AddRange(SortCardList(tempList.FindAll(m => (m.rarity == 1))));

            // 最後にページごとに分ける
            DividCardListEachPages(newCardList);


            var indicator = m_IndicatorBase.transform.parent.gameObject;
            Debug.Assert(m_CardPackListPerPage.Count > 0);

            // The base toggle serves as the first page's indicator, and one clone is added for
            // each further page.
            if (m_CardPackListPerPage.Count <= 1)
            {
                indicator.SetActive(false);
            }
            else
            {
                indicator.SetActive(true);
                m_IndicaatorList.Add(m_IndicatorBase);

                for (var i = 1; i < m_CardPackListPerPage.Count; ++i)
                {
                    var item = NGUITools.AddChild(indicator, m_IndicatorBase.gameObject);
                    m_IndicaatorList.Add(item.GetComponent<UIToggle>());
                }

                indicator.GetComponent<UIGrid>().Reposition();
            }

            // While this view exists, drags in the card detail step between cards here instead of
            // using the previous handler.
            oldDragAction = m_cardDetailUI.OnDragCard;
            m_cardDetailUI.OnDragCard = OnDragDetailCard;
        }

        /// <summary>
        /// Shows a 1-based page. Prev is shown only above page 1, and Next only below the last
        /// page. The previous page's cards go back to the pool before the cached objects are used,
        /// a running load is awaited, or a new load starts.
        /// </summary>
        public IEnumerator ViewCardList(int page)
        {
            currentPage = page;
            if (page > 1)
            {
                m_buttonPrev.gameObject.SetActive(true);
            }
            else
            {
                m_buttonPrev.gameObject.SetActive(false);
            }
            if (page < m_CardPackListPerPage.Count)
            {
                m_buttonNext.gameObject.SetActive(true);
            }
            else
            {
                m_buttonNext.gameObject.SetActive(false);
            }

            // With a single page there are no indicators to update.
            if (m_IndicaatorList.Count > 1)
                m_IndicaatorList[page - 1].value = true;

            // 登録済みのカード情報を適用
            RemoveCardObjFromGrid(gridLegendary);
            RemoveCardObjFromGrid(gridGold);
            RemoveCardObjFromGrid(gridSilver);
            RemoveCardObjFromGrid(gridBronze);

            if (m_Page_LoadedCard_Dictionary.ContainsKey(page)) // 登録済みの場合
            {
                CompleteLoadCard();
            }
            else if (IsLoading) // 裏でロード中なら
            {
                SetCenterLoading(true);
                labelLegendary.gameObject.SetActive(false);
                labelGold.gameObject.SetActive(false);
                labelSilver.gameObject.SetActive(false);
                labelBronze.gameObject.SetActive(false);
                while (IsLoading) yield return null;
                CompleteLoadCard();
            }
            else   // 新規ロード
            {
                yield return StartCoroutine(LoadCardList(page, CompleteLoadCard));
            }
        }

        /// <summary>
        /// Puts the current page's cards in the grids. When the current page is the last one loaded
        /// and pages remain, it prefetches the next page. For example, with 3 pages, viewing page 1
        /// loads page 2, and viewing page 2 then loads page 3.
        /// </summary>
        private void CompleteLoadCard()
        {
            AddCardObjToGrid(m_Page_LoadedCard_Dictionary[currentPage]);
            SetCenterLoading(false);

            if (m_Page_LoadedCard_Dictionary.Count < m_CardPackListPerPage.Count &&
                m_Page_LoadedCard_Dictionary.Count == currentPage && !IsLoading)
            {
                StartCoroutine(LoadCardList(currentPage + 1, () =>
                {
                    m_isInitLoadFinish = true;
                }));
            }
        }

        /// <summary>
        /// Restores the drag handler saved in Init, so CardDetailUI no longer calls into this
        /// destroyed view.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisposeEffect();
            m_cardDetailUI.OnDragCard = oldDragAction;
            oldDragAction = null;
        }

        /// <summary>
        /// Loads the leader skin effect asset group once; later calls return at once because of the
        /// finish flag.
        /// </summary>
        IEnumerator LoadEffect()
        {
            if (_isLoadEffectFinish)
            {
                yield break;
            }

            _loadEffectList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(FREE_PACK_LEADER_SKIN_EFFECT
                , Cute.ResourcesManager.AssetLoadPathType.Effect2D, false));
            yield return StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(_loadEffectList, () => {}, true));
            _isLoadEffectFinish = true;
        }

        /// <summary>
        /// Does nothing unless the effect group was loaded. Otherwise it unloads the group and
        /// removes the particle group.
        /// </summary>
        void DisposeEffect()
        {
            if (_loadEffectList.Count == 0)
            {
                return;
            }
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadEffectList);
            _loadEffectList.Clear();
            ReleaseParticleEffectGroup();
        }

        /// <summary>
        /// A cached page only runs the callback. Otherwise it asks the card manager to build the
        /// page's cards, polls until creation and assets are done, caches the result and prepares
        /// each card object.
        /// </summary>
        private IEnumerator LoadCardList(int page, Action callback = null)
        {
            if (m_Page_LoadedCard_Dictionary.ContainsKey(page))
            {
                callback.Call();
                yield break;
            }

            IsLoading = true;

            if (_specialEffectCardList.Count > 0)
            {
                yield return LoadEffect();
            }

            while (_isWaitingEffectMaterial)
            {
                yield return null;
            }

            // Card ids of the requested page, in the sorted order made by Init.
            var idList = m_CardPackListPerPage[page - 1].ConvertAll((conv) => { return conv.card_id; });
            yield return null;
            UIManager.GetInstance().CardLoadGachaPack(gameObject, idList, 24, true, 3000011);

            var cardManager = UIManager.GetInstance().getUIBase_CardManager();
            while (cardManager.getCreateEndFlag() == false || cardManager.isAssetAllReady == false)
            {
                yield return null;
            }

            // The created objects are read back from UIManager after the manager reports it is
            // done, not returned by CardLoadGachaPack.
            var cardObjList = UIManager.GetInstance().getCardList2DObjs();
            m_Page_LoadedCard_Dictionary.Add(page, cardObjList);
            m_CardPackList.AddRange(cardObjList);
            // The shared path list is copied and then cleared, so paths collected afterward belong
            // to later loads.
            m_LoadedAssetPathList.AddRange(Cute.Toolbox.ResourcesManager.CardListAssetPathList);
            Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();
            Cute.Toolbox.ResourcesManager.Card2DAssetPathList.Clear();

            for (int i = 0; i < cardObjList.Count; i++)
            {
                GameObject obj = cardObjList[i].CardObj;

                CardListTemplate clt = obj.GetComponent<CardListTemplate>();
                CharIdx charIndex = obj.GetComponent<CharIdx>();
                // Temp indexes keep counting across pages, so they match positions in
                // m_CardPackList.
                charIndex.SetTempIdx(m_cardTempIdx++);

                // Each card shows how many copies the pack held, from the counts built in Init.
                clt.SetNum(m_CardId_Num_Dictionary[cardObjList[i].ids]);
                // The collider matches the card texture size so the whole card takes the click
                // that opens its detail.
                obj.AddComponent<BoxCollider>().size = clt._cardTexture.localSize;

                UIEventListener.Get(obj).onClick = m_cardDetailUI.OnPushCardDetailOn;

                // New cards are parked in the pool at the origin until AddCardObjToGrid moves them
                // into a grid.
                obj.transform.parent = cardObjPool.transform;
                obj.transform.localPosition = Vector3.zero;

                obj.SetActive(false);
                obj.SetActive(true);
            }

            IsLoading = false;
            callback.Call();
        }

        /// <summary>
        /// The flag set here blocks Update and both page buttons while the overlay is shown.
        /// </summary>
        void SetCenterLoading(bool isVisible)
        {
            m_isCenterLoading = isVisible;
            if (isVisible)
            {
                UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
            }
            else
            {
                UIManager.GetInstance().closeInSceneCenterLoading(true, false);
            }
        }

        /// <summary>
        /// Ignored while loading with the overlay, before the first prefetch ends, once the dialog
        /// starts closing, or while a card detail is open.
        /// </summary>
        public void OnNextButton()
        {
            if (m_isCenterLoading)
            {
                return;
            }
            if (!m_isInitLoadFinish)
            {
                return;
            }
            if (IsDialogCloseStart == true)
            {
                return;
            }
            if (m_cardDetailUI.GetIsDetailOn())
            {
                return;
            }
            if (currentPage < m_CardPackListPerPage.Count)
            {
                // currentPage is advanced before the coroutine starts, and ViewCardList sets it
                // again to the same value.
                StartCoroutine(ViewCardList(++currentPage));
                GameMgr.GetIns().GetSoundMgr().PlaySe(Wizard.Se.TYPE.SYS_SLIDE_BTN);
            }
        }

        public void OnPrevButton()
        {
            if (m_isCenterLoading)
            {
                return;
            }
            if (!m_isInitLoadFinish)
            {
                return;
            }
            if (IsDialogCloseStart == true)
            {
                return;
            }
            if (m_cardDetailUI.GetIsDetailOn())
            {
                return;
            }
            if (currentPage > 1)
            {
                StartCoroutine(ViewCardList(--currentPage));
                GameMgr.GetIns().GetSoundMgr().PlaySe(Wizard.Se.TYPE.SYS_SLIDE_BTN);
            }
        }

        /// <summary>
        /// SortIDList orders the ids, and each id is mapped back to the first entry with that id.
        /// Init passes one entry per id, so the mapping is one to one.
        /// </summary>
        List<CardPack> SortCardList(List<CardPack> cardList)
        {
            List<int> idList = cardList.ConvertAll((conv) => { return conv.card_id; });
            idList = UIManager.GetInstance().getUIBase_CardManager().SortIDList(idList, CardMasterId.Default, false);

            cardList = idList.ConvertAll((conv) =>
            {
                return cardList.Find((find) =>
                {
                    return (find.card_id == conv);
                });
            });
            return cardList;
        }

        /// <summary>
        /// Walks the sorted list and counts rows. A row ends at a rarity change or when it exceeds
        /// that rarity's maximum. A third row starts a new page. For example, 10 legendaries then 3
        /// golds give rows of 8 and 2 legendaries on page 1, and the golds open page 2.
        /// </summary>
        void DividCardListEachPages(List<CardPack> cardPackList)
        {
            List<CardPack> tempList = new List<CardPack>();

            int currentRarity = cardPackList[0].rarity;
            int currentColumn = 1;
            int currentColumnIndex = 0;

            for (int i = 0; i < cardPackList.Count; i++)
            {
                // Rarities above 4 have no row maximum and are skipped.
                if (cardPackList[i].rarity > MAX_COLUMN_RARELITY.Length)
                    continue;
                currentColumnIndex++;

                if (currentRarity != cardPackList[i].rarity)
                {
                    currentColumn++;
                    currentColumnIndex = 1;
                    currentRarity = cardPackList[i].rarity;
                }
                else if (currentColumnIndex > MAX_COLUMN_RARELITY[currentRarity - 1])
                {
                    currentColumn++;
                    currentColumnIndex = 1;
                }

                if (currentColumn > MAX_ROW_IN_PAGE)
                {
                    currentColumn = 1;
                    m_CardPackListPerPage.Add(tempList);
                    tempList = new List<CardPack>();
                    tempList.Add(cardPackList[i]);
                }
                else
                {
                    tempList.Add(cardPackList[i]);
                }
            }
            if (tempList.Count > 0)
                m_CardPackListPerPage.Add(tempList);
        }

        /// <summary>
        /// Cards are moved back to the pool, not destroyed, so cached pages can be shown again.
        /// </summary>
        void RemoveCardObjFromGrid(UIGrid gridObj)
        {
            List<Transform> childList = gridObj.GetChildList();

            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].transform.parent = cardObjPool.transform;
                childList[i].transform.localPosition = Vector3.zero;
            }
        }

        private void ReleaseParticleEffectGroup()
        {
            if (_particleGroup == null)
            {
                return;
            }

            UIParticleEffectManager.Instance.Remove(_particleGroup);
            _particleGroup = null;
        }

        /// <summary>
        /// Clears the previous page's effects, then puts each card in its rarity's grid at scale
        /// 0.55 and adds the leader skin effect where needed. It then shows labels only for the
        /// rarities present and arranges the one or two rows.
        /// </summary>
        void AddCardObjToGrid(List<UIBase_CardManager.CardObjData> cardObjList)
        {
            bool hasBronze = false,
                hasSilver = false,
                hasGold = false,
                hasLegendary = false;

            foreach (var effect in _effectList)
            {
                Destroy(effect);
            }

            _effectList.Clear();
            ReleaseParticleEffectGroup();

            for (int index = 0; index < cardObjList.Count; ++index)
            {
                CardParameter cardParam = CardMaster.GetInstance(CardMaster.CardMasterId.Default)
                                                                    .GetCardParameterFromId(cardObjList[index].ids);
                GameObject obj = cardObjList[index].CardObj;

                // Rarities outside 1 to 4 fall through the switch and are left unplaced.
                switch (cardParam.Rarity)
                {
                    case 1:
                        hasBronze = true;
                        gridBronze.AddChild(obj.transform);
                        obj.transform.localScale = Vector3.one * CARD_SCALE;
                        break;
                    case 2:
                        hasSilver = true;
                        gridSilver.AddChild(obj.transform);
                        obj.transform.localScale = Vector3.one * CARD_SCALE;
                        break;
                    case 3:
                        hasGold = true;
                        gridGold.AddChild(obj.transform);
                        obj.transform.localScale = Vector3.one * CARD_SCALE;
                        break;
                    case 4:
                        hasLegendary = true;
                        gridLegendary.AddChild(obj.transform);
                        obj.transform.localScale = Vector3.one * CARD_SCALE;
                        break;
                }

                // The waiting flag stays set only when this card creates a new particle group, and
                // the effect's material callback clears it. The effect starts only if a group
                // exists.
                if (_specialEffectCardList.Contains(cardObjList[index].ids))
                {
                    _isWaitingEffectMaterial = true;
                    if (_particleGroup == null && UIParticleEffectManager.Instance != null)
                    {
                        _particleGroup = UIParticleEffectManager.Instance.CreateNewGroup(_particleTexture);
                    }
                    else
                    {
                        _isWaitingEffectMaterial = false;
                    }

                    Effect2dCreateParam effectParam = new Effect2dCreateParam();
                    effectParam.Parent = obj.gameObject;
                    effectParam.EffectName = FREE_PACK_LEADER_SKIN_EFFECT;
                    effectParam.InitActive = false;
                    effectParam.UnloadAssetList = _loadEffectList;
                    effectParam.MaterialSetEndCallback = () =>
                    {
                        _isWaitingEffectMaterial = false;
                    };

                    if (_particleGroup != null)
                    {
                        _particleGroup.StartEffect(effectParam);
                    }
                }

                // Shifts each card one unit along negative z relative to its grid position.
                obj.transform.localPosition += Vector3.back;

                if (GameMgr.GetIns().GetDataMgr().IsNewCard(cardObjList[index].ids) == true)
                {
                    obj.GetComponent<CardListTemplate>()._newLabel.transform.localPosition = NEW_LABEL_POSITION;
                }

                obj.SetActive(true);
            }

            var strTable = Data.SystemText;
            labelLegendary.gameObject.SetActive(hasLegendary);
            if (hasLegendary) labelLegendary.text = strTable.Get("Card_Rarity_0004");

            labelGold.gameObject.SetActive(hasGold);
            if (hasGold) labelGold.text = strTable.Get("Card_Rarity_0003");

            labelSilver.gameObject.SetActive(hasSilver);
            if (hasSilver) labelSilver.text = strTable.Get("Card_Rarity_0002");

            labelBronze.gameObject.SetActive(hasBronze);
            if (hasBronze) labelBronze.text = strTable.Get("Card_Rarity_0001");

            // A page holds at most two rarities. The highest one goes to row 1 and its grid is
            // kept in computeObj.
            UIGrid computeObj = null;
            if (hasLegendary)
            {
                parentLegendary.transform.parent = m_RarityParentRow1.transform;
                parentLegendary.transform.localPosition = Vector3.zero;
                computeObj = gridLegendary;
            }
            else if (hasGold)
            {
                parentGold.transform.parent = m_RarityParentRow1.transform;
                parentGold.transform.localPosition = Vector3.zero;
                computeObj = gridGold;
            }
            else if (hasSilver)
            {
                parentSilver.transform.parent = m_RarityParentRow1.transform;
                parentSilver.transform.localPosition = Vector3.zero;
                computeObj = gridSilver;
            }
            else
            {
                parentBronze.transform.parent = m_RarityParentRow1.transform;
                parentBronze.transform.localPosition = Vector3.zero;
                computeObj = gridBronze;
            }

            // With two rarities, the lower one moves to row 2 and both grids use
            // GRID_LOCAL_POSITION. For example, gold plus bronze puts gold in row 1 and bronze in
            // row 2. A single rarity uses GRID_ONLY_ONE_LOCAL_POSITION instead.
            if ((hasBronze && hasSilver) || (hasBronze && hasGold) || (hasBronze && hasLegendary))
            {
                parentBronze.transform.parent = m_RarityParentRow2.transform;
                parentBronze.transform.localPosition = Vector3.zero;

                computeObj.transform.localPosition = GRID_LOCAL_POSITION;
                gridBronze.transform.localPosition = GRID_LOCAL_POSITION;
            }
            else if ((hasSilver && hasGold) || (hasSilver && hasLegendary))
            {
                parentSilver.transform.parent = m_RarityParentRow2.transform;
                parentSilver.transform.localPosition = Vector3.zero;

                computeObj.transform.localPosition = GRID_LOCAL_POSITION;
                gridSilver.transform.localPosition = GRID_LOCAL_POSITION;
            }
            else if (hasGold && hasLegendary)
            {
                parentGold.transform.parent = m_RarityParentRow2.transform;
                parentGold.transform.localPosition = Vector3.zero;

                computeObj.transform.localPosition = GRID_LOCAL_POSITION;
                gridGold.transform.localPosition = GRID_LOCAL_POSITION;
            }
            else
            {
                computeObj.transform.localPosition = GRID_ONLY_ONE_LOCAL_POSITION;
            }
        }

        /// <summary>
        /// Binds a handler that plays a sound and opens the share dialog with a friend QR code for
        /// the player's viewer id. CheckEnableShareButton hides the button first.
        /// </summary>
        void SetShareButton(List<CardPack> cardPackList )
        {
            CheckEnableShareButton();
            m_btnShareObject.onClick.Clear();
            m_btnShareObject.onClick.Add(new EventDelegate(() => 
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Wizard.Se.TYPE.SYS_BTN_DECIDE);

                NgShareParams ngShareParams = new NgShareParams();
                ngShareParams.mQrType = Zenvalor.QRCodeMgr.QRType.Friend;
                ngShareParams.qrCodeUrlParams = new object[] { Wizard.PlayerStaticData.UserViewerID };

                // console_共有ガチャ
                ngShareParams.ShareConfigId = NgShareConfigTextId.GaCha;

                NgShareDialogMgr.getInstance().ShowShareDialog(ngShareParams);
            }));
        }
        void CheckEnableShareButton()
        {
            MonoUtils.SetActive(m_btnShareObject, false);
        }


        /// <summary>
        /// Steps through m_CardPackList using the open card's temp index. Only pages loaded so far
        /// can be reached, and at either end nothing happens.
        /// </summary>
        private void showPreCard(bool pre)
        {
            var currentGameObject = m_cardDetailUI.CardBaseGameObject;
            if (currentGameObject == null)
            {
                return;
            }
            var tempIdx = currentGameObject.GetComponent<CharIdx>().GetTempIdx();
            GameObject gameObj = null;

            // 前のカード表示
            if (pre)
            {
                if (tempIdx > 0)
                {
                    m_cardDetailUI.CloseDefault(false);
                    gameObj = m_CardPackList[--tempIdx].CardObj;
                }
            }
            // 次のカード表示
            else
            {
                if (tempIdx < m_CardPackList.Count - 1)
                {
                    m_cardDetailUI.CloseDefault(false);
                    gameObj = m_CardPackList[++tempIdx].CardObj;
                }
            }

            if (gameObj != null)
            {
                m_cardDetailUI.OnPushCardDetailOn(gameObj);
            }
        }

        /// <summary>
        /// A drag to the right of at least 70 shows the previous card, one to the left of at least
        /// 70 shows the next, and anything shorter is ignored.
        /// </summary>
        private void OnDragDetailCard(Vector2 dir)
        {
            if (dir.x >= FLICK_MARGIN)
            {
                showPreCard(true);
            }
            else if (dir.x <= -FLICK_MARGIN)
            {
                showPreCard(false);
            }
        }
    }
}
