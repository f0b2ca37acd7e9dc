/*
 * Runs a leader skin picker panel. It builds keyed skin entries from purchase series data and
 * master character data, splits them into an owned tab and an all tab, and pages them eight at a
 * time across three grids holding the previous, current and next page. The detail area shows the
 * chosen skin's picture, voice name and price, plus either a buy or a switch container. Init must
 * run first: it fetches purchase info, rebuilds the lists and preloads thumbnails, and only then
 * wires button listeners and picks a tab. Buying and switching send network tasks whose callbacks
 * rebuild the lists, page and UI, and previewing loads a 3D model or Spine rig under AnimateObj,
 * keeping at most one cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine;
using UnityEngine;
using Wizard;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;
using Wizard.UIFriend;

public class NtSkinSelectList : MonoBehaviour
{
    /// <summary>
    /// Parent of every preview root. It is hidden while purchase dialogs or the filter panel are
    /// open, and their close handlers show it again.
    /// </summary>
    public GameObject AnimateObj;
    public GameObject BtnCloseAnimate;
    /// <summary>
    /// Prefab instantiated by onClickBuy as the body of the dialog that offers crystal, rupy or
    /// ticket payment.
    /// </summary>
    [SerializeField] private GameObject _PrefabDialogSelectBuyMeans;
    [SerializeField] private PurchaseConfirm _PrefabDialogPurchaseConfirm;

    /// <summary>
    /// Raised right after a switch request is started, before its result arrives. In stage mode it
    /// is raised instead of sending any request.
    /// </summary>
    public Action OnChangingSkin;
    /// <summary>
    /// Raised after a successful switch task, once onSkinChangeSuccess has already rebuilt the
    /// lists and redrawn the panel.
    /// </summary>
    public Action<Cute.NetworkTask.ResultCode> OnSuccess_ChangeSkin;
    /// <summary>
    /// Handed to the network connect call as its error handler for both switch tasks.
    /// </summary>
    public Action<int> OnError_ChangeSkin;

    /// <summary>
    /// Every listed entry, keyed by skin ID string. In stage mode it also holds the "0" key and the
    /// random key. Add throws on a repeated key, so initSkinList clears it first and the master
    /// loop skips keys already present.
    /// </summary>
    private Dictionary<string, NtSkinItem> allSkinItemList = new Dictionary<string, NtSkinItem>();
    /// <summary>
    /// Subset of allSkinItemList shown on the owned tab: acquired skins plus the two stage mode
    /// entries.
    /// </summary>
    private Dictionary<string, NtSkinItem> getSkinItemList = new Dictionary<string, NtSkinItem>();
    /// <summary>
    /// Flat copy of the active tab's dictionary in enumeration order. Paging and the three grids
    /// index into this list.
    /// </summary>
    private List<NtSkinItem> curSkinItemList = new List<NtSkinItem>();

    private int classID;
    /// <summary>
    /// Skin shown in the detail area. Its skin_id locates the starting page and drives the voice,
    /// the preview and the buy or switch choice.
    /// </summary>
    private ClassCharacterMasterData curSkin;
    /// <summary>
    /// Purchase product for the selected skin, or null when no product matches. While it is null,
    /// updateUI shows no price and onClickBuy does nothing.
    /// </summary>
    private Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo curProductInfo;
    /// <summary>
    /// 0 selects the owned tab and anything else the all tab. initSkinList reapplies it so a
    /// rebuild keeps the tab.
    /// </summary>
    private int curTab;
    private int curPageNo;
    private int totalPageNo;
    /// <summary>
    /// Entries per grid page. Both page numbering and the grid slice offsets divide by this value.
    /// </summary>
    private int MAX_ITEM_PAGE = 8;
    /// <summary>
    /// Texture cache used by GetTexture, except in low battle quality, where GetTexture loads every
    /// time.
    /// </summary>
    private Dictionary<string, Texture> loadTexsDic = new Dictionary<string, Texture>();

    // Animation
    private Dictionary<string, GameObject> animateObjDic = new Dictionary<string, GameObject>();
    private List<string> animateObjList = new List<string>();
    /// <summary>
    /// Skin IDs for which updateUI hides the video button and drops the animating state.
    /// </summary>
    private List<int> banSkinIdAnimList = new List<int>();
    /// <summary>
    /// Preview asset paths recorded after each load. ClearLoadPrefab unloads them before the next
    /// preview load.
    /// </summary>
    private List<string> m_unLoadAssetList = new List<string>();

    public UIGrid gridPage1;
    public UIGrid gridPage2;
    public UIGrid gridPage3;
    public GameObject pageParent;
    public NtSkinSelectListItem itemPage1;
    public NtSkinSelectListItem itemPage2;
    public NtSkinSelectListItem itemPage3;
    public UILabel CurPage;
    public UISprite btnTab1;
    public UISprite btnTab2;
    public UITexture TexCurSkin;
    public UILabel TxtCurSkinName;
    public UISprite SpriteCurSkinIcon;
    public GameObject ContainerBuy;
    public GameObject ContainerChange;
    public UILabel TxtCVName;
    public UILabel TxtMoney;
    public UILabel TxtDiamond;
    public UILabel TxtFree;
    public GameObject BtnBuy;
    public GameObject BtnSwitch;
    public GameObject BtnPrePage;
    public GameObject BtnNextPage;
    public GameObject BtnDragPage;
    public GameObject BtnSound;
    public GameObject BtnVedio;

    /// <summary>
    /// True while a page slide tween runs. A second click during the slide redraws first so the
    /// grids match the already advanced page number.
    /// </summary>
    private bool switchingPage = false;
    /// <summary>
    /// Limits a drag to one page turn. onDragPageEnd clears it so the next drag can turn again.
    /// </summary>
    private bool dragingPage = false;

    [SerializeField] private GameObject _anchorObj;

    // friend line message skin 用
    public static bool isShowFriendChatSkin = false;
    private int chatSkinId = 0;
    [SerializeField] private GameObject btnFilter;
    /// <summary>
    /// Class filter bitmask with bit class_id per class, where 1 means no filter. For example, flag
    /// 12 (4|8) keeps class 2 and class 3 skins plus all-class skins.
    /// </summary>
    private int SkinFilterFlag = 1;

    //選択肢一覧
    [HideInInspector] public int SkinShowType = 0;//選択肢を開いたきっかけ 0:通常 2:ステージ演出
    /// <summary>
    /// ID of the entry last clicked. In stage mode it can be 0 or the random key, so it can differ
    /// from curSkin.skin_id.
    /// </summary>
    [HideInInspector] public int CurSkinID = 0;
    [HideInInspector] public int CurUseSkinID = 0;//カード一覧画面で編成されているスキンID

    public GameObject animateBG;

    private bool IsAnimating = false;
    /// <summary>
    /// Emotion for the next voice or preview. onClickVedio resets it to NULL after each preview, so
    /// pressing the sound button alone advances the emotion cycle.
    /// </summary>
    ClassCharaPrm.EmotionType emotionType;
    /// <summary>
    /// Position in the nine-emotion cycle of GetRandomMotion. ChangeCurSkin resets it to 0 when a
    /// different skin is picked.
    /// </summary>
    int animateIndex = 0;
    /// <summary>
    /// Number of preview roots kept alive. Loading one more evicts and destroys the oldest.
    /// </summary>
    private const int ANIMATE_OBJ_LIMIT = 1;
    /// <summary>
    /// Dialog set by ResortDepth. The purchase cost check closes it through one of its callbacks.
    /// </summary>
    private DialogBase m_parent;

    /// <summary>
    /// Acquired, usable skins of this class or of all classes. They are the candidates offered by
    /// the random skin dialog.
    /// </summary>
    private List<ClassCharacterMasterData> _usableSkinList;

    /// <summary>
    /// スキン演出表示タイプ:すでに選んでいるスキンIDリスト
    /// </summary>
    public List<int> selectRandomSkinIdList;

    /// <summary>
    /// In stage mode, initSkinList and Init read the deck's current skin from this, so stage mode
    /// needs it set.
    /// </summary>
    private DeckData _deckData;

    /// <summary>
    /// A load that returns null is not cached, so the next call for the same path tries again. In
    /// low battle quality every call loads and nothing is kept.
    /// </summary>
    public Texture GetTexture(string path)
    {
        if (Cute.Toolbox.QualityManager.IsLowBattleQuality())
            return Cute.Toolbox.ResourcesManager.LoadObject(path) as Texture;

        if (!loadTexsDic.ContainsKey(path))
        {
            UnityEngine.Object text = Cute.Toolbox.ResourcesManager.LoadObject(path);
            if (text == null)
            {
                return null;
            }
            loadTexsDic.Add(path, text as Texture);
        }
        return loadTexsDic[path];
    }

    public bool IsShowChatSkin()
    {
       return isShowFriendChatSkin;
    }

    public int GetChatSkinId()
    {
        return chatSkinId;
    }

    /// <summary>
    /// In chat mode curSkin comes from SkinId. In stage mode (showType 2) it is the class default
    /// for 0, the deck's current skin for the random key, and otherwise that skin. Other modes use
    /// the class's current skin and overwrite both ID fields with it.
    /// </summary>
    public void Init(int _classId, bool _isShowFriendChatSkin = false, bool ownTab = true, int SkinId = 0, int showType = 0, DeckData deckData = null)
    {
        _deckData = deckData;
        classID = _classId;
        isShowFriendChatSkin = _isShowFriendChatSkin;
        chatSkinId = SkinId;

        SkinShowType = showType;
        CurSkinID = SkinId;
        CurUseSkinID = SkinId;
        if (isShowFriendChatSkin)
        {
            curSkin = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(chatSkinId);
            // The filter button is shown only in chat mode, because only chat mode applies
            // SkinFilterFlag when building the lists.
            btnFilter.SetActive(true);
            UIEventListener.Get(btnFilter).onClick = OnFilterClick;
            Friend.instance.onFilterOutterUpdate = null;
            // Friend filter changes now reach OnFilterUpdate on this panel, replacing the
            // previously assigned handler.
            Friend.instance.onFilterOutterUpdate = OnFilterUpdate;
        }
        else
        {
            if (showType == 2)
            {
                if (SkinId == 0)
                {
                    curSkin = GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classID);
                }
                else if (SkinId == NtDeckDetailDialog.NT_SKIN_SELECTED_RANDOM_KEY)
                {
                    // The random key stands for the deck's current pick, so the deck must be
                    // supplied for this branch.
                    curSkin = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(_deckData.GetSkinId(false));
                }
                else
                {
                    curSkin = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(SkinId);
                }

                // Removing before adding keeps a repeated Init from registering
                // onSkinChangeSuccess twice. OnDestroy removes it under the same showType 2
                // condition.
                EventDispatcher.RemoveListener(EventName.SkinChangeUpdate, onSkinChangeSuccess);
                EventDispatcher.AddListener(EventName.SkinChangeUpdate, onSkinChangeSuccess);
            }
            else
            {
                curSkin = GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classID);
                // Outside stage and chat modes the SkinId argument is ignored, and the class's
                // current skin becomes both the selected and the in-use ID.
                CurSkinID = curSkin.skin_id;
                CurUseSkinID = curSkin.skin_id;
            }

            btnFilter.SetActive(false);
        }

        var skinPurchaseInfoTask = new Wizard.SkinPurchaseInfoTask();
        // The list build, preload and first draw all run inside this task's completion callback,
        // so initSkinList reads the purchase series only after the task finishes.
        Cute.Toolbox.NetworkManager.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(skinPurchaseInfoTask, (a) =>
        {
            // The loading indicator stays up while the thumbnails preload and is closed only after
            // the first tab is drawn.
            UIManager.GetInstance().createInSceneCenterLoading(false);
            initSkinList();
            loadAllPage(() =>
            {
                // Listeners are wired only after the preload, so page and tab buttons cannot act
                // before thumbnails exist.
                initEventListener();
                // OnSwitchTab also runs initPage and updateUI, so this call produces the first
                // full draw.
                if (ownTab)
                    OnSwitchTab(btnTab1.gameObject);
                else
                    OnSwitchTab(btnTab2.gameObject);
                UIManager.GetInstance().closeInSceneCenterLoading();
            });
        }));
    }

    /// <summary>
    /// 現在設定しているデッキデータをセットする.
    /// ゲーム画面から選択肢を開く時用.
    /// </summary>
    /// <param name="deckData"></param>
    public void setDeckData(DeckData deckData)
    {
        _deckData = deckData;
    }

    /// <summary>
    /// Rebuilds both dictionaries from three sources in order: stage mode entries first, then
    /// purchasable products, then acquired master skins that no product covers. The order of
    /// insertion sets the display order. It also sets curProductInfo when a product matches curSkin
    /// and ends by recomputing the active tab list.
    /// </summary>
    void initSkinList()
    {
        if (_usableSkinList != null) _usableSkinList.Clear();
        if (selectRandomSkinIdList != null) selectRandomSkinIdList.Clear();
        _usableSkinList = Wizard.Data.Master.ClassCharacterList
            .Where(x => x.is_usable && x.IsAcquired && (x.class_id == classID || x.all))
            .ToList();

        // Stage mode copies the deck's random pick list and replaces its 0 entry with the class's
        // current skin ID, then sorts. For example, [20, 0] with class skin 10 becomes [20, 10]
        // and then [10, 20].
        if (SkinShowType == 2)
        {
            if (_deckData != null)
            {
                selectRandomSkinIdList = new List<int>(_deckData.SelectRandomSkinIdList);
            }
            else
            {
                selectRandomSkinIdList = new List<int>();
            }
            if (selectRandomSkinIdList.Contains(0))
            {
                selectRandomSkinIdList.Remove(0);
                selectRandomSkinIdList.Add(GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classID).skin_id); 
                selectRandomSkinIdList.Sort();
            }
        }

        allSkinItemList.Clear();
        getSkinItemList.Clear();
        // The loops below work on a copy of the global series list.
        List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinSeriesPurchaseInfo> seriesList = new List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinSeriesPurchaseInfo>(Wizard.Data.SkinPurchaseInfo.seriesList);
        Cute.ResourcesManager rm = Cute.Toolbox.ResourcesManager;
        Cute.ResourcesManager.AssetLoadPathType assetLoadPathType = Cute.ResourcesManager.AssetLoadPathType.ClassCharaSkinThumbnail;

        // ステージ演出の場合は「変更しない」の項目を表示させる
        if (SkinShowType == 2)
        {
            ClassCharacterMasterData CharaData = GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classID);
            string skinIdStr = CharaData.skin_id.ToString();
            var skinItem = new NtSkinItem("0", rm.GetAssetTypePath(skinIdStr, assetLoadPathType, false), rm.GetAssetTypePath(skinIdStr, assetLoadPathType), CharaData, null);
            allSkinItemList.Add("0", skinItem);
            getSkinItemList.Add("0", skinItem);

            // 選択肢を開いた時に編成されているスキンIDの項目を表示させる
            ClassCharacterMasterData defaultCharaData = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(_deckData.GetSkinId(false));
            string defaultSkinIdStr = defaultCharaData.skin_id.ToString();
            string randomKeyStr = NtDeckDetailDialog.NT_SKIN_SELECTED_RANDOM_KEY.ToString();
            var defaultSkinItem = new NtSkinItem(randomKeyStr, rm.GetAssetTypePath(defaultSkinIdStr, assetLoadPathType, false), rm.GetAssetTypePath(defaultSkinIdStr, assetLoadPathType), defaultCharaData, null);
            allSkinItemList.Add(randomKeyStr, defaultSkinItem);
            getSkinItemList.Add(randomKeyStr, defaultSkinItem);
        }

        // Product loop. Each product whose skin passes the mode filter becomes an entry on the all
        // tab, and acquired ones also go on the owned tab.
        for (int i = 0; i < seriesList.Count; i++)
        {
            List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo> productList = seriesList[i].productList;

            for (int j = 0; j < productList.Count; j++)
            {
                Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo productInfo = productList[j];

                ClassCharacterMasterData charaData = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(productInfo.leader_skin_id);

                // Chat mode lists usable skins of any class, narrowed by the class filter unless
                // the flag is 1.
                if (isShowFriendChatSkin)
                {
                    if (!charaData.is_usable)
                        continue;

                    //クラスフィルター
                    if (SkinFilterFlag != 1)
                    {
                        int NeededClassFlag = (1 << charaData.class_id);
                        if (!charaData.all && (SkinFilterFlag & NeededClassFlag) == 0)
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // Normal mode keeps all-class skins even when they are not usable. Class skins
                    // must be usable and belong to this class.
                    if (!charaData.all && (!charaData.is_usable || charaData.class_id != classID))
                        continue;
                }

                string skinIdStr = charaData.skin_id.ToString();
                var skinItem = new NtSkinItem(skinIdStr, rm.GetAssetTypePath(skinIdStr, assetLoadPathType, false), rm.GetAssetTypePath(skinIdStr, assetLoadPathType), charaData, productInfo);
                allSkinItemList.Add(skinIdStr, skinItem);
                if (charaData.IsAcquired)
                    getSkinItemList.Add(skinIdStr, skinItem);

                // Product matching the selected skin, used for price display and purchase.
                if (productInfo.leader_skin_id == curSkin.skin_id)
                {
                    curProductInfo = productInfo;
                }
            }
        }

        // Master loop. It adds acquired, usable skins that are not sold as products, so they
        // appear on both tabs. The ContainsKey checks avoid a duplicate Add for skins already
        // added from products.
        for (int i = 0; i < Wizard.Data.Master.ClassCharacterList.Count; i++)
        {
            ClassCharacterMasterData charaData = Wizard.Data.Master.ClassCharacterList[i];
            string skinIdStr = charaData.skin_id.ToString();
            if (isShowFriendChatSkin)
            {
                if (!charaData.is_usable || !charaData.IsAcquired || allSkinItemList.ContainsKey(skinIdStr))
                    continue;

                //クラスフィルター
                if (SkinFilterFlag != 1)
                {
                    int NeededClassFlag = (1 << charaData.class_id);
                    if (!charaData.all && (SkinFilterFlag & NeededClassFlag) == 0)
                    {
                        continue;
                    }
                }
            }
            else
            {
                if (!charaData.is_usable || (!charaData.all && charaData.class_id != classID) || !charaData.IsAcquired || allSkinItemList.ContainsKey(skinIdStr))
                    continue;
            }
            
            var skinItem = new NtSkinItem(skinIdStr, rm.GetAssetTypePath(skinIdStr, assetLoadPathType, false), rm.GetAssetTypePath(skinIdStr, assetLoadPathType), charaData, null);
            allSkinItemList.Add(skinIdStr, skinItem);
            getSkinItemList.Add(skinIdStr, skinItem);
        }

        // Rebuilding the dictionaries does not refresh the flat list, so the current tab is
        // reapplied here.
        setTab(curTab);
    }

    /// <summary>
    /// Scans the active tab for the entry whose key parses to CurSkinID and takes its character
    /// data, with the last match winning. If nothing matches, curSkin stays unchanged. The parse
    /// works on the "0" and random keys because they are numeric strings too.
    /// </summary>
    void updateCurSkinInfo()
    {
        var count = curSkinItemList.Count;
        for (int i = 0; i < count; i++)
        {
            NtSkinItem item = curSkinItemList[i];
            if (CurSkinID == int.Parse(item.SkinID))
            {
                curSkin = item.CharaPrm;
            }
        }
    }

    /// <summary>
    /// Used after a successful switch and for SkinChangeUpdate events. It re-selects curSkin,
    /// rebuilds the lists, moves to curSkin's page and redraws. A running preview is restarted for
    /// the new selection.
    /// </summary>
    void onSkinChangeSuccess()
    {
        updateCurSkinInfo();
        initSkinList();
        initPage();
        updateUI();
        if (IsAnimating)
        {
            onClickCloseAnimate(null);
            onClickVedio(null);
        }
    }

    void initEventListener()
    {
        UIEventListener.Get(btnTab1.gameObject).onClick = onClickSwitchTab;
        UIEventListener.Get(btnTab2.gameObject).onClick = onClickSwitchTab;
        UIEventListener.Get(BtnPrePage).onClick = onClickPrevPage;
        UIEventListener.Get(BtnNextPage).onClick = onClickNextPage;
        UIEventListener.Get(BtnDragPage).onDrag = onDragPage;
        UIEventListener.Get(BtnDragPage).onDragEnd = onDragPageEnd;
        UIEventListener.Get(BtnSound).onClick = onClickSound;
        UIEventListener.Get(BtnVedio).onClick = onClickAnimate;
        UIEventListener.Get(BtnBuy).onClick = onClickBuy;
        UIEventListener.Get(BtnSwitch).onClick = onClickSwitch;
        UIEventListener.Get(BtnCloseAnimate).onClick = onClickCloseAnimate;
    }

    /// <summary>
    /// Starts on the page holding the first entry keyed by curSkin's ID, or page 1 if there is
    /// none. Index 17 gives 17/8+1 = 3. The page count rounds up: 17 entries give 2+1 = 3 pages, 16
    /// give 2 and 0 give 0.
    /// </summary>
    void initPage()
    {
        curPageNo = 1;
        for (int i = 0; i < curSkinItemList.Count; i++)
        {
            if (curSkinItemList[i].SkinID.Equals(curSkin.skin_id.ToString()))
            {
                curPageNo = i / MAX_ITEM_PAGE + 1;
                break;
            }
        }
        totalPageNo = (curSkinItemList.Count / MAX_ITEM_PAGE) + Math.Min(1, curSkinItemList.Count % MAX_ITEM_PAGE);
        // With one page or none, the arrows are hidden. The click handlers also refuse to turn the
        // page.
        if (totalPageNo > 1)
        {
            BtnPrePage.SetActive(true);
            BtnNextPage.SetActive(true);
        }
        else
        {
            BtnPrePage.SetActive(false);
            BtnNextPage.SetActive(false);
        }
    }

    /// <summary>
    /// Preloads each entry's thumbnail plus the mask texture and material that Spine previews use.
    /// The callback runs when the whole group has loaded.
    /// </summary>
    void loadAllPage(Action callback = null)
    {
        List<string> pathList = new List<string>();
        foreach (var key in allSkinItemList.Keys)
        {
            pathList.Add(allSkinItemList[key].LoadTexPath);
        }
        pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath("nt_friend_live_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture, false));
        pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath("mt_encampment_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaMaterial, false));

        Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(pathList, callback);
    }

    /// <summary>
    /// Adds the parent's panel depth to the grid panel and the preview close panel, and stores the
    /// parent for later closing.
    /// </summary>
    public void ResortDepth(DialogBase parent)
    {
        m_parent = parent;
        gridPage1.GetComponentInParent<UIPanel>().depth += parent.GetPanelDepth();
        BtnCloseAnimate.transform.parent.GetComponent<UIPanel>().depth += parent.GetPanelDepth();
    }

    /// <summary>
    /// Redraws the detail area, then fills the three grids. Grid 1 holds the previous page, grid 2
    /// the current one and grid 3 the next one, each wrapping around the list ends.
    /// </summary>
    public void updateUI()
    {
        CurPage.text = curPageNo.ToString() + "/" + totalPageNo.ToString();
        Cute.ResourcesManager.AssetLoadPathType assetLoadPathType = Cute.ResourcesManager.AssetLoadPathType.ClassCharaSkinThumbnail;
        string skinPathStr = Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), assetLoadPathType);

        TexCurSkin.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(skinPathStr) as Texture;
        TxtCurSkinName.text = curSkin.chara_name;
        if (curSkin.all)
        {
            ClassCharaPrm.SetClassLabelSetting(TxtCurSkinName, CardBasePrm.ClanType.SHADOW);
        }
        else
        {
            ClassCharaPrm.SetClassLabelSetting(TxtCurSkinName, curSkin.ClassColorId);
        }
        SpriteCurSkinIcon.spriteName = ClassCharaPrm.GetIconSpriteName(curSkin.clan);



        // A banned skin cannot stay in the animating state, so the flag is dropped and the video
        // button is reset to its normal look.
        if (banSkinIdAnimList.Contains(curSkin.skin_id))
        {
            IsAnimating = false;
            BtnVedio.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true); ;
        }

        if (IsAnimating)
        {
            TexCurSkin.gameObject.SetActive(false);
        }
        else
        {
            TexCurSkin.gameObject.SetActive(true);
        }

        // All price labels start hidden and are shown again below only from curProductInfo.
        TxtDiamond.gameObject.SetActive(false);
        TxtMoney.gameObject.SetActive(false);
        TxtFree.gameObject.SetActive(false);

        IDictionary<int, ZenvalorSkinData> skinDataDic = Wizard.Data.Master.SkinDataDic;
        IDictionary<string, string> LeaderSkinProductTextDic = Wizard.Data.Master.LeaderSkinProductTextDic;
        // The voice name uses the product text for the cv name when one exists, else the raw cv
        // name. The sound button hides when the result is empty, and the video button depends on
        // the player setting and the ban list.
        if (skinDataDic.ContainsKey(curSkin.skin_id))
        {
            string cvName = skinDataDic[curSkin.skin_id].cv_name;
            string skinName = LeaderSkinProductTextDic.ContainsKey(cvName) ? LeaderSkinProductTextDic[cvName] : cvName;
            TxtCVName.text = skinName;

            if (string.IsNullOrEmpty(skinName))
            {
                BtnSound.SetActive(false);
            }
            else
            {
                BtnSound.SetActive(true);
            }

            if (PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SHOW_LEADER_ANIMATION))
            {
                BtnVedio.SetActive(true);
            }
            else
            {
                BtnVedio.SetActive(false);
            }
            if (banSkinIdAnimList.Contains(curSkin.skin_id))
            {
                BtnVedio.SetActive(false);
            }
        }
        else
        {
            TxtCVName.text = string.Empty;
            BtnSound.SetActive(false);
            BtnVedio.SetActive(false);
        }

        // Free products show only the free text. Paid ones show a crystal label and a rupy label,
        // each only when that cost has a value, so both can be shown.
        if (curProductInfo != null)
        {
            var systemText = Wizard.Data.SystemText;

            Wizard.ShopCommonSaleInfo saleInfo = curProductInfo.saleInfo;
            if (saleInfo.isFree)
            {
                TxtFree.gameObject.SetActive(true);
                TxtFree.text = systemText.Get("Shop_0103");
            }
            else
            {
                if (saleInfo.costCrystal.HasValue)
                {
                    TxtDiamond.gameObject.SetActive(true);
                    TxtDiamond.text = systemText.Get("Shop_0112", saleInfo.costCrystal.Value.ToString());
                }
                if (saleInfo.costRupy.HasValue)
                {
                    TxtMoney.gameObject.SetActive(true);
                    TxtMoney.text = systemText.Get("Shop_0113", saleInfo.costRupy.Value.ToString());
                }
            }
        }

        // Owned skins show the switch container and unowned ones the buy container.
        if (curSkin.IsAcquired)
        {
            ContainerChange.SetActive(true);
            ContainerBuy.SetActive(false);
        }
        else
        {
            ContainerBuy.SetActive(true);
            ContainerChange.SetActive(false);
        }

        // Every existing child is hidden first. The fill loop reactivates only the ones it uses,
        // and leftover children stay hidden.
        int count1 = gridPage1.transform.childCount;
        for (int i = 0; i < count1; i++)
        {
            gridPage1.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Previous page start. On page 1 it is negative and wraps to the start of the last page:
        // with 19 entries, 19 - (19 % 8) = 16, so entries 16 to 18 are shown.
        int index = (curPageNo - 2) * MAX_ITEM_PAGE;
        if (index < 0)
        {
            index = curSkinItemList.Count - (curSkinItemList.Count % MAX_ITEM_PAGE == 0 ? MAX_ITEM_PAGE : curSkinItemList.Count % MAX_ITEM_PAGE);
        }
        // The index >= 0 test covers an empty list, where the wrap gives 0 - 8 = -8 and nothing is
        // drawn.
        for (int i = 0; i < MAX_ITEM_PAGE && index < curSkinItemList.Count && index >= 0; i++, index++)
        {
            NtSkinSelectListItem skinItem;
            // Existing children are reused, and the template is cloned only when the page needs
            // more items than the grid has.
            if (i < count1)
                skinItem = gridPage1.transform.GetChild(i).GetComponent<NtSkinSelectListItem>();
            else
                skinItem = NGUITools.AddChild(gridPage1.gameObject, itemPage1.gameObject).GetComponent<NtSkinSelectListItem>();
            skinItem.gameObject.SetActive(true);
            skinItem.Init( this );
            skinItem.UpdateUI(curSkinItemList[index], CurSkinID, classID, ChangeCurSkin, onDragPage, onDragPageEnd);
        }
        gridPage1.Reposition();

        int count2 = gridPage2.transform.childCount;
        for (int i = 0; i < count2; i++)
        {
            gridPage2.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The current page's slice, for example entries 8 to 15 on page 2.
        index = (curPageNo - 1) * MAX_ITEM_PAGE;
        for (int i = 0; i < MAX_ITEM_PAGE && index < curSkinItemList.Count; i++, index++)
        {
            NtSkinSelectListItem skinItem;
            if (i < count2)
                skinItem = gridPage2.transform.GetChild(i).GetComponent<NtSkinSelectListItem>();
            else
                skinItem = NGUITools.AddChild(gridPage2.gameObject, itemPage2.gameObject).GetComponent<NtSkinSelectListItem>();
            skinItem.gameObject.SetActive(true);
            skinItem.Init( this );
            skinItem.UpdateUI(curSkinItemList[index], CurSkinID, classID, ChangeCurSkin, onDragPage, onDragPageEnd);
        }
        gridPage2.Reposition();

        int count3 = gridPage3.transform.childCount;
        for (int i = 0; i < count3; i++)
        {
            gridPage3.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Next page start, wrapping to the first page past the end. With 19 entries on page 3, 24
        // >= 19 gives index 0.
        index = curPageNo * MAX_ITEM_PAGE;
        if (index >= curSkinItemList.Count)
        {
            index = 0;
        }
        for (int i = 0; i < MAX_ITEM_PAGE && index < curSkinItemList.Count; i++, index++)
        {
            NtSkinSelectListItem skinItem;
            if (i < count3)
                skinItem = gridPage3.transform.GetChild(i).GetComponent<NtSkinSelectListItem>();
            else
                skinItem = NGUITools.AddChild(gridPage3.gameObject, itemPage3.gameObject).GetComponent<NtSkinSelectListItem>();
            skinItem.gameObject.SetActive(true);
            skinItem.Init( this );
            skinItem.UpdateUI(curSkinItemList[index], CurSkinID, classID, ChangeCurSkin, onDragPage, onDragPageEnd);
        }
        gridPage3.Reposition();
    }

    /// <summary>
    /// Copies the chosen dictionary into the flat list. It does not recompute pages or redraw, so
    /// callers follow it with initPage and updateUI.
    /// </summary>
    private void setTab(int index)
    {
        curTab = index;
        curSkinItemList.Clear();
        if (index == 0)
        {
            foreach (var key in getSkinItemList.Keys)
            {
                curSkinItemList.Add(getSkinItemList[key]);
            }
        }
        else
        {
            foreach (var key in allSkinItemList.Keys)
            {
                curSkinItemList.Add(allSkinItemList[key]);
            }
        }
    }

    void onClickSwitchTab(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SWITCH_MENU);
        OnSwitchTab(btn);
    }

    /// <summary>
    /// Any button other than tab 1 selects the all tab. The sprites are swapped to mark the active
    /// tab.
    /// </summary>
    void OnSwitchTab(GameObject btn)
    {
        if (btnTab1.gameObject == btn)
        {
            setTab(0);
            btnTab1.spriteName = "pilltab_02_left_on";
            btnTab2.spriteName = "pilltab_02_right_off";
        }
        else
        {
            setTab(1);
            btnTab1.spriteName = "pilltab_02_left_off";
            btnTab2.spriteName = "pilltab_02_right_on";
        }
        initPage();
        updateUI();
        ClearGC();
    }

    /// <summary>
    /// The page number wraps from 1 to the last page. The grids are not redrawn until the tween
    /// ends, so the slide moves grid 1, which still holds the new current page, into view. Then the
    /// position snaps back and updateUI reassigns the grids around the new page.
    /// </summary>
    void onClickPrevPage(GameObject btn)
    {
        if (totalPageNo <= 1)
            return;
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);
        curPageNo--;
        if (curPageNo <= 0)
        {
            curPageNo = totalPageNo;
        }
        if (switchingPage)
            updateUI();
        switchingPage = true;
        pageParent.transform.localPosition = Vector3.zero;
        // The offset used for the previous page slide. The next page slide uses its own offset of
        // -649.
        TweenPosition.Begin(pageParent, 0.3f, new Vector3(646, 0, 0)).SetOnFinished(() =>
        {
            switchingPage = false;
            pageParent.transform.localPosition = Vector3.zero;
            updateUI();
        });
        ClearGC();
    }

    /// <summary>
    /// Mirror of onClickPrevPage. The number wraps from the last page to 1, and the slide reveals
    /// grid 3, which holds the new current page until the final redraw.
    /// </summary>
    void onClickNextPage(GameObject btn)
    {
        if (totalPageNo <= 1)
            return;
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);
        curPageNo++;
        if (curPageNo > totalPageNo)
        {
            curPageNo = 1;
        }
        if (switchingPage)
            updateUI();
        switchingPage = true;
        pageParent.transform.localPosition = Vector3.zero;
        TweenPosition.Begin(pageParent, 0.3f, new Vector3(-649, 0, 0)).SetOnFinished(() =>
        {
            switchingPage = false;
            pageParent.transform.localPosition = Vector3.zero;
            updateUI();
        });
        ClearGC();
    }

    /// <summary>
    /// Only the first drag event of a gesture turns a page. A leftward drag (negative x) goes to
    /// the next page and any other drag to the previous one.
    /// </summary>
    void onDragPage(GameObject btn, Vector2 delta)
    {
        if (!dragingPage)
        {
            dragingPage = true;
            if (delta.x < 0)
                onClickNextPage(null);
            else
                onClickPrevPage(null);
        }
    }

    void onDragPageEnd(GameObject btn)
    {
        dragingPage = false;
    }

    /// <summary>
    /// Uses the emotion that onClickVedio already chose. When none is set, it advances the cycle,
    /// so repeated presses walk through the skin's voices.
    /// </summary>
    void onClickSound(GameObject btn)
    {
        if (emotionType == ClassCharaPrm.EmotionType.NULL)
        {
            emotionType = GetRandomMotion();
        }

        List<string> CardPathList = Cute.Toolbox.ResourcesManager.CardListAssetPathList;
        GameMgr.GetIns().GetSoundMgr().PlayVoice(emotionType, curSkin.skin_id, CardPathList);
    }

    /// <summary>
    /// Opens a payment dialog for curProductInfo and hides the preview while the dialog is open.
    /// Free products get a single OK button that buys at once. Paid products pass crystal, rupy and
    /// ticket actions to the buy dialog, and each opens a confirm popup whose confirm sends the
    /// purchase and then refreshes.
    /// </summary>
    void onClickBuy(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        if (curProductInfo == null)
            return;
        // Set when crystal or rupy is chosen, so closing the payment dialog does not show the
        // preview again. The confirm popup's own close handler shows it instead.
        bool isPushBtn = false;
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
        dialog.SetSize(DialogBase.Size.M);
        dialog.SetTitleLabel(Data.SystemText.Get("Dia_BuySkin_002_Title"));
        dialog.SetReturnMsg(null, "", "", "", "", "");
        dialog.SetPanelDepth(500, false);

        AnimateObj.SetActive(false);
        ClassSkinSelectBuyMeansDialog buyDialog = GameObject.Instantiate(_PrefabDialogSelectBuyMeans).GetComponent<ClassSkinSelectBuyMeansDialog>();
        dialog.SetObj(buyDialog.gameObject);
        dialog.OnClose = () =>
        {
            if (!isPushBtn)
            {
                AnimateObj.SetActive(true);
            }
        };

        Action rupyAct = null;
        Action diamondAct = null;
        Action buyAct = null;

        // A free product needs no confirm popup: pushing the only button sends the purchase task.
        if(curProductInfo.saleInfo.isFree)
        {
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetButtonText(Data.SystemText.Get("Shop_0082"), null, null, null);
            dialog.onPushButton1 = () =>
            {
                var task = new Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinBuySingleTask();
                task.SetParameter(curProductInfo.product_id, Wizard.ShopCommonUtility.SalesType.free);

                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) =>
                {
                    // After the purchase succeeds, leader skin info is fetched with its error
                    // popups suppressed. The lists are rebuilt in that task's callback, so the new
                    // ownership moves the skin to the owned tab and swaps buy for switch.
                    var leaderSkinTask = new Wizard.LeaderSkinInfoTask();
                    leaderSkinTask.SetParameter();
                    leaderSkinTask.SkipCuteTimeOutPopup();
                    leaderSkinTask.SkipCuteHttpStatusErrorPopup();
                    leaderSkinTask.SkipAllCuteResultCodeCheckErrorPopup();
                    StartCoroutine(Cute.Toolbox.NetworkManager.Connect(leaderSkinTask, (code) =>
                    {
                        initSkinList();
                        initPage();
                        updateUI();
                    }));

                }, (resultCode) =>
                {
                }));
            };
        }
        else
        {
            dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);

            // The confirm popup is created only when IsHaveEnoughCost returns true. Of its three
            // callbacks, the first hides the preview, the second shows it again when it still
            // exists, and the third closes the parent dialog set by ResortDepth.
            diamondAct = () =>
            {
                isPushBtn = true;
                if (Wizard.ShopCommonUtility.IsHaveEnoughCost(curProductInfo.saleInfo, Wizard.ShopCommonUtility.SalesType.crystal,
                    () =>
                    {
                        AnimateObj.SetActive(false);
                    },
                    () =>
                    {
                        if (AnimateObj != null)
                        {
                            AnimateObj.SetActive(true);
                        }
                    },
                    () =>
                    {
                        // 親ダイアログを閉じる
                        m_parent.Close();
                    }))
                {
                    AnimateObj.SetActive(false);
                    // Confirming sends the single purchase with the crystal sales type, followed
                    // by the same leader skin refresh as the free path.
                    var confirmDialog = Wizard.ShopCommonUtility.CreatePurchaseConfirmPopup(curProductInfo.saleInfo, Wizard.ShopCommonUtility.SalesType.crystal, _PrefabDialogPurchaseConfirm, () =>
                        {
                            var task = new Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinBuySingleTask();
                            task.SetParameter(curProductInfo.product_id, Wizard.ShopCommonUtility.SalesType.crystal);

                            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) =>
                            {
                                var leaderSkinTask = new Wizard.LeaderSkinInfoTask();
                                leaderSkinTask.SetParameter();
                                leaderSkinTask.SkipCuteTimeOutPopup();
                                leaderSkinTask.SkipCuteHttpStatusErrorPopup();
                                leaderSkinTask.SkipAllCuteResultCodeCheckErrorPopup();
                                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(leaderSkinTask, (code) =>
                                {
                                    initSkinList();
                                    initPage();
                                    updateUI();
                                }));

                            }, (resultCode) =>
                            {
                            }));
                        }, null);
                    confirmDialog.SetTitleLabel(Data.SystemText.Get("Dia_BuySkin_001_Title"));
                    confirmDialog.OnClose = () =>
                    {
                        AnimateObj.SetActive(true);
                    };
                }
            };
            // Same flow as the crystal action, with the rupy sales type used both for the cost
            // check and for the purchase task.
            rupyAct = () =>
            {
                isPushBtn = true;

                if (Wizard.ShopCommonUtility.IsHaveEnoughCost(curProductInfo.saleInfo, Wizard.ShopCommonUtility.SalesType.rupy,
                    () =>
                    {
                        AnimateObj.SetActive(false);
                    },
                    () =>
                    {
                        if (AnimateObj != null)
                        {
                            AnimateObj.SetActive(true);
                        }
                    },
                    () =>
                    {
                        // 親ダイアログを閉じる
                        m_parent.Close();
                    }))
                {
                    AnimateObj.SetActive(false);
                    var confirmDialog = Wizard.ShopCommonUtility.CreatePurchaseConfirmPopup(curProductInfo.saleInfo, Wizard.ShopCommonUtility.SalesType.rupy, _PrefabDialogPurchaseConfirm, () =>
                        {
                            var task = new Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinBuySingleTask();
                            task.SetParameter(curProductInfo.product_id, Wizard.ShopCommonUtility.SalesType.rupy);

                            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) =>
                            {
                                var leaderSkinTask = new Wizard.LeaderSkinInfoTask();
                                leaderSkinTask.SetParameter();
                                leaderSkinTask.SkipCuteTimeOutPopup();
                                leaderSkinTask.SkipCuteHttpStatusErrorPopup();
                                leaderSkinTask.SkipAllCuteResultCodeCheckErrorPopup();
                                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(leaderSkinTask, (code) =>
                                {
                                    initSkinList();
                                    initPage();
                                    updateUI();
                                }));

                            }, (resultCode) =>
                            {
                            }));
                        }, null);
                    confirmDialog.SetTitleLabel(Data.SystemText.Get("Dia_BuySkin_001_Title"));
                    confirmDialog.OnClose = () =>
                    {
                        AnimateObj.SetActive(true);
                    };
                }
            };
            // The ticket path opens the confirm popup without a cost check and sends the product's
            // ticket item ID along with the purchase.
            buyAct = () =>
            {
                var confirmDialog = Wizard.ShopCommonUtility.CreatePurchaseConfirmPopup(curProductInfo.saleInfo, Wizard.ShopCommonUtility.SalesType.ticket, _PrefabDialogPurchaseConfirm, () =>
                    {
                        var task = new Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinBuySingleTask();
                        task.SetParameter(curProductInfo.product_id, Wizard.ShopCommonUtility.SalesType.ticket, curProductInfo.saleInfo.costTicketItemId);

                        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) =>
                        {
                            var leaderSkinTask = new Wizard.LeaderSkinInfoTask();
                            leaderSkinTask.SetParameter();
                            leaderSkinTask.SkipCuteTimeOutPopup();
                            leaderSkinTask.SkipCuteHttpStatusErrorPopup();
                            leaderSkinTask.SkipAllCuteResultCodeCheckErrorPopup();
                            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(leaderSkinTask, (code) =>
                            {
                                initSkinList();
                                initPage();
                                updateUI();
                            }));

                        }, (resultCode) =>
                        {
                        }));
                    }, null);
                confirmDialog.SetTitleLabel(Data.SystemText.Get("Dia_BuySkin_001_Title"));
                confirmDialog.OnClose = () =>
                {
                    AnimateObj.SetActive(true);
                };
            };
        }

        // For a free product all three actions are still null, and the OK button set above handles
        // the purchase.
        buyDialog.Init(
            curProductInfo,
            dialog,
            diamondAct,
            rupyAct,
            buyAct);
    }

    /// <summary>
    /// Chat mode sends the chat skin task. Stage mode sends nothing and only raises OnChangingSkin.
    /// Otherwise the leader skin update task is sent for this class. Both network paths rebuild the
    /// panel before invoking OnSuccess_ChangeSkin.
    /// </summary>
    void onClickSwitch(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        if (isShowFriendChatSkin)
        {
            FriendChatSkinTask task = new FriendChatSkinTask();
            task.SetParameter(curSkin.skin_id);

            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (resultCode) =>
            {
                onSkinChangeSuccess();
                OnSuccess_ChangeSkin?.Invoke(resultCode);
            }, null, OnError_ChangeSkin));

            OnChangingSkin?.Invoke();
            return;
        }

        // In stage mode the selection is left to whatever handles OnChangingSkin, read from fields
        // such as CurSkinID. No request is made here.
        if (SkinShowType == 2)
        {
            curSkin.class_id = classID;
            OnChangingSkin?.Invoke();
            return;
        }

        curSkin.class_id = classID;
        LeaderSkinUpdateTask task2 = new LeaderSkinUpdateTask();
        task2.SetParameter(classID, curSkin.skin_id);

        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task2, (resultCode) =>
        {
            onSkinChangeSuccess();
            OnSuccess_ChangeSkin?.Invoke(resultCode);
        }, null, OnError_ChangeSkin));

        // Invoked right after the request starts. The success callback runs later, when the task
        // completes.
        OnChangingSkin?.Invoke();
    }

    /// <summary>
    /// Toggles the preview. Both branches first hide every preview root through
    /// onClickCloseAnimate, and starting a preview then builds or reactivates the one for curSkin.
    /// </summary>
    void onClickAnimate(GameObject btn)
    {
        UIButton button = btn.GetComponent<UIButton>();
        button.enabled = false;
        if (IsAnimating)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_CANCEL);
            animateBG.SetActive(false);
            button.SetState(UIButtonColor.State.Normal, true);
            TexCurSkin.gameObject.SetActive(true);
            onClickCloseAnimate(btn);
        }
        else
        {
            animateBG.SetActive(true);
            button.SetState(UIButtonColor.State.Pressed, true);
            TexCurSkin.gameObject.SetActive(false);
            onClickCloseAnimate(btn);
            onClickVedio(btn);
        }
    }

    /// <summary>
    /// Despite the name it is not random: it returns the emotion at animateIndex, advances the
    /// index, and skips emotions the skin lacks by recursing. If index 0 is GREET and the skin
    /// lacks it but has THANK, the call returns THANK and leaves the index at 2. A skin with no
    /// emotions gets the enum's default value at the wrap.
    /// </summary>
    public ClassCharaPrm.EmotionType GetRandomMotion()
    {
        ClassCharaPrm.EmotionType emotion = ClassCharaPrm.EmotionType.GREET;

        //emotionの種類を取得する
        var emotionDic = GameMgr.GetIns().GetDataMgr().GetEmotionDataBySkinId(curSkin.skin_id.ToString());

        switch (animateIndex)
        {
            case 0:
                emotion = ClassCharaPrm.EmotionType.GREET;
                break;
            case 1:
                emotion = ClassCharaPrm.EmotionType.THANK;
                break;
            case 2:
                emotion = ClassCharaPrm.EmotionType.APOLOGY;
                break;
            case 3:
                emotion = ClassCharaPrm.EmotionType.PRAISE;
                break;
            case 4:
                emotion = ClassCharaPrm.EmotionType.SURPRISE;
                break;
            case 5:
                emotion = ClassCharaPrm.EmotionType.CONFUSE;
                break;
            case 6:
                emotion = ClassCharaPrm.EmotionType.WORRY;
                break;
            case 7:
                emotion = ClassCharaPrm.EmotionType.PROVOCATION;
                break;
            case 8:
                emotion = ClassCharaPrm.EmotionType.EVOLUTION_1;
                break;
        }

        // The index walks through the nine emotions in a fixed order. Wrapping past 8 returns the
        // last emotion when the skin has it, else GREET or another emotion the skin does have, and
        // the recursion stops there at the latest.
        animateIndex++;
        if (animateIndex > 8)
        {
            animateIndex = 0;
            if (emotionDic.ContainsKey(emotion))
                return emotion;
            return emotionDic.ContainsKey(ClassCharaPrm.EmotionType.GREET) ? ClassCharaPrm.EmotionType.GREET : emotionDic.Keys.FirstOrDefault();
        }

        if (emotionDic.ContainsKey(emotion))
        {
            return emotion;
        }
        else
        {
            return GetRandomMotion();
        }

    }

    /// <summary>
    /// Marks the preview as running, picks the next emotion, plays its voice and looks up its
    /// motion trigger. A cached root is reactivated and triggered. Otherwise the skin's asset is
    /// loaded asynchronously and the root is built in the completion action.
    /// </summary>
    void onClickVedio(GameObject btn)
    {
        IsAnimating = true;
        emotionType = GetRandomMotion();

        onClickSound(null);

        var emotionDic = GameMgr.GetIns().GetDataMgr().GetEmotionDataBySkinId(curSkin.skin_id.ToString());
        // The emotion chosen above must exist in this dictionary; GetRandomMotion returns only
        // keys it found there, except at the empty-dictionary wrap.
        string motionID = emotionDic[emotionType].motion_id.ToString();
        string strSkinID = curSkin.skin_id.ToString();
        var currenSkinItem = Wizard.Data.Master.SkinDataDic[curSkin.skin_id];

        if (animateObjDic.ContainsKey(strSkinID))
        {
            // 3D skins fire the trigger on every animator under the root, while Spine skins use
            // only the first one found.
            if (curSkin.Is3d)
            {
                GameObject objAni = animateObjDic[strSkinID];
                objAni.SetActive(true);
                UnityEngine.Animator[] animator = objAni.GetComponentsInChildren<UnityEngine.Animator>();
                foreach (UnityEngine.Animator anim in animator)
                {
                    anim.speed = 1;
                    anim.SetTrigger(motionID);
                }
            }
            else
            {
                GameObject objAni = animateObjDic[strSkinID];
                objAni.SetActive(true);
                UnityEngine.Animator animator = objAni.GetComponentInChildren<UnityEngine.Animator>();
                animator.speed = 1;
                animator.SetTrigger(motionID);
            }
        }
        else
        {
            // Runs once the asset group has loaded. It builds a root named by skin ID under
            // AnimateObj, caches it, evicts the oldest root, then sets up either a render-texture
            // view for 3D or a stencil-masked Spine rig.
            Action loadCompleteAct = () =>
            {
                UIManager.GetInstance().closeInSceneCenterLoading();

                GameObject objSkin;
                if (curSkin.Is3d)
                {
                    string strClass = Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassChara3D);
                    objSkin = Cute.Toolbox.ResourcesManager.LoadObject(strClass) as GameObject;

                    // The path variant passed with false is the one recorded for unloading,
                    // matching the path requested in the load below.
                    string unLoadAssetPath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassChara3D, false);
                    if (!string.IsNullOrEmpty(unLoadAssetPath))
                        m_unLoadAssetList.Add(unLoadAssetPath);

                    if (objSkin != null)
                    {
                        Effect3dInformation EffectInfo = objSkin.transform.GetComponent<Effect3dInformation>() as Effect3dInformation;
                        EffectInfo.enabled = false;

                        GameObject objAni = new GameObject();
                        objAni.name = strSkinID;

                        objAni.transform.parent = AnimateObj.transform;
                        objAni.transform.localPosition = Vector3.zero;

                        animateObjDic.Add(strSkinID, objAni);
                        animateObjList.Add(strSkinID);
                        int check = ANIMATE_OBJ_LIMIT;
                        if (Cute.Toolbox.QualityManager.IsLowBattleQuality())
                        {
                            check = 1;
                        }

                        // With a limit of 1, the second cached root evicts the first. Its Spine
                        // data is released before the object is destroyed.
                        if (animateObjList.Count > check)
                        {
                            string firstKey = animateObjList[0];
                            GameObject firstObj = animateObjDic[firstKey];
                            animateObjDic.Remove(firstKey);
                            animateObjList.RemoveAt(0);

                            //clear obj data
                            Spine.Unity.SkeletonMecanim skeletonObject = firstObj.transform.GetComponentInChildren<Spine.Unity.SkeletonMecanim>() as Spine.Unity.SkeletonMecanim;
                            if (skeletonObject != null)
                                ClearSkeletonObj(skeletonObject);
                            Destroy(firstObj);
                        }


                        //create renderTexture
                        RenderTextureFormat format = RenderTextureFormat.ARGB32;
                        // The model is seen only through this texture. The camera renders just the
                        // layer one above AnimateObj's, where the model is placed, into rt, and a
                        // UITexture on AnimateObj's own layer displays it.
                        RenderTexture rt = new RenderTexture(2048, 2048, 1, format);
                        GameObject obj = new GameObject();
                        obj.name = "Player3DCamera";
                        var cam = obj.AddComponent<Camera>();
                        cam.orthographic = true;

                        cam.orthographicSize = 1.4f;
                        cam.backgroundColor = new Color(0f, 0f, 0f, 0f);
                        cam.nearClipPlane = 1.0f;
                        cam.farClipPlane = 40f;
                        cam.fieldOfView = 33;


                        cam.transform.parent = objAni.transform;

                        cam.targetTexture = rt;
                        cam.cullingMask = 1 << (AnimateObj.layer + 1);

                        // This second assignment is the orthographic size the camera ends with.
                        cam.orthographicSize = 0.36f;
                        cam.transform.localPosition = new Vector3(0.0f, 0.16f, -2.863f);
                        cam.transform.localEulerAngles = new Vector3(2.5f, 0, 0);

                        //create player3d
                        GameObject playerObj = NGUITools.AddChild(objAni, objSkin);
                        Effect3dInformation playerEffectInfomation = playerObj.transform.GetComponent<Effect3dInformation>() as Effect3dInformation;
                        Charactor3dInformation charaInfo = playerObj.transform.GetComponent<Charactor3dInformation>() as Charactor3dInformation;
                        playerEffectInfomation.enabled = false;
                        charaInfo.InitializeMesh(null, null);

                        // Puts the model on the layer in the new camera's culling mask.
                        GameObjectExtension.SetLayer(playerObj, AnimateObj.layer + 1);

                        GameObject charaQuad = new GameObject(curSkin.skin_id.ToString());


                        UITexture dynamicTexture = charaQuad.AddComponent<UITexture>() as UITexture;
                        dynamicTexture.mainTexture = rt;
                        dynamicTexture.SetRect(0, 0, 2, 2);
                        charaQuad.transform.parent = objAni.transform;
                        GameObjectExtension.SetLayer(charaQuad, AnimateObj.layer);
                        charaQuad.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

                        // Scales the 2-by-2 texture quad that shows the camera output.
                        charaQuad.transform.localScale = new Vector3(0.32f, 0.32f, 1);

                        //RenderTexture
                        charaInfo.Quad.SetActive(false);


                        objSkin = null; objAni = null; rt = null; charaInfo = null; EffectInfo = null;
                    }
                }
                else
                {
                    objSkin = Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine)) as GameObject;

                    string unLoadAssetPath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine, false);
                    if (!string.IsNullOrEmpty(unLoadAssetPath))
                        m_unLoadAssetList.Add(unLoadAssetPath);

                    if (objSkin != null)
                    {
                        // Set ClassSkin Object
                        GameObject objAni = new GameObject();
                        objAni.name = strSkinID;

                        objAni.transform.parent = AnimateObj.transform;
                        objAni.transform.localPosition = Vector3.zero;

                        animateObjDic.Add(strSkinID, objAni);
                        animateObjList.Add(strSkinID);

                        int check = ANIMATE_OBJ_LIMIT;
                        if (Cute.Toolbox.QualityManager.IsLowBattleQuality())
                        {
                            check = 1;
                        }

                        if (animateObjList.Count > check)
                        {
                            string firstKey = animateObjList[0];
                            GameObject firstObj = animateObjDic[firstKey];
                            animateObjDic.Remove(firstKey);
                            animateObjList.RemoveAt(0);

                            //clear obj data
                            Spine.Unity.SkeletonMecanim skeletonObject = firstObj.transform.GetComponentInChildren<Spine.Unity.SkeletonMecanim>() as Spine.Unity.SkeletonMecanim;
                            if (skeletonObject != null)
                                ClearSkeletonObj(skeletonObject);
                            Destroy(firstObj);
                        }

                        // 各ステンシル計算用のスキンをマスクより先に作る, SpriteRenderer自体は透明
                        SpriteRenderer stencilSprite = NGUITools.AddChild(objAni).AddComponent<SpriteRenderer>();
                        stencilSprite.gameObject.SetLayer(AnimateObj.layer);
                        stencilSprite.transform.localScale = Vector3.one * 0.154f;
                        stencilSprite.sprite = Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("nt_friend_live_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture));
                        Material newMat = GameObject.Instantiate(Cute.Toolbox.ResourcesManager.LoadObject<Material>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("mt_encampment_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaMaterial)));
                        // The mask sprite and the skeleton below both use stencil reference 2.
                        // Each works on an instantiated copy of its material, so the change does
                        // not alter the shared asset.
                        newMat.SetInt("_Stencil", 2);
                        // スプライトが持続する様に新しくUnloadしない。マスク画像を切り替えるか、ダイアログを破棄するまでは問題なし。
                        stencilSprite.material = newMat;
                        stencilSprite.sortingOrder = 1;//trun out skin
                        stencilSprite.name = "SpineMask";

                        GameObject playerObj = NGUITools.AddChild(objAni, objSkin);
                        playerObj.SetLayer(AnimateObj.layer);
                        Transform playerTransform = playerObj.transform;
                        //animation
                        Spine.Unity.SkeletonMecanim skeleton = playerTransform.GetComponentInChildren<Spine.Unity.SkeletonMecanim>();
                        // Same sorting order as the mask sprite, so the two draw in the same
                        // sorting slot.
                        skeleton.gameObject.GetComponent<MeshRenderer>().sortingOrder = 1;//turn out skin
                        Animator animator = playerTransform.GetComponentInChildren<UnityEngine.Animator>();
                        animator.speed = 1;
                        Material newMat2 = GameObject.Instantiate(skeleton.GetComponent<MeshRenderer>().material);
                        newMat2.SetInt("_Stencil", 2);
                        skeleton.GetComponent<MeshRenderer>().material = newMat2;

                        // Starts the chosen emotion's motion on the newly built rig.
                        animator.SetTrigger(motionID);
                        newMat = null;
                        newMat2 = null;
                        skeleton = null;
                    }
                }

            };

            UIManager.GetInstance().createInSceneCenterLoading(false);
            List<string> pathlist = new List<string>();
            Cute.ResourcesManager.AssetLoadPathType assetLoadPath = Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine;
            if (curSkin.Is3d)
            {
                assetLoadPath = Cute.ResourcesManager.AssetLoadPathType.ClassChara3D;
            }

            // Unloads the previous previews' recorded assets before the next load starts.
            ClearLoadPrefab();

            pathlist.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(curSkin.skin_id.ToString(), assetLoadPath, false));
            Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(pathlist, loadCompleteAct);
        }
        // Reset so the next sound button press advances the emotion cycle itself.
        emotionType = ClassCharaPrm.EmotionType.NULL;
    }

    /// <summary>
    /// Releases what a Spine skeleton holds: its JSON, atlas caches, animator controller and data
    /// asset, destroyed with DestroyImmediate allowing asset destruction. The reference is then
    /// nulled. The eviction code calls this before destroying the root object.
    /// </summary>
    void ClearSkeletonObj(Spine.Unity.SkeletonMecanim skeletonObj)
    {
        //SkeletonAssets clear.
        DestroyImmediate(skeletonObj.skeletonDataAsset.skeletonJSON, true);
        foreach (Spine.Unity.AtlasAssetBase atlasasset in skeletonObj.skeletonDataAsset.atlasAssets)
        {
            atlasasset.Clear();
            atlasasset.ClearDataInCache();
        }
        skeletonObj.skeletonDataAsset.atlasAssets = null;
        skeletonObj.skeletonDataAsset.Clear();
        DestroyImmediate(skeletonObj.skeletonDataAsset.controller, true);
        DestroyImmediate(skeletonObj.skeletonDataAsset, true);

        Spine.Unity.SkeletonRenderer skeleton = skeletonObj as Spine.Unity.SkeletonRenderer;
        Spine.Unity.SkeletonDataAsset skeletonData = skeleton.skeletonDataAsset;
        TextAsset skeletonJSON = skeletonData.skeletonJSON;

        skeletonObj.skeletonDataAsset = null;
    }

    /// <summary>
    /// Unloads every recorded preview path, then asks Unity to release unreferenced assets.
    /// </summary>
    void ClearLoadPrefab()
    {
        foreach (string loadAsset in m_unLoadAssetList)
        {
            Cute.Toolbox.AssetManager.UnloadAsset(loadAsset);
        }
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Forces a managed collection after tab switches and page turns.
    /// </summary>
    void ClearGC()
    {
        System.GC.Collect();
    }

    /// <summary>
    /// Hides every preview root but keeps them cached in animateObjDic, so the same skin can replay
    /// without reloading.
    /// </summary>
    void onClickCloseAnimate(GameObject btn)
    {
        IsAnimating = false;
        int count = AnimateObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            AnimateObj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    #region 外部ウインドウ作成
    /// <summary>
    /// Offers every usable skin ID, marks the current picks, and replaces selectRandomSkinIdList
    /// with the list the dialog returns.
    /// </summary>
    void CreateRandomSkinSelectDialog()
    {
        Wizard.SelectRandomSkinDialog.Create(
            _usableSkinList.Select(x => x.skin_id).ToList(),
            selectRandomSkinIdList,
            (idList) => {
                selectRandomSkinIdList = idList;
            }).SetDepthAndSortingOrder(600, 1);
    }
    #endregion

    /// <summary>
    /// Called by list items through the delegate passed in updateUI. Picking the random key opens
    /// the random skin dialog, but the entry is still selected below. The product lookup stops at
    /// the first product whose skin ID equals skinID, leaving curProductInfo null when none does.
    /// </summary>
    public void ChangeCurSkin(ClassCharacterMasterData skinData, int skinID)
    {
        if (skinID == NtDeckDetailDialog.NT_SKIN_SELECTED_RANDOM_KEY)
        {
            CreateRandomSkinSelectDialog();
        }

        // Picking another skin restarts its emotion cycle at GREET.
        if(skinID != CurSkinID)
        {
            //  表示するスキンが切り替わった場合は最初からにする
            animateIndex = 0;
        }

        curSkin = skinData;
        CurSkinID = skinID;
        curProductInfo = null;
        bool find = false;
        List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinSeriesPurchaseInfo> seriesList = new List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinSeriesPurchaseInfo>(Wizard.Data.SkinPurchaseInfo.seriesList);
        for (int i = 0; i < seriesList.Count; i++)
        {
            if (find) break;
            List<Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo> productList = seriesList[i].productList;

            for (int j = 0; j < productList.Count; j++)
            {
                Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo productInfo = productList[j];

                ClassCharacterMasterData charaData = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(productInfo.leader_skin_id);
                
                int skinIDInt = skinID;
                if (skinIDInt == charaData.skin_id)
                {
                    find = true;
                    curProductInfo = productInfo;
                    break;
                }
            }
        }

        //在播出演出不切换声音
        if (IsAnimating)
        {
            // A running preview restarts for the new skin with its voice. Otherwise only the
            // switch sound plays.
            onClickCloseAnimate(null);
            onClickVedio(null);
        }
        else
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SWITCH_MENU);
        }

        updateUI();
    }

    /// <summary>
    /// Releases the asset group: each entry's thumbnail and preview path (3D or Spine by Is3d),
    /// plus both masks. It then resets the static chat flag, removes the stage mode listener as
    /// Init added it, clears the caches and unloads unused assets.
    /// </summary>
    public void OnDestroy()
    {
        List<string> pathList = new List<string>();
        foreach (var key in allSkinItemList.Keys)
        {
            pathList.Add(allSkinItemList[key].LoadTexPath);

            Cute.ResourcesManager.AssetLoadPathType assetLoadPathType = Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine;
            if (allSkinItemList[key].CharaPrm.Is3d)
                assetLoadPathType = Cute.ResourcesManager.AssetLoadPathType.ClassChara3D;
            pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(key, assetLoadPathType, false));
        }
        pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath("nt_friend_live_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture, false));
        pathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath("mt_encampment_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaMaterial, false));
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(pathList);

        isShowFriendChatSkin = false;
        if (SkinShowType == 2)
            EventDispatcher.RemoveListener(EventName.SkinChangeUpdate, onSkinChangeSuccess);
        animateObjDic.Clear();
        animateObjList.Clear();

        loadTexsDic.Clear();
        m_unLoadAssetList.Clear();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_CANCEL);
    }

    /// <summary>
    /// Only hides the panel and forgets the recorded preview paths. Nothing is unloaded here.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        m_unLoadAssetList.Clear();
    }
    /// <summary>
    /// Anchors the top and bottom of the anchor widget to the UI camera at fixed offsets each time
    /// the panel opens.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);

        UIWidget anchorTop = _anchorObj.GetComponent<UIWidget>();
        anchorTop.topAnchor.target = UIManager.GetInstance().getCamera().transform;
        anchorTop.topAnchor.relative = 0.0f;
        anchorTop.topAnchor.absolute = 330;

        anchorTop.bottomAnchor.target = UIManager.GetInstance().getCamera().transform;
        anchorTop.bottomAnchor.relative = 0.0f;
        anchorTop.bottomAnchor.absolute = 230;
    }

    /// <summary>
    /// Opens the friend filter panel above this panel's parent and hides the preview. ShowAnimeObj
    /// is the public way to show the preview again.
    /// </summary>
    private void OnFilterClick(GameObject go)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        Friend.instance.ShowFilterPanel(NtFriendMailView.FilterType.Skin, UIManager.GetMaxPanelDepth(transform.parent.gameObject), this);
        AnimateObj.SetActive(false);
    }

    public void ShowAnimeObj()
    {
        AnimateObj.SetActive(true);
    }

    /// <summary>
    /// Stores the new class bitmask and rebuilds, repages and redraws. Only chat mode applies the
    /// flag when building the lists.
    /// </summary>
    private void OnFilterUpdate(int flag)
    {
        this.SkinFilterFlag = flag;
        initSkinList();
        initPage();
        updateUI();
    }
}
