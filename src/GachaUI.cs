/*
 * Runs the card-pack shop screen. On open it fetches pack info from the server, loads textures for
 * every pack, and builds a drumroll of packs filtered by the Rotation or Unlimited format. It then
 * shows the layout of the pack at the selected index. A purchase button is routed by CardPackType
 * through a regulation check, a quantity choice, an affordability check, the daily limit and a
 * crystal top-up offer before it reaches PurchasePack. PurchasePack sends a PackOpenTask and hands
 * the result to CardPackManager for the opening sequence. On the next pack-info load, the stored
 * open result drives a chain of result, reward and mission-reward dialogs linked by close
 * callbacks, ending in a gacha point prompt and achievement notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cute;
using System.Linq;
using Wizard;
using System;
using Zenvalor;
using Extension;
using Tutorial;

/// <summary>
/// Screen controller for the pack shop. onFirstStart publishes the live instance through a static
/// field so other code can reach it with GetInstance.
/// </summary>
public class GachaUI : UIBase
{
    /// <summary>
    /// Purchase variants of a pack's gacha entry. OnClickPurchaseButton, GetAblePackNumByGachaInfo,
    /// GetMinimumPurchasePackNum and CheckNeedBuyGachaCrystal each switch on it. A value a given
    /// switch does not list takes no action there, or yields a count of zero.
    /// </summary>
    public enum CardPackType
    {
        NONE = 0,
        CRYSTAL = 1,
        CRYSTAL_MULTI = 2,
        DAILY = 3,
        TICKET = 4,
        TICKET_MULTI = 5,
        RUPY = 6,
        RUPY_MULTI = 7,
        CRYSTAL_SPECIAL = 8,
        CRYSTAL_SELECT_SKIN = 9,
        FREE_PACKS = 10,
        FREE_PACK_WITH_SKIN = 11,
        ROTATION_STARTER_PACK = 12,
    }
    /// <summary>
    /// Returned by GetInstance. It holds whichever instance last ran onFirstStart.
    /// </summary>
    private static GachaUI _gachaUiInstance;

    /// <summary>
    /// Mirrors _isSkipOpen. The value is restored from the CARDPACK_CARD_AUTO_OPEN preference at
    /// first start and written back in onClose.
    /// </summary>
    [SerializeField]
    private UIToggle _skipToggleBtn;
    // カードパック
    [SerializeField]
    private CardPackManager _cardPackManager;
    [SerializeField]
    private GameObject _cardPackTopPanel;
    [SerializeField]
    private GameObject _backGroundObj;

    [SerializeField]
    private UIAnchor _particleAnchor;

    [SerializeField]
    private CardDetailUI _cardDetailPrefab;
    /// <summary>
    /// Single detail dialog created in onFirstStart. It is shared with the all-cards list, the pack
    /// layout, the reward managers, the result dialog and CardPackManager, so card taps anywhere on
    /// this screen open the same instance.
    /// </summary>
    private CardDetailUI _cardDetailDialog;

    [SerializeField]
    private GameObject _cardPackOpenUiPanel;
    [SerializeField]
    private PurchaseConfirm _prefabDialogPurchaseConfirm;
    [SerializeField]
    private GachaSelectBuyNumPopup _prefabDialogSelectBuyNumber;
    [SerializeField]
    private GachaResultBuyCardPackDialog _gachaResultDialog;
    [SerializeField]
    private GameObject _prefabRewardDialog;

    /// <summary>
    /// Passed to CardPackManager.Init as the auto-open flag for each opening. SetTutorialMode also
    /// uses it to decide whether the toggle's active sprite is visible.
    /// </summary>
    private bool _isSkipOpen = false;
    private GameObject _cardPackTopBar;

    /// <summary>
    /// Reward dialog panels sit at depth 600 and the reward list inside them at 610, so the list
    /// draws over its own frame. Tutorial dialogs use 1000 so they cover every other dialog on the
    /// screen.
    /// </summary>
    private const int DEPTH_REWARD_DIALOG_PANEL = 600;
    private const int DEPTH_REWARD_DIALOG_INNER = 610;
    private const int DEPTH_SELECT_BUY_NUM_DIALOG = 610;
    private const int DEPTH_TUTORIAL_BUY_CONFIRM = 1000;
    private const int DEPTH_TUTORIAL_LEGEND_PACK_DETAIL_MESSAGE_DIALOG = 1000;
    private const int SORTING_ORDER_TUTORIAL_LEGEND_PACK_DETAIL_MESSAGE_DIALOG = 37; // 25cutin以上
    private const int ORDER_REWARD_DIALOG = 2;
    /// <summary>
    /// IsBasicPackId and IsAdditionalPackId treat each start as exclusive and each end as
    /// inclusive. Basic IDs are therefore 10001 to 14999, additional IDs are 15001 to 19999, and
    /// 10000 or 15000 themselves match neither range.
    /// </summary>
    public const int BASIC_PACK_ID_START = 10000;
    private const int BASIC_PACK_ID_END = 14999;
    public const int ADDITIONAL_PACK_ID_START = 15000;
    private const int ADDITIONAL_PACK_ID_END = 19999;
    /// <summary>
    /// While the tutorial step is TUTORIAL_EXECUTING_LEGEND_PACK, this pack is forced as the view
    /// pack and is the only drumroll item left ungreyed.
    /// </summary>
    public const int LEGEND_PACK_GACHA_ID = 90001;
    private const int DEFAULT_DRUMROLL_INDEX = 0;
    /// <summary>
    /// Cap on packs per purchase for the multi and crystal types, applied with Mathf.Min in
    /// GetAblePackNumByGachaInfo.
    /// </summary>
    private const int MAX_CARD_PACK_NAM = 10;
    /// <summary>
    /// Caps a daily purchase at one pack and is also the minimum count for the single-step multi
    /// types.
    /// </summary>
    private const int DAILY_BUY_PACK_NAM = 1;
    public const int SPECIAL_CARD_PACK_NUM = 10;
    public const int ROTATION_STARTER_PACK_NUM = 10;


    private TopBar _topBar;
    /// <summary>
    /// Result of the last successful PackOpenTask, set in its network callback.
    /// LoadCardPack_Coroutine consumes it on the next load and then sets it to null.
    /// </summary>
    private PackOpenDetail _packOpenData;

    // ドラムロール
    [SerializeField]
    private ShopDrumrollScrollManager _drumrollManager;

    /// <summary>
    /// An active collider blocks drumroll input. SetEnableScroll activates it when scrolling is
    /// disabled and deactivates it when scrolling is enabled.
    /// </summary>
    [SerializeField]
    private GameObject _scrollStopCollider;
    /// <summary>
    /// Becomes true in SuccessPurchasePack and false again when CreateCardPackTop rebuilds the pack
    /// top.
    /// </summary>
    public bool IsDuringPackOpen { get; private set; }

    /// <summary>
    /// Recorded by PurchasePack for each purchase. ShowGachaPointExchangeable then uses it to look
    /// up the purchased pack's point data.
    /// </summary>
    private int _openedPackId;
    /// <summary>
    /// Raised by PurchasePack when the point pack was not yet exchangeable before buying.
    /// ShowGachaPointExchangeable reads it and clears it before anything else, so the prompt check
    /// runs once per purchase.
    /// </summary>
    private bool _isCheckGachaPointConfirmDialog;
    private DialogBase _dialogQuickBuyGachaCrystal;
    /// <summary>
    /// CreatePurchasePackConfirmDialog creates the daily-limit dialog only while this field
    /// compares equal to null.
    /// </summary>
    private DialogBase _dialogDialyGachaLimits;

    /// <summary>
    /// Set by the first successful purchase on this screen. Afterwards onClose destroys card
    /// objects, GetViewPackId returns the last purchased pack, and CreateCardPackTop re-enables the
    /// back key.
    /// </summary>
    private bool _isPackOpen;
    /// <summary>
    /// Once a rotation starter pack is opened, GetPackList keeps starter packs in the rotation list
    /// even after their open count reaches the limit.
    /// </summary>
    private bool _isRotationStarterCardPackOpen = false;
    /// <summary>
    /// Keeps PurchasePack to one request at a time. It is set on entry and cleared by either the
    /// success or the error callback of the pack-open request.
    /// </summary>
    private bool _isBuyConnect = false;

    /// <summary>
    /// Sprite names that SetFormat swaps so the active format tab looks pressed.
    /// </summary>
    private const string FORMAT_BTN_ROTATION_ON = "btn_gacha_rotation_on";
    private const string FORMAT_BTN_ROTATION_OFF = "btn_gacha_rotation_off";
    private const string FORMAT_BTN_UNLIMITED_ON = "btn_gacha_unlimited_on";
    private const string FORMAT_BTN_UNLIMITED_OFF = "btn_gacha_unlimited_off";

    [SerializeField]
    private UIButton _rotationBtn;
    [SerializeField]
    private UIButton _unlimitedBtn;
    [SerializeField]
    private GameObject _rotationBadge;
    [SerializeField]
    private GameObject _unlimitedBadge;
    [SerializeField]
    private GameObject DetailCardBtn1;
    [SerializeField]
    private GameObject DetailCardBtn2;
    [SerializeField]
    private GachaPointExchangeDialog _gachaPointExchangeDialog;

    /// <summary>
    /// Set in onFirstStart from the stored tutorial step. ShowTutorialFinishTips clears it after
    /// starting the finish tips, which keeps those tips to a single showing.
    /// </summary>
    private bool _isTutorial = false;

    /// <summary>
    /// Created in onFirstStart, ticked by each onMove, handed to the pack layout and disposed in
    /// onClose.
    /// </summary>
    private TimerMgr _timerManager = null;

    [SerializeField]
    private GachaPackAreaLayout _packAreaLayout;

    [SerializeField]
    private NotificatonAnimation _notificationAnimationPrefab;
    [SerializeField]
    private GameObject _achieveLog;

    /// <summary>
    /// Holds at most one achievement notification. ShowAchieveLog destroys any previous one before
    /// it adds another.
    /// </summary>
    private NotificatonAnimation _notificationAnimation = null;

    [SerializeField]
    public GameObject StarterClassSelectDialog;

    public UnityEngine.GameObject btnCheckSkinInside;
    public UIButton btnSpecialPackInfo;

    /// <summary>
    /// Pack at the drumroll's current index, set by ChangePackTop. The banner button, description,
    /// card list and crystal top-up retry all read it.
    /// </summary>
    private PackConfig m_CurrentPackConfig;
    /// <summary>
    /// Gacha entry of the latest purchase attempt. After a crystal top-up,
    /// OnRequestSuccessBuyGachaCrystal reads it together with m_PurchaseGachaNum to retry the
    /// purchase.
    /// </summary>
    private PackChildGachaInfo m_PurchaseGachaInfo;
    public NtGlowPurchaseDialog glowDia;

    /// <summary>
    /// One-time setup. It builds the top bar, creates the detail and all-cards dialogs once,
    /// restores the skip toggle, wires the format tabs and pack layout callbacks, and shows
    /// tutorial or first-run tips. base.onFirstStart runs last.
    /// </summary>
    public override void onFirstStart()
    {
        _gachaUiInstance = this;

        IsShowFooterMenu = true;

        m_IsResultVibrate = false;

        _timerManager = new TimerMgr();


        SystemText systemText = Data.SystemText;
        // The top bar's back action returns to MyPage on the Shop menu index and opens the card
        // shop once that view change finishes.
        UIManager.ChangeViewSceneParam v = new UIManager.ChangeViewSceneParam();
        v.MyPageMenuIndex = (int)MyPageMenu.MenuIndex.Shop;
        v.IsCutCardMotion = true;
        v.OnFinishChangeView = () => 
        {
            MyPageMenu.Instance.GoToShopCard();
        };
        _topBar = UIManager.GetInstance().CreateTopBar(gameObject, systemText.Get("Shop_0001"), UIManager.ViewScene.MyPage, true, v);
        _cardPackTopBar = _topBar.gameObject;
        _cardPackTopBar.SetActive(true);
        _backGroundObj.layer = LayerMask.NameToLayer("FrontUI");

        // Guarded so the detail dialog is built only once. The pack open panel and the dialog are
        // both placed on the "Detail" layer, and the dialog starts hidden.
        if (_cardDetailDialog == null)
        {

            int layer = LayerMask.NameToLayer("Detail");
            UIManager.GetInstance().SetLayerRecursive(_cardPackOpenUiPanel.transform, layer);

            _cardDetailDialog = GameObject.Instantiate(_cardDetailPrefab) as CardDetailUI;
            _cardDetailDialog.transform.parent = this.transform;
            _cardDetailDialog.transform.localPosition = Vector3.zero;
            _cardDetailDialog.transform.localScale = Vector3.one;
            _cardDetailDialog.gameObject.SetActive(false);

            _cardDetailDialog.Initialize(
                layer,
                CardMaster.CardMasterId.Default
            );

            _cardDetailDialog.IsShowFlavorTextButton = true;
            _cardDetailDialog.IsShowVoiceButton = true;
            _cardDetailDialog.IsShowEvolutionButton = true;
            _cardDetailDialog.IsShowSpotCard = false;
        }

        // Created once and given the shared detail dialog, so a card tapped in the full list opens
        // the same detail view.
        if (CardPackAllList == null)
        {
            CardPackAllList = GameObject.Instantiate(CardPackAllListPrefab) as CardPackAllListUI;
            CardPackAllList.transform.parent = this.transform;
            CardPackAllList.transform.localPosition = Vector3.zero;
            CardPackAllList.transform.localScale = Vector3.one;
            CardPackAllList.gameObject.SetActive(false);
            CardPackAllList.SetCardDetail(_cardDetailDialog);
        }

        // The toggle and the field are both set from the preference before the onChange listener
        // is added, so restoring the state at startup plays no toggle sound.
        if (PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.CARDPACK_CARD_AUTO_OPEN) == false)
        {
            _isSkipOpen = false;
            _skipToggleBtn.value = false;
        }
        else
        {
            _isSkipOpen = true;
            _skipToggleBtn.value = true;
        }

        EventDelegate.Add(_skipToggleBtn.onChange, OnChangeSkipBtn);

        _particleAnchor.uiCamera = UIManager.GetInstance().getCamera();
        _particleAnchor.enabled = true;

        UIEventListener.Get(this.btnCheckSkinInside).onClick += OnClickPackDescription;
        // Pressing the tab that is already active returns at once. Otherwise the drumroll is
        // hidden instantly (alpha 0 over duration 0) and rebuilt from index 0 with fade false, so
        // OnReadyViewScene is not signalled a second time.
        _rotationBtn.onClick.Add(new EventDelegate(() =>
        {
            if (_isRotation) return;

            SetFormat(Format.Rotation);
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            TweenAlpha.Begin(_drumrollManager.gameObject, 0, 0);
            CreateCardPackTop(DEFAULT_DRUMROLL_INDEX, false);
        }));

        _unlimitedBtn.onClick.Add(new EventDelegate(() =>
        {
            if (!_isRotation) return;

            SetFormat(Format.Unlimited);
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            TweenAlpha.Begin(_drumrollManager.gameObject, 0, 0);
            CreateCardPackTop(DEFAULT_DRUMROLL_INDEX, false);
        }));

        // On layouts flagged IsIphoneX, the background is scaled to 1.6 in x and y and keeps its z
        // scale.
        if (UIManager.IsIphoneX)
        {
            this._backGroundObj.transform.localScale = new Vector3(1.6f,1.6f,this._backGroundObj.transform.localScale.z);     
        }

        // The tutorial buy dialog appears only if the stored tutorial step equals 41 at first
        // start.
        _isTutorial = (Data.Load.data._userTutorial.TutorialStep == 41);
        if (_isTutorial)
        {
            ShowTutorialBuyCardPackDialog();
        }

        // During the tutorial these first-run tips are held back. ShowTutorialFinishTips marks
        // them finished instead of showing them.
        if (FirstTips.IsFirstTipsOpen(FirstTips.TipsType.GachaPointExchange) && !_isTutorial)
        {
            UIManager.GetInstance().StartFirstTips(FirstTips.TipsType.GachaPointExchange);
        }

        // The pack layout shares the detail dialog and the timer. Its exchange and purchase
        // buttons call back into OnPushExchangeGachaPoint and OnClickPurchaseButton.
        _packAreaLayout.SetCardDetailDialog(_cardDetailDialog);
        _packAreaLayout.SetTimer(_timerManager);
        _packAreaLayout.SetOnClickExchangePackPoint(OnPushExchangeGachaPoint);
        _packAreaLayout.SetOnClickPurchaseButton(OnClickPurchaseButton);

        base.onFirstStart();
    }

    public override void onMove()
    {
        // Timers are ticked before the base update on every onMove call.
        _timerManager.Update();
        base.onMove();
    }

    /// <summary>
    /// OK-only dialog at depth 1000 and sorting order 37, on this screen's layer. Closing it
    /// switches the pack layout's purchase button to the tutorial ticket variant.
    /// </summary>
    private void ShowTutorialBuyCardPackDialog()
    {
        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetText(Data.SystemText.Get("Tutorial_0013"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
        dialog.gameObject.SetLayer(gameObject.layer);
        dialog.SetBackViewLayer(gameObject.layer);
        dialog.SetPanelDepth(DEPTH_TUTORIAL_BUY_CONFIRM);
        dialog.SetPanelSortingOrder(SORTING_ORDER_TUTORIAL_LEGEND_PACK_DETAIL_MESSAGE_DIALOG);
        MyPageMenu.Instance.SetGuideToOkOnlyDialog(dialog);
        dialog.OnClose = () =>
        {
            _packAreaLayout.SetTutorialTicketPurchasebutton();
        };
    }

    /// <summary>
    /// Refreshes the currency counts, top bar, footer and background. It leaves tutorial mode if
    /// the tutorial ended since first start, then starts the pack-info request that drives the
    /// whole load.
    /// </summary>
    protected override void onOpen()
    {
        base.onOpen();
        UIManager.GetInstance().UpDateRupyNum();
        UIManager.GetInstance().UpDateCrystalNum();
        if (_cardPackTopBar != null)
        {
            _cardPackTopBar.SetActive(true);
        }
        UIManager.GetInstance().ShowFooterMenu(true);
        if (IsShowFooterMenu)
            UIManager.GetInstance().ShowFooterMenu(true);
        if (_backGroundObj != null)
        {
            _backGroundObj.SetActive(true);
        }

        // Applies only when this screen started in tutorial mode and the tutorial step has since
        // reached TUTORIAL_END. It ungreys the controls and refreshes the footer badges.
        if (_isTutorial && Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_END)
        {
            SetTutorialMode(false);
            UIManager.GetInstance()._Footer.UpdateArenaBadgeIcon();
            UIManager.GetInstance()._Footer.UpdateSoloPlayBadgeIcon();
        }

        GetPackInfoTask();

        SignAppearManager.GetInstance().RemoveSign("100020201");
    }

    /// <summary>
    /// Saves the skip setting and cleans up card objects when a pack was opened. It then disposes
    /// the timers, releases queued assets, destroys the Gacha view, and finally releases any
    /// remaining card list assets and the sleeve texture.
    /// </summary>
    protected override void onClose()
    {
        base.onClose();

        // Optionの設定を保持する場所とタイミングがこれで良いかは少し微妙
        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.CARDPACK_CARD_AUTO_OPEN, _isSkipOpen);

        // After an opening, the card GameObjects are destroyed. The card asset paths are moved
        // into _loadList so UnloadAssets releases them with the pack textures, and clearing the
        // source list stops the later RemoveAssetGroup block from releasing them again.
        if (_isPackOpen)
        {
            var cardList = UIManager.GetInstance().getCardList2DObjs();
            if (cardList.Count > 0)
            {
                cardList.ForEach((g) => Destroy(g.CardObj));
            }
            if (Cute.Toolbox.ResourcesManager.CardListAssetPathList.Count > 0)
            {
                _loadList.AddRange(Cute.Toolbox.ResourcesManager.CardListAssetPathList);
                Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();
            }

            MyPageMenu.SetEnableReloadCard();
        }

        _timerManager.Dispose();
        UnloadAssets();
        UIManager.GetInstance().DestroyView(UIManager.ViewScene.Gacha);

        // Releases whatever card list paths are still registered when no pack was opened on this
        // visit.
        if (Cute.Toolbox.ResourcesManager.CardListAssetPathList != null && Cute.Toolbox.ResourcesManager.CardListAssetPathList.Count > 0)
        {
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(Cute.Toolbox.ResourcesManager.CardListAssetPathList);
            Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();
        }

        ToolboxGame.UIManager.getUIBase_CardManager().UnloadSleeveTexture(); 
    }

    /// <summary>
    /// Releases every path queued in _loadList and empties it. It is called on close, just before
    /// the opening sequence and when switching to the full card list.
    /// </summary>
    private void UnloadAssets()
    {
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadList);
        _loadList.Clear();
    }

    /// <summary>
    /// Texture and asset paths queued by LoadCardPack_Coroutine, plus card paths moved in by
    /// onClose. ChangePackTop also passes it to the pack layout.
    /// </summary>
    [SerializeField]
    private List<string> _loadList = new List<string>();
    /// <summary>
    /// Current format: true shows the rotation list, false the unlimited list. It is changed only
    /// through SetFormat.
    /// </summary>
    private bool _isRotation = true;

    /// <summary>
    /// Getting the PackInfo.
    /// </summary>
    private void GetPackInfoTask()
    {
        // Any step other than TUTORIAL_END, including the legend pack step, selects the tutorial
        // variant of the pack-info API.
        var isTurorial = Wizard.Data.Load.data._userTutorial.TutorialStep != Data.UserData.TUTORIAL_END;
        var task = new PackInfoTask(isTurorial ? ApiType.Type.PackInfoTutorial : ApiType.Type.PackInfo);
        task.SetParameter();
        
        // On success, asset loading starts with the server's first-transition data and the footer
        // shop badge is set from the task result.
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (result) =>
            {
                 StartLoadCardPack(task.PackFirstTransitionData);
                 UIManager.GetInstance()._Footer.SetShopBadgeIconVisible(task.NeedsFooterBadgeIcon);
            }));
    }

    private void BackToMyPage()
    {
        UIManager.ChangeViewSceneParam v = new UIManager.ChangeViewSceneParam();
        v.NotWait();
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, v);
    }

    /// <summary>
    /// isTutorialEnd is true only when this screen began in tutorial mode and the server now
    /// reports TUTORIAL_END. In that case GetViewPackId shows the highest rotation set.
    /// </summary>
    private void StartLoadCardPack(PackInfoTask.PackFirstTransition packFirstTransition)
    {
        var isTutorialEnd = _isTutorial && Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_END;

        StartCoroutine(LoadCardPack_Coroutine(() =>
        {
            int index = SetFormatAndGetIndex(isTutorialEnd, packFirstTransition);
            CreateCardPackTop(index);
        }));
    }

    /// <summary>
    /// Picks the pack to display, switches to the format whose list contains it, and returns its
    /// index in that list. An ID missing from the list, such as -1, falls back to index 0. The
    /// first-transition data is marked viewed only when its pack is the one actually shown.
    /// </summary>
    private int SetFormatAndGetIndex(bool isTutorialEnd, PackInfoTask.PackFirstTransition packFirstTransition)
    {
        var viewPackId = GetViewPackId(isTutorialEnd, packFirstTransition);
        var forlmat = GetFormatByViewPackId(viewPackId);
        SetFormat(forlmat);
        var packList = GetCurrentFormatPackList();
        var index = packList.FindIndex((data) => data.PackId == viewPackId);
        if (index < 0)
        {
            index = 0;
            viewPackId = packList[index].PackId;
        }
        if (packFirstTransition != null && packFirstTransition.PackId == viewPackId) packFirstTransition.SaveViewed();
        return index;
    }

    /// <summary>
    /// Chooses the pack ID by priority: the legend tutorial step, then the tutorial just ending,
    /// then a pack opened this visit, then a scene parameter override, then an updated
    /// first-transition pack, and finally the stored last purchase.
    /// </summary>
    private int GetViewPackId(bool isTutorialEnd, PackInfoTask.PackFirstTransition packFirstTransition)
    {
        if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
        {
            return LEGEND_PACK_GACHA_ID;
        }

        if (isTutorialEnd)
        {
            // Takes the highest rotation set ID, for example 10012 from {10010, 10012}, then
            // switches to that set's additional pack if one exists. The result is stored as the
            // last purchase.
            var viewPackId = Data.Load.data.RotationCardSetList.Max();
            var addtionalPack = GetAdditionalPackByBasePackId(viewPackId);
            if (addtionalPack != null)
            {
                viewPackId = addtionalPack.PackId;
            }
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID, viewPackId);
            if (packFirstTransition != null) packFirstTransition.SaveViewed();
            return viewPackId;
        }

        if (_isPackOpen)
        {
            return PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID);
        }

        var gachaUIParam = UIManager.GetInstance().GetCurrentSceneParam<GachaUIParam>();
        // With an override, the additional pack replaces the base pack only if it is the updated
        // first-transition pack or was the last pack bought while additional packs existed.
        // Otherwise the base pack ID is returned.
        if (gachaUIParam.EnableOverRideDefaultPackId)
        {
            int basePackId = gachaUIParam.OverrideDefaultPackId;
            var additionalPack = GetAdditionalPackByBasePackId(basePackId);
            if (additionalPack != null)
            {
                if (packFirstTransition != null && packFirstTransition.IsUpdate() && additionalPack.PackId == packFirstTransition.PackId)
                {
                    PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID, packFirstTransition.PackId);
                    PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK, packFirstTransition.PackId);
                    return packFirstTransition.PackId;
                }
                else if (additionalPack.PackId == PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK))
                {
                    return additionalPack.PackId;
                }
            }
            return basePackId;
        }
        else
        {
            // Without an override, an updated first-transition pack is stored as the last
            // purchase. It is also stored under the additional-pack key when its ID is in the
            // additional range.
            if (packFirstTransition != null && packFirstTransition.IsUpdate())
            {
                PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID, packFirstTransition.PackId);
                if (IsAdditionalPackId(packFirstTransition.PackId))
                {
                    PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK, packFirstTransition.PackId);
                }
                return packFirstTransition.PackId;
            }

            return PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID);
        }
    }

    public bool m_IsResultVibrate { get; set; }

    /// <summary>
    /// Returns Unlimited only for a basic-range ID outside every active rotation set. For example,
    /// 10005 not in any set gives Unlimited, while 15003 or -1 gives Rotation.
    /// </summary>
    private Format GetFormatByViewPackId(int viewPackId)
    {
        if (viewPackId != -1 && IsUnlimitedCardPackId(viewPackId)) return Format.Unlimited;
        return Format.Rotation;
    }

    private System.Action<Vector2> oldDragAction;

    /// <summary>
    /// Saves the detail dialog's current drag handler and installs flick paging through opened
    /// cards. ReSetDragEvent puts the saved handler back, so the two calls are meant to be paired.
    /// </summary>
    public void SetDragEvent()
    {
        oldDragAction = _cardDetailDialog.OnDragCard;
        _cardDetailDialog.OnDragCard = OnDragDetailCard;
    }

    public void ReSetDragEvent()
    {
        _cardDetailDialog.OnDragCard = oldDragAction;
        oldDragAction = null;
    }

    /// <summary>
    /// First shows the results of an opening that just finished: the result dialog when cards were
    /// skipped, then either the pack reward dialog or the mission reward chain, and the app rater
    /// for a rare pull. It then clears the stored result, queues textures for every pack, loads
    /// them as one group and runs the callback.
    /// </summary>
    private IEnumerator LoadCardPack_Coroutine(Action callback)
    {
        var resMgr = Cute.Toolbox.ResourcesManager;
        
        var needTutorialTips = _isTutorial;
        var isSkipped = _cardPackManager.IsSkipped;
        // On the skipped path, the result dialog's close handler shows the mission rewards and the
        // finish tips itself. needTutorialTips is cleared so the later chain does not start the
        // tips a second time.
        if (isSkipped && _packOpenData != null)
        {
            needTutorialTips = false;
            _gachaResultDialog.Create(_packOpenData, _cardDetailDialog, m_PurchaseGachaNum);
            _gachaResultDialog.AddOnClose(() =>
            {
                CreateRewardFromMisshonDialog(needTutorialTips);
                ShowTutorialFinishTips();
            });
            // Waits frame by frame until the result dialog has loaded, then closes the in-scene
            // loading that PurchasePack opened.
            while (_gachaResultDialog.IsLoading)
            {
                yield return null;
            }

            UIManager.GetInstance().closeInSceneCenterLoading(true);

            m_IsResultVibrate = false;
        }

        // When the pack gave rewards, the reward dialog comes first and flicking on the result
        // dialog is disabled until it closes. Without rewards, an unskipped opening goes straight
        // to the mission reward chain, while a skipped one relies on the result dialog's close
        // handler.
        if (_packOpenData != null)
        {
            if (_packOpenData.reward_list.Count > 0)
            {
                _gachaResultDialog.IsFlickEnable = false;
                CreateRewardDialog(needTutorialTips, isSkipped);
            }
            else if (!isSkipped)
            {
                CreateRewardFromMisshonDialog(needTutorialTips);
            }

            // The first card whose Rarity equals 4 calls the app rater, and the loop breaks so the
            // rater is called at most once per opening.
            for (var i = 0; i < _packOpenData.pack_list.Count; ++i)
            {
                if (CardMaster.GetInstance(CardMaster.CardMasterId.Default).GetCardParameterFromId(_packOpenData.pack_list[i].card_id).Rarity == 4)
                {
                    GameMgr.GetIns().GetAppRater().CallRater();
                    break;
                }
            }
        }
        // Clearing the result here keeps a later reload, such as the one after a gacha point
        // exchange, from showing the same results again.
        _packOpenData = null;

        // Queues four textures per pack, the prerelease bonus poster where allowed, and every
        // banner, plus one shared shop icon effect. CreateCardPackTop and ChangePackTop read these
        // after loading.
        var packConfigList = Data.PackInfo.dataList;
        for (int i = 0; i < packConfigList.Count; i++)
        {
            var packData = packConfigList[i];
            _loadList.Add(packData.GetPackPosterTexturePath(false));
            _loadList.Add(packData.GetPackTitleLogoTexturePath(false));
            _loadList.Add(packData.GetPackIconTexturePath(false));
            _loadList.Add(packData.GetPackDrumrollLogoTexturePath(false));

            if (packData.IsPrerelease && !packData.PrereleasePurchaseInfo.IsCountLimitedPrerelease)
            {
                // プレミアム先行購入（無制限）の場合のみロード。
                _loadList.Add(packData.GetPackBounsPosterTexturePath(false));
            }

            var bannerDataList = packData.ListPackBanner;
            for (int j = 0; j < bannerDataList.Count; j++)
            {
                _loadList.Add(resMgr.GetAssetTypePath(bannerDataList[j].BannerFileName, ResourcesManager.AssetLoadPathType.ShopCardPack));
            }
        }

        _loadList.Add(resMgr.GetAssetTypePath("cmn_shop_icon_1", ResourcesManager.AssetLoadPathType.Effect2D));

        // When the whole group has loaded, the callback runs, so CreateCardPackTop can fetch the
        // drumroll logos with LoadObject.
        resMgr.StartCoroutine_LoadAssetGroupAsync(_loadList, () =>
        {
            callback.Call();
        }, true);
    }

    /// <summary>
    /// If the achievement info carries rewards, a reward dialog is shown and its close opens the
    /// campaign-applied dialog. Otherwise the campaign-applied dialog opens directly. Either way,
    /// the chain then shows the finish tips if asked, the gacha point prompt and finally the
    /// achievement log.
    /// </summary>
    private void CreateRewardFromMisshonDialog(bool needTutorialTips)
    {
        if (Data.PackOpen.data.AchievedInfo != null && (Data.PackOpen.data.AchievedInfo._rewards.Count > 0))
        {
            var rewardDailog = UIManager.GetInstance().CreateDialogClose(false);
            rewardDailog.SetSize(DialogBase.Size.M);
            rewardDailog.SetTitleLabel(Data.SystemText.Get("Story_0029"));
            rewardDailog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            rewardDailog.gameObject.layer = LayerMask.NameToLayer("MyPage");
            rewardDailog.SetBackViewLayer(LayerMask.NameToLayer("MyPage"));
            rewardDailog.SetPanelSortingOrder(ORDER_REWARD_DIALOG);
            rewardDailog.gameObject.transform.localPosition = Vector3.back;
            rewardDailog.SetBackViewPosition(Vector3.back);

            rewardDailog.SetPanelDepth(DEPTH_REWARD_DIALOG_PANEL);
            rewardDailog.OnClose = () =>
            {
                DialogCreator.ShowCpAppliedDialog(Data.PackOpen.data.AchievedInfo._lotteryData, () =>
                {
                    if (needTutorialTips)
                    {
                        ShowTutorialFinishTips();
                    }
                    ShowGachaPointExchangeable(() =>
                    {
                        // The log coroutine is started on UIManager rather than on this screen.
                        UIManager.GetInstance().StartCoroutine(ShowAchieveLog(Data.PackOpen.data.NotificatonAnimationParams));
                    });
                });
            };
            // The reward list prefab becomes a child of the dialog, with its panel at depth 610
            // above the dialog's 600 and the same sorting order 2.
            var rewardManagerObj = NGUITools.AddChild(rewardDailog.gameObject, _prefabRewardDialog.gameObject);
            var rewardManager = rewardManagerObj.GetComponent<RewardBase>();
            rewardManager.GetComponent<UIPanel>().depth = DEPTH_REWARD_DIALOG_INNER;
            rewardManager.GetComponent<UIPanel>().sortingOrder = ORDER_REWARD_DIALOG;
            rewardManager.SetCardDetailUI(_cardDetailDialog);

            for (int i = 0; i < Data.PackOpen.data.AchievedInfo._rewards.Count; i++)
            {
                rewardManager.AddReward(Data.PackOpen.data.AchievedInfo._rewards[i]);
            }
            rewardManager.EndCreate();
        }
        else
        {
            DialogCreator.ShowCpAppliedDialog(Data.PackOpen.data.AchievedInfo._lotteryData, () =>
            {
                if (needTutorialTips)
                {
                    ShowTutorialFinishTips();
                }
                ShowGachaPointExchangeable(() =>
                {
                    UIManager.GetInstance().StartCoroutine(ShowAchieveLog(Data.PackOpen.data.NotificatonAnimationParams));
                });
            });
        }
    }

    /// <summary>
    /// Builds the pack reward dialog from _packOpenData.reward_list. The loop below reads the list
    /// synchronously, so this must run before LoadCardPack_Coroutine sets _packOpenData to null.
    /// Closing it re-enables result flicks and, unless skipped, starts the mission reward chain.
    /// </summary>
    private void CreateRewardDialog(bool needTutorialTips, bool isSkipped)
    {
        var rewardDailog = UIManager.GetInstance().CreateDialogClose(false);
        rewardDailog.SetSize(DialogBase.Size.M);
        rewardDailog.SetTitleLabel(Data.SystemText.Get("Dia_BuyCard_004_Title"));
        rewardDailog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
        rewardDailog.gameObject.layer = LayerMask.NameToLayer("MyPage");
        rewardDailog.SetBackViewLayer(LayerMask.NameToLayer("MyPage"));
        rewardDailog.SetPanelSortingOrder(ORDER_REWARD_DIALOG);
        rewardDailog.gameObject.transform.localPosition = Vector3.back;
        rewardDailog.SetBackViewPosition(Vector3.back);

        rewardDailog.SetPanelDepth(DEPTH_REWARD_DIALOG_PANEL);
        rewardDailog.OnClose = () =>
        {
            _gachaResultDialog.IsFlickEnable = true;
            if (!isSkipped)
            {
                CreateRewardFromMisshonDialog(needTutorialTips);
            }
        };
        var rewardManagerObj = NGUITools.AddChild(rewardDailog.gameObject, _prefabRewardDialog.gameObject);
        var rewardManager = rewardManagerObj.GetComponent<RewardBase>();
        rewardManager.GetComponent<UIPanel>().depth = DEPTH_REWARD_DIALOG_INNER;
        rewardManager.GetComponent<UIPanel>().sortingOrder = ORDER_REWARD_DIALOG;
        rewardManager.SetCardDetailUI(_cardDetailDialog);

        for (int i = 0; i < _packOpenData.reward_list.Count; i++)
        {
            rewardManager.AddReward(_packOpenData.reward_list[i]);
        }
        rewardManager.EndCreate();
    }

    /// <summary>
    /// _isTutorial is cleared first, so calls arriving from both the result dialog and the mission
    /// chain start the tips only once. The back key is restored when the tips finish, and the gacha
    /// point tips are marked done so onFirstStart will not show them later.
    /// </summary>
    private void ShowTutorialFinishTips()
    {
        if (_isTutorial)
        {
            _isTutorial = false;
            UIManager.GetInstance().StartFirstTips(FirstTips.TipsType.ShopCardPack, () =>
            {
                GameMgr.GetIns().GetInputMgr().isBackKeyEnable = true;
            });
            FirstTips.SaveFinishFirstTips(FirstTips.TipsType.GachaPointExchange);
        }
    }

    /// <summary>
    /// Rebuilds the drumroll for the current format at the given index and sets the ticket badges
    /// on both format tabs. Once the scroll is built, it sets per-item badges and grey state, shows
    /// the pack at the index and, when fade is true, signals that the view is ready. The tutorial
    /// page request runs immediately and does not wait for the scroll.
    /// </summary>
    private void CreateCardPackTop(int index, bool fade = true)
    {
        IsDuringPackOpen = false;

        if (!_cardPackTopPanel.activeSelf)
        {
            _cardPackTopPanel.SetActive(true);
        }

        UpdateUserItemCount();

        var packList = GetCurrentFormatPackList();

        var drumrollItemList = new List<ShopDrumrollScrollManager.DrumrollItem>();

        foreach (var packData in packList)
        {
            Texture texture = Cute.Toolbox.ResourcesManager.LoadObject(packData.GetPackDrumrollLogoTexturePath(true)) as Texture;
            bool IsBonus = false;
            bool IsNew = false;
            // New and Bonus markers are hidden during the legend pack tutorial. A prerelease pack
            // shows Bonus, which suppresses New.
            if (Data.Load.data._userTutorial.TutorialStep != Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
            {
                IsBonus = packData.IsPrerelease;
                IsNew = packData.IsNew && !IsBonus;
            }

            drumrollItemList.Add(new ShopDrumrollScrollManager.DrumrollItem(texture, IsNew, IsBonus));
        }


        var rotationPackList = new List<PackConfig>();
        var unlimitedPackList = new List<PackConfig>();
        // The active format's list is reused, and only the other format's list is computed again
        // for its tab badge.
        if (_isRotation)
        {
            rotationPackList = packList;
            unlimitedPackList = GetPackList(false);
        }
        else
        {
            rotationPackList = GetPackList(true);
            unlimitedPackList = packList;
        }

        // The rotation tab gets a badge when a non-prerelease rotation pack has owned tickets. The
        // unlimited tab makes no prerelease exclusion. Each loop stops at the first match.
        _rotationBadge.SetActive(false);
        for (int i = 0; i < rotationPackList.Count; ++i)
        {
            if (PlayerStaticData.GetHaveUserGoods(UserGoods.Type.Item, rotationPackList[i].GetTicketId()) > 0 && !rotationPackList[i].IsPrerelease)
            {
                _rotationBadge.gameObject.SetActive(true);
                break;
            }
        }

        _unlimitedBadge.SetActive(false);
        for (int i = 0; i < unlimitedPackList.Count; ++i)
        {
            if (PlayerStaticData.GetHaveUserGoods(UserGoods.Type.Item, unlimitedPackList[i].GetTicketId()) > 0)
            {
                _unlimitedBadge.gameObject.SetActive(true);
                break;
            }
        }

        StartCoroutine(_drumrollManager.CreateDrumrollScroll_Coroutine(drumrollItemList, index, ChangePackTop, () =>
        {
            SetEnableScroll(true);
            for (var i = 0; i < packList.Count; ++i)
            {
                var packData = packList[i];

                // ItemList[i] is matched to packList[i], which relies on the drumroll creating its
                // items in list order. A prerelease pack with TicketRupyCountRemain equal to 0
                // shows no badge even when tickets are owned.
                var haveCount = PlayerStaticData.GetHaveUserGoods(UserGoods.Type.Item, packData.GetTicketId());
                ShopDrumrollScrollItem item = _drumrollManager.ItemList[i].GetComponent<ShopDrumrollScrollItem>();
                var needBadge = haveCount > 0;

                if (packData.IsPrerelease && packData.PrereleasePurchaseInfo.TicketRupyCountRemain == 0)
                {
                    needBadge = false;
                }

                item.SetActiveBadge(needBadge);
                if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
                {
                    if (packData.PackId != LEGEND_PACK_GACHA_ID)
                        UIManager.SetObjectToGrey(item.gameObject, true);
                    else
                        UIManager.SetObjectToGrey(item.gameObject, false);
                }


            }
            ChangePackTop(index);
            // fade is true on the load path and false on format switches, so OnReadyViewScene is
            // signalled once per load. The back key, which PurchasePack disabled, is re-enabled
            // here after an opening.
            if (fade)
            {
                if (_isPackOpen)
                {
                    GameMgr.GetIns().GetInputMgr().isBackKeyEnable = true;
                }
                UIManager.GetInstance().OnReadyViewScene();
            }

            if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
            {
                SetTutorialMode(true);
            }
        }));

        Tutorial.NtTutorialMgr.Instance.OpenTutorialByPageId(Tutorial.NtTutorialPageId.GachaPage, this);
    }

    /// <summary>
    /// Greys or disables the format tab, back button, skip toggle, rate and detail buttons,
    /// currency purchase buttons, drumroll arrows, scrolling and the footer buttons. Leaving
    /// tutorial mode also calls FinishTutorialMode.
    /// </summary>
    private void SetTutorialMode(bool isTutorial)
    {
        UIManager.SetObjectToGrey(_unlimitedBtn.gameObject, isTutorial);
        UIManager.SetObjectToGrey(_topBar.BackButton.gameObject, isTutorial);
        UIManager.SetObjectToGrey(_skipToggleBtn.gameObject, isTutorial);
        _packAreaLayout.SetToGrayRateButton(isTutorial);
        UIManager.SetObjectToGrey(DetailCardBtn1, isTutorial);
        UIManager.SetObjectToGrey(DetailCardBtn2, isTutorial);
        _topBar.BuyCrystalButton.isEnabled = !isTutorial;
        _topBar.BuyRupyButton.isEnabled = !isTutorial;

        _drumrollManager._drumrollScrollManagaer.SetEnablePreNextBtn(!isTutorial);
        SetEnableScroll(!isTutorial);

        Footer footer = UIManager.GetInstance()._Footer;
        for (int i = 0; i < footer._underButtons.Length; i++)
        {
            footer.SetButtonEnableColorChange(i, !isTutorial);
        }
        footer.SetButtonEnable((int)MyPageMenu.MenuIndex.Shop, !isTutorial);
        // The toggle's active sprite is visible (alpha 1) only outside tutorial mode with skip on,
        // and hidden (alpha 0) in every other case.
        float alpha;
        if (!isTutorial)
        {
            MyPageMenu.Instance.FinishTutorialMode();
            if (_isSkipOpen)
            {
                alpha = 1f;
            }
            else
            {
                alpha = 0f;
            }

        }
        else
        {
            alpha = 0f;
        }
        _skipToggleBtn.activeSprite.gameObject.GetComponent<UISprite>().alpha = alpha;
    }

    /// <summary>
    /// A null collider is tolerated, and in that case scrolling is not blocked.
    /// </summary>
    private void SetEnableScroll(bool enable)
    {
        if (_scrollStopCollider != null)
        {
            _scrollStopCollider.SetActive(!enable);
        }
    }

    public void UpdateUserItemCount()
    {
        _packAreaLayout.UpdateRupyCount(PlayerStaticData.UserRupyCount);
        _packAreaLayout.UpdateCrystalCount(PlayerStaticData.UserGachaCrystalCount);
        // The owned-item label turns red only when is_daily_single is set and gacha crystals fall
        // below gacha_crystal_cost, for example 50 against a cost of 100.
        _packAreaLayout.SetHaveItemLabelColor(is_daily_single && PlayerStaticData.UserGachaCrystalCount < gacha_crystal_cost ? Color.red : Color.white);
    }

    void OnChangeSkipBtn()
    {
        // Returns when the toggle already matches the field, so a value change that matches the
        // stored state plays no sound.
        if (_skipToggleBtn.value == _isSkipOpen) return;

        if (_skipToggleBtn.value)
        {
            _isSkipOpen = true;
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_ON);
        }
        else
        {
            _isSkipOpen = false;
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_OFF);
        }
    }

    /// <summary>
    /// Asks whether to exchange gacha points now. The blue button opens the exchange dialog for the
    /// given pack, and onFinish runs when the dialog closes, whichever button was used.
    /// </summary>
    private void GhachaPointConfirmDialog(PackConfig openedPackConfig, Action onFinish = null)
    {
        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetTitleLabel(Data.SystemText.Get("Shop_0171"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
        dialog.SetText(Data.SystemText.Get("Shop_0172"));
        dialog.SetLayer("MyPage");
        dialog.SetPanelSortingOrder(ORDER_REWARD_DIALOG);
        dialog.gameObject.transform.localPosition = Vector3.back;
        dialog.SetBackViewPosition(Vector3.back);

        dialog.SetPanelDepth(DEPTH_REWARD_DIALOG_PANEL);
        dialog.OnClose = () =>
        {
            onFinish.Call();
        };
        dialog.SetButtonText(Data.SystemText.Get("Shop_0154"));
        dialog.onPushButton1 = () =>
        {
            OnPushExchangeGachaPoint(openedPackConfig);
        };
    }

    private List<PackConfig> GetCurrentFormatPackList()
    {
        return GetPackList(_isRotation);
    }

    /// <summary>
    /// Rotation list rules: a pack flagged IsHideNotEnoughBuy appears only if EnableBuyPack allows
    /// it; a starter pack appears while OpenCount is below OpenCountLimit or after one was opened
    /// here; any other pack appears unless it is unlimited. The unlimited list keeps only unlimited
    /// IDs. Both lists keep the order of Data.PackInfo.dataList.
    /// </summary>
    private List<PackConfig> GetPackList(bool rotation)
    {
        if (rotation)
        {
            Func<PackConfig, bool> rotationCheck = packInfo =>
            {
                if(packInfo.IsHideNotEnoughBuy)
                {
                    return packInfo.EnableBuyPack();
                }
                else if(packInfo.IsRotationStarterCardPack)
                {
                    return (packInfo.OpenCountLimit > packInfo.OpenCount) || _isRotationStarterCardPackOpen;
                }
                else
                {
                    return  !IsUnlimitedCardPackId(packInfo.PackId);
                }
            };

            return Data.PackInfo.dataList.FindAll(data => rotationCheck.Invoke(data));
        }
        else
        {
            return Data.PackInfo.dataList.FindAll(data => IsUnlimitedCardPackId(data.PackId));
        }
    }

    /// <summary>
    /// True when the ID is in the current rotation sets, or in the prerelease rotation sets while
    /// the prerelease status is PRE_ROTATION.
    /// </summary>
    private bool ContainsRotationCardSet(int parentGachaId)
    {
        if (Data.Load.data.RotationCardSetList.Contains(parentGachaId))
        {
            return true;
        }
        if (Prerelease.Status == Prerelease.eStatus.PRE_ROTATION)
        {
            return Prerelease.Instance.RotationCardSetList.Contains(parentGachaId);
        }
        return false;
    }

    private bool IsBasicPackId(int packId)
    {
        return BASIC_PACK_ID_START < packId && packId <= BASIC_PACK_ID_END;
    }

    public static bool IsAdditionalPackId(int packId)
    {
        return ADDITIONAL_PACK_ID_START < packId && packId <= ADDITIONAL_PACK_ID_END;
    }

    /// <summary>
    /// Returns the first pack that shares the base ID and has an ID in the additional range, or
    /// null when there is none.
    /// </summary>
    private PackConfig GetAdditionalPackByBasePackId(int basePackId)
    {
        var packList = Data.PackInfo.dataList.FindAll(p => p.BasePackId == basePackId);
        PackConfig pack = null;
        if (packList != null)
            pack = packList.FirstOrDefault(p => IsAdditionalPackId(p.PackId));
        return pack;
    }

    /// <summary>
    /// An ID is unlimited when it is in the basic range and absent from the current rotation sets,
    /// and also absent from the prerelease sets during PRE_ROTATION. For example, 10003 listed only
    /// in the prerelease sets gives false during PRE_ROTATION.
    /// </summary>
    private bool IsUnlimitedCardPackId(int packId)
    {
        if (!IsBasicPackId(packId)) return false;
        if (Data.Load.data.RotationCardSetList.Contains(packId)) return false;
        if (Prerelease.Status == Prerelease.eStatus.PRE_ROTATION && Prerelease.Instance.RotationCardSetList.Contains(packId)) return false;
        return true;
    }

    /// <summary>
    /// Sets only the flag and the tab sprites. Callers rebuild the drumroll afterwards with
    /// CreateCardPackTop.
    /// </summary>
    private void SetFormat(Format format)
    {
        _isRotation = (format == Format.Rotation);
        if (format == Format.Rotation)
        {
            _rotationBtn.normalSprite = FORMAT_BTN_ROTATION_ON;
            _unlimitedBtn.normalSprite = FORMAT_BTN_UNLIMITED_OFF;
        }
        else
        {
            _rotationBtn.normalSprite = FORMAT_BTN_ROTATION_OFF;
            _unlimitedBtn.normalSprite = FORMAT_BTN_UNLIMITED_ON;
        }
    }

    /// <summary>
    /// Every exit calls onFinish once, either directly or through the confirm dialog's close, so
    /// the notification chain continues. The confirm dialog appears only when PurchasePack raised
    /// the flag and the pack's points are now exchangeable. For special packs, the pack named by
    /// GachaPointPackId is checked.
    /// </summary>
    private void ShowGachaPointExchangeable(Action onFinish = null)
    {
        if (!_isCheckGachaPointConfirmDialog)
        {
            onFinish.Call();
            return;
        }
        _isCheckGachaPointConfirmDialog = false;
        var openedPackInfo = Data.PackInfo.dataList.FirstOrDefault(data => data.PackId == _openedPackId);

        if (openedPackInfo == null || openedPackInfo.GachaPointData == null)
        {
            onFinish.Call();
            return;
        }
        PackConfig pack;
        if (openedPackInfo.IsSpecialCardPack)
        {
            pack = Data.PackInfo.dataList.FirstOrDefault(data => data.PackId == openedPackInfo.GachaPointData.GachaPointPackId);
        }
        else
        {
            pack = openedPackInfo;
        }
        if (pack.GachaPointData == null)
        {
            onFinish.Call();
            return;
        }

        if (pack.GachaPointData.IsExchangeableGachaPoint)
        {
            GhachaPointConfirmDialog(pack, onFinish);
        }
        else
        {
            onFinish.Call();
        }
    }

    /// <summary>
    /// After an exchange, the dialog calls GetPackInfoTask, which reloads the pack info and
    /// rebuilds the pack top.
    /// </summary>
    private void OnPushExchangeGachaPoint(PackConfig packConfig)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        _gachaPointExchangeDialog.CreateGachaPointExchangeDialog(packConfig.GachaPointData.GachaPointPackId, packConfig.GachaPointData.ExchangeableGachaPoint, packConfig.GachaPointData.IsExchangeableGachaPoint, GetPackInfoTask);
    }

    /// <summary>
    /// Called by the drumroll with an index that must be valid for the current format list. The
    /// special info button's handlers are cleared on every change, so only the current pack's
    /// handler stays attached. Its dialog includes the grace rewards when both special infos exist,
    /// and otherwise shows progress as "current/total", for example "3/10".
    /// </summary>
    private void ChangePackTop(int index)
    {
        var packList = GetCurrentFormatPackList();
        var packConfig = packList[index];

        m_CurrentPackConfig = packConfig;
        this.btnSpecialPackInfo.onClick.Clear();

        if (null != packConfig.AppendSpecialGraceGachaInfo && null != packConfig.NtSpecialPurchaseInfo)
        {
            this.btnSpecialPackInfo.gameObject.SetActive(true);
            this.btnSpecialPackInfo.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                DialogBase dia = NTPurchaseRewardDialog.Create(
                    packConfig.NtSpecialPurchaseInfo.RewardsList, _cardDetailDialog, true, null, null, packConfig,
                    packConfig.AppendSpecialGraceGachaInfo.RewardsList);

                dia.SetLayer("MyPage");
                dia.SetDepthAndSortingOrder(140, 2);
            }));
        }
        else if (null != packConfig.NtSpecialPurchaseInfo)
        {
            this.btnSpecialPackInfo.gameObject.SetActive(true);
            this.btnSpecialPackInfo.onClick.Add(new EventDelegate(() =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
                DialogBase dia = PurchaseRewardDialog.Create(packConfig.NtSpecialPurchaseInfo.RewardsList, _cardDetailDialog);
                dia.SetTitleLeftLabel(Data.SystemText.Get("Nt_Shop_091", packConfig.NtSpecialPurchaseInfo.CurrentCount.ToString() + "/" + packConfig.NtSpecialPurchaseInfo.TotalCount.ToString()));
                dia.SetLayer("MyPage");
                dia.SetDepthAndSortingOrder(140, 2);
            }));
        }
        else
        {
            this.btnSpecialPackInfo.gameObject.SetActive(false);
        }
        _packAreaLayout.ShowPackLayout(packConfig, _loadList);

        this.btnCheckSkinInside.gameObject.SetActive(this.IsCanOpenPackBannerDialogNt(packConfig));
    }

    /// <summary>
    /// Crystal-based types first pass the loot box regulation check, while ticket, rupy and free
    /// types skip it. CRYSTAL, TICKET and RUPY entries reach no case here and do nothing.
    /// </summary>
    private void OnClickPurchaseButton(PackConfig packConfig, PackChildGachaInfo gachaInfo)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        switch (gachaInfo.PackType)
        {
            case CardPackType.DAILY:
                if (!CheckBuyPackWithCrystal(gachaInfo))
                {
                    return;
                }
                CreatePurchasePackConfirmDialog(packConfig, gachaInfo, DAILY_BUY_PACK_NAM);
                break;
            case CardPackType.CRYSTAL_SPECIAL:
                if (!CheckBuyPackWithCrystal(gachaInfo))
                {
                    return;
                }
                CreatePurchasePackConfirmDialog(packConfig, gachaInfo, SPECIAL_CARD_PACK_NUM);
                break;
            case CardPackType.CRYSTAL_SELECT_SKIN:
                if (!CheckBuyPackWithCrystal(gachaInfo))
                {
                    return;
                }
                PurchaseSelectSkinCard(packConfig, gachaInfo);
                break;
            case CardPackType.CRYSTAL_MULTI:
                if (!CheckBuyPackWithCrystal(gachaInfo))
                {
                    return;
                }
                CreateSelectBuyNumDialog(packConfig, gachaInfo);
                break;
            case CardPackType.ROTATION_STARTER_PACK:
                if (!CheckBuyPackWithCrystal(gachaInfo))
                {
                    return;
                }
                // Starter packs are bought ten at a time. If gacha crystals alone cannot cover
                // that, for example 900 against a cost of 100 × 10, the confirm path handles the
                // top-up or jump tips. Otherwise class selection opens directly.
                if (gachaInfo.Cost * ROTATION_STARTER_PACK_NUM > PlayerStaticData.UserGachaCrystalCount)
                {
                    CreatePurchasePackConfirmDialog(packConfig, gachaInfo, ROTATION_STARTER_PACK_NUM);
                }
                else
                {
                    StarterPackClassSelect(packConfig, gachaInfo);
                }
                break;
            case CardPackType.TICKET_MULTI:
                CreateSelectBuyNumDialog(packConfig, gachaInfo);
                break;
            case CardPackType.RUPY_MULTI:
                CreateSelectBuyNumDialog(packConfig, gachaInfo);
                break;
            case CardPackType.FREE_PACKS:
            case CardPackType.FREE_PACK_WITH_SKIN:
                CreatePurchasePackConfirmDialog(packConfig, gachaInfo, gachaInfo.PackCountBuyPer);
                break;
        }
    }

    /// <summary>
    /// Last class chosen in the starter dialog, kept through SetSelectedClassId. It starts at 10
    /// and is passed back into the dialog on each opening.
    /// </summary>
    int _localSelectedClassId = 10;

    /// <summary>
    /// The class select dialog receives PurchasePack as its confirm callback and SetSelectedClassId
    /// to store the choice.
    /// </summary>
    void StarterPackClassSelect(PackConfig packConfig, PackChildGachaInfo info)
    {
        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        var dialogObj = GameObject.Instantiate(StarterClassSelectDialog);
        dialog.SetObj(dialogObj);
        var message_ui = dialogObj.GetComponent<Wizard.StarterClassSelectDialog>();
        message_ui.Init(dialog, packConfig, info, _localSelectedClassId, PurchasePack,SetSelectedClassId);
    }

    void SetSelectedClassId(int classId)
    {
        _localSelectedClassId = classId;
    }

    /// <summary>
    /// When the GACHA loot box regulation applies, the regulation dialog is shown and the purchase
    /// stops.
    /// </summary>
    private bool CheckBuyPackWithCrystal(PackChildGachaInfo gachaInfo)
    {
        if (PlayerStaticData.IsLootBoxRegulation(PlayerStaticData.LootBoxType.GACHA))
        {
            LootBoxDialogUtility.CreateLootBoxRegulationDialog(PlayerStaticData.LootBoxType.GACHA);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The dialog has no buttons of its own. The embedded popup calls
    /// CreatePurchasePackConfirmDialog with the chosen count, up to ablePackNum. In the legend
    /// tutorial, the dialog cannot be closed and shows a guide.
    /// </summary>
    private void CreateSelectBuyNumDialog(PackConfig packConfig, PackChildGachaInfo info)
    {
        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetSize(DialogBase.Size.M);
        dialog.SetTitleLabel(Data.SystemText.Get("Dia_BuyCard_002_Title"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
        dialog.SetReturnMsg(null, "", "", "", "", "");
        dialog.SetPanelDepth(DEPTH_SELECT_BUY_NUM_DIALOG);
        var ablePackNum = GetAblePackNumByGachaInfo(packConfig, info);
        var prefabDialogSelectBuyNum = GameObject.Instantiate(_prefabDialogSelectBuyNumber);
        dialog.SetObj(prefabDialogSelectBuyNum.gameObject);
        prefabDialogSelectBuyNum.Init(dialog, packConfig, info, ablePackNum, CreatePurchasePackConfirmDialog);

        if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
        {
            dialog.SetBackViewLayer(gameObject.layer);
            dialog.SetDialogNoClose();
            prefabDialogSelectBuyNum.SetTutorialGuide();
        }
    }

    /// <summary>
    /// Stores the attempt, then checks in order: whether the count is affordable, the daily limit,
    /// and whether a crystal top-up is needed. Only when all three pass does it build the confirm
    /// dialog. The top-up check comes after affordability because ablePackNum already counts paid
    /// and gacha crystals together.
    /// </summary>
    private void CreatePurchasePackConfirmDialog(PackConfig packConfig, PackChildGachaInfo gachaInfo, int buyPackNum)
    {
        m_PurchaseGachaInfo = gachaInfo;
        m_PurchaseGachaNum = buyPackNum;

        var ablePackNum = GetAblePackNumByGachaInfo(packConfig, gachaInfo);

        // Example: a DAILY entry costing 100 with 50 crystals in total gives ablePackNum 0, so
        // crystal jump tips open. Ticket, skin and free types return here without showing
        // anything.
        if (buyPackNum > ablePackNum || ablePackNum <= 0)
        {
            switch (gachaInfo.PackType)
            {
                case CardPackType.RUPY:
                case CardPackType.RUPY_MULTI:
                    NtJumpTipsMgr.GetInstance().OpenJumpTips(UIManager.GetInstance().NtJumpTipsObj, NtJumpTipsMgr.JumpType.Coin);
                    break;
                case CardPackType.CRYSTAL:
                case CardPackType.CRYSTAL_MULTI:
                case CardPackType.DAILY:
                case CardPackType.CRYSTAL_SPECIAL:
                case CardPackType.ROTATION_STARTER_PACK:
                    NtJumpTipsMgr.GetInstance().OpenJumpTips(UIManager.GetInstance().NtJumpTipsObj, NtJumpTipsMgr.JumpType.Crystal);
                    break;
                case CardPackType.TICKET:
                case CardPackType.TICKET_MULTI:
                case CardPackType.CRYSTAL_SELECT_SKIN:
                case CardPackType.FREE_PACKS:
                case CardPackType.FREE_PACK_WITH_SKIN:
                default:
                    break;
            }
            return;
        }

        if (!CheckGachaLastCount(gachaInfo, buyPackNum))
        {
            if (_dialogDialyGachaLimits == null)
            {
                _dialogDialyGachaLimits = ShopCommonUtility.CreateDailyGachaLimits();
            }
            return;
        }

        // Offers to convert just the shortfall. For example, 10 packs at 100 with 700 gacha
        // crystals gives needBuy 300. The glow chip preview adds buyPackNum × gachaGlowChipNum to
        // the current chips.
        if (CheckNeedBuyGachaCrystal(gachaInfo, buyPackNum))
        {
            if (_dialogQuickBuyGachaCrystal == null)
            {
                int needBuy = (gachaInfo.Cost * buyPackNum) - PlayerStaticData.UserGachaCrystalCount;
                var glowPurchase = GameObject.Instantiate(glowDia);
                var dia = UIManager.GetInstance().CreateDialogClose(false);
                dia.SetTitleLabel(Data.SystemText.Get("Nt_Shop_015"));
                dia.SetObj(glowPurchase.gameObject);
                var glowMessage = "";
                if (CardPackType.ROTATION_STARTER_PACK == gachaInfo.PackType)
                    glowMessage = Data.SystemText.Get("Nt_Shop_109", needBuy.ToString(),
                    Data.SystemText.Get("Common_0201"), needBuy.ToString(), Data.SystemText.Get("Nt_Common_001"));
                else
                    glowMessage = Data.SystemText.Get("Nt_Shop_016", needBuy.ToString(),
                    Data.SystemText.Get("Common_0201"), needBuy.ToString(), Data.SystemText.Get("Nt_Common_001"));

                int point = Data.MyPage.data.userGlowChipNum + (buyPackNum * Data.MyPage.data.gachaGlowChipNum);
                glowPurchase.Init(glowMessage, Data.MyPage.data.userGlowChipNum, point);
                dia.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
                dia.SetButtonText(Data.SystemText.Get("Nt_Shop_001"));
                dia.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;

                // After the top-up succeeds, starter packs reopen class selection, and other packs
                // retry through OnRequestSuccessBuyGachaCrystal using the stored purchase fields.
                // The button is disabled so the top-up is sent once.
                dia.SetButtonDelegate(() =>
                {
                    if (CardPackType.ROTATION_STARTER_PACK == gachaInfo.PackType)
                    {
                        QuickOnlyBuyGachaCrystalTask(needBuy, (result) => 
                        {
                            if (m_PurchaseGachaInfo == null) { return; }
                            // The retry runs only while the stored count is between 1 and 10
                            // inclusive.
                            if ((m_PurchaseGachaNum < 1) || (m_PurchaseGachaNum > 10)) { return; }
                            StarterPackClassSelect(packConfig, gachaInfo);
                        });
                    }
                    else
                    {
                        QuickBuyGachaCrystalTask(needBuy);
                    }

                    dia.SetButtonDisable(true, false, false);
                });
                dia.SetPanelDepth(100);

            }
            return;
        }

        SystemText systemText = Data.SystemText;
        // The confirm button calls PurchasePack with the same pack, entry and count.
        var dialog = ShopCommonUtility.CreateBasePopupPurchaseConfirm(new EventDelegate(() => PurchasePack(packConfig, gachaInfo, buyPackNum)));
        dialog.SetTitleLabel(Data.SystemText.Get("Dia_BuyCard_001_Title"));
        dialog.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;

        // In the legend tutorial, the confirm cannot be dismissed, sits on this screen's layer at
        // depth 1000 and shows a guide on its first button. The guide is reset as closing starts.
        if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK)
        {
            dialog.SetButtonDisable(false, true, false);
            dialog.SetDialogNoClose();
            dialog.gameObject.SetLayer(gameObject.layer);
            dialog.SetBackViewLayer(gameObject.layer);
            dialog.SetPanelDepth(DEPTH_TUTORIAL_BUY_CONFIRM);
            MyPageMenu.Instance.SetGuideEffect(dialog.Btn1GameObject.transform, new Vector3(-110f, 0f, 0f), -90f);
            dialog.OnCloseStart = () =>
                {
                    MyPageMenu.Instance.ResetFirstGuide();
                };

        }

        var purchaseConfirm = (PurchaseConfirm)(Instantiate(_prefabDialogPurchaseConfirm));
        dialog.SetObj(purchaseConfirm.gameObject);

        string message = systemText.Get("Shop_0043",
            packConfig.Title, buyPackNum.ToString()
        );

        // Total price, for example 3 packs × 100 = 300 crystals.
        int costTotal = gachaInfo.Cost * buyPackNum;

        switch (gachaInfo.PackType)
        {
            case CardPackType.CRYSTAL_MULTI:
                purchaseConfirm.SetGachaClystalConfirmDialog(costTotal, message, PlayerStaticData.UserGachaCrystalCount, packConfig.ExpirtyInfo);
                break;
            case CardPackType.DAILY:
                purchaseConfirm.SetGachaClystalConfirmDialog(costTotal, message, PlayerStaticData.UserGachaCrystalCount, packConfig.ExpirtyInfo);
                dialog.SetTitleLabel(Data.SystemText.Get("Dia_BuyCard_003_Title"));
                break;
            case CardPackType.TICKET_MULTI:
                var texture = Cute.Toolbox.ResourcesManager.LoadObject(packConfig.GetPackIconTexturePath(true)) as Texture;
                purchaseConfirm.SetTicketConfirmDialog(costTotal, message, gachaInfo.CostGoodsCount, texture);
                break;
            case CardPackType.RUPY_MULTI:
                purchaseConfirm.SetRupyConfirmDialog(costTotal, message, PlayerStaticData.UserRupyCount);
                break;
            case CardPackType.CRYSTAL_SPECIAL:
                string specialMessage = systemText.Get("Shop_0101",
                    packConfig.Title
                );
                purchaseConfirm.SetGachaClystalConfirmDialog(costTotal, specialMessage, PlayerStaticData.UserGachaCrystalCount, packConfig.ExpirtyInfo);
                dialog.SetTitleLabel(packConfig.Title);
                break;
            case CardPackType.FREE_PACKS:
            case CardPackType.FREE_PACK_WITH_SKIN:
                purchaseConfirm.SetFreePacksConfirmDialog(message, costTotal, gachaInfo.AvailableCount, gachaInfo.PackCountBuyPer, gachaInfo.CampaignName);
                break;
        }

        // A special pack adds IncreaseGachaPoint once, while other packs add it per pack, for
        // example 10 × 3 = 30. Crystal prerelease purchases also show prerelease progress clamped
        // to the limit, so 90 + 30 with a limit of 100 shows 100.
        if (packConfig.GachaPointData != null)
        {
            var gachaPointData = packConfig.GachaPointData;
            var increaseGachaPointNum = packConfig.IsSpecialCardPack ? gachaPointData.IncreaseGachaPoint : gachaPointData.IncreaseGachaPoint * buyPackNum;
            if (packConfig.IsPrerelease && (gachaInfo.PackType == CardPackType.CRYSTAL_MULTI || gachaInfo.PackType == CardPackType.CRYSTAL_SPECIAL))
            {
                var currentNum = packConfig.PrereleasePurchaseInfo.PreReleasePointCurent;
                var totalPoint = currentNum + increaseGachaPointNum;
                var isMaxPoint = (currentNum == packConfig.PrereleasePurchaseInfo.PreReleasePointLimit);
                if (totalPoint > packConfig.PrereleasePurchaseInfo.PreReleasePointLimit)
                {
                    totalPoint = packConfig.PrereleasePurchaseInfo.PreReleasePointLimit;
                }
                StartCoroutine(purchaseConfirm.SetCardPackPointWithPreRelease(gachaPointData.GachaPoint, gachaPointData.GachaPoint + increaseGachaPointNum, currentNum, totalPoint, isMaxPoint));
            }
            else
            {
                StartCoroutine(purchaseConfirm.SetCardPackPoint(gachaPointData.GachaPoint, gachaPointData.GachaPoint + increaseGachaPointNum));
            }
        }

        if (gachaInfo.PackType == CardPackType.FREE_PACKS || gachaInfo.PackType == CardPackType.FREE_PACK_WITH_SKIN)
        {
            purchaseConfirm.SetFreePacksLayout();
        }
    }

    /// <summary>
    /// Integer division rounds down before the caps apply. For example, 2500 rupies at a cost of
    /// 100 gives 25, capped to 10. Prerelease limits can lower this further. Free types allow
    /// either the full PackCountBuyPer or 0, and unlisted types give 0.
    /// </summary>
    public int GetAblePackNumByGachaInfo(PackConfig packConfig, PackChildGachaInfo gachaInfo)
    {
        var ablePackNum = 0;
        switch (gachaInfo.PackType)
        {
            case CardPackType.RUPY_MULTI:
                ablePackNum = Mathf.Min(PlayerStaticData.UserRupyCount / gachaInfo.Cost, MAX_CARD_PACK_NAM);
                if (packConfig.IsPrerelease == true)
                {
                    ablePackNum = Mathf.Min(ablePackNum, packConfig.PrereleasePurchaseInfo.TicketRupyCountRemain);
                }
                break;
            case CardPackType.DAILY:
                ablePackNum = Mathf.Min((PlayerStaticData.UserCrystalCount + PlayerStaticData.UserGachaCrystalCount) / gachaInfo.Cost, DAILY_BUY_PACK_NAM);
                break;
            case CardPackType.CRYSTAL_MULTI:
            case CardPackType.CRYSTAL_SPECIAL:
            case CardPackType.CRYSTAL_SELECT_SKIN:
                ablePackNum = Mathf.Min((PlayerStaticData.UserCrystalCount + PlayerStaticData.UserGachaCrystalCount) / gachaInfo.Cost, MAX_CARD_PACK_NAM);

                if (packConfig.IsPrerelease && packConfig.PrereleasePurchaseInfo.IsCountLimitedPrerelease)
                {
                    ablePackNum = Mathf.Min(ablePackNum, packConfig.PrereleasePurchaseInfo.GetAbleBuyPackNum());
                }
                break;
            case CardPackType.TICKET_MULTI:
                ablePackNum = Mathf.Min(gachaInfo.CostGoodsCount / gachaInfo.Cost, MAX_CARD_PACK_NAM);

                if (packConfig.IsPrerelease == true)
                {
                    ablePackNum = Mathf.Min(ablePackNum, packConfig.PrereleasePurchaseInfo.TicketRupyCountRemain);
                }
                break;
            case CardPackType.FREE_PACKS:
            case CardPackType.FREE_PACK_WITH_SKIN:
                ablePackNum = gachaInfo.AvailableCount / gachaInfo.Cost > 0 ? gachaInfo.PackCountBuyPer : 0;
                break;
            case CardPackType.ROTATION_STARTER_PACK:
                ablePackNum = Mathf.Min((PlayerStaticData.UserCrystalCount + PlayerStaticData.UserGachaCrystalCount) / gachaInfo.Cost, ROTATION_STARTER_PACK_NUM);
                break;
        }
        return ablePackNum;
    }

    /// <summary>
    /// Smallest count per type: one for the single-step types, ten for special and skin,
    /// PackCountBuyPer for free packs, ten for starter packs, and 0 for the rest.
    /// </summary>
    private int GetMinimumPurchasePackNum(PackChildGachaInfo gachaInfo)
    {
        var Num = 0;
        switch (gachaInfo.PackType)
        {
            case CardPackType.CRYSTAL_MULTI:
            case CardPackType.DAILY:
            case CardPackType.TICKET_MULTI:
            case CardPackType.RUPY_MULTI:
                Num = DAILY_BUY_PACK_NAM;
                break;
            case CardPackType.CRYSTAL_SPECIAL:
            case CardPackType.CRYSTAL_SELECT_SKIN:
                Num = MAX_CARD_PACK_NAM;
                break;
            case CardPackType.FREE_PACKS:
            case CardPackType.FREE_PACK_WITH_SKIN:
                Num = gachaInfo.PackCountBuyPer;
                break;
            case CardPackType.ROTATION_STARTER_PACK:
                Num = ROTATION_STARTER_PACK_NUM;
                break;
        }
        return Num;
    }

    /// <summary>
    /// Asks the server which skin cards are owned in each class from ClanType.MIN up to NUM. If any
    /// class has one, the player is asked whether to exclude owned skins. Otherwise selection opens
    /// with nothing excluded by default.
    /// </summary>
    private void PurchaseSelectSkinCard(PackConfig packConfig, PackChildGachaInfo gachaInfo)
    {
        var task = new GetSelectSkinOwnedStatusTask();
        task.SetParameter(packConfig.PackId);
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (code) =>
        {
            bool hasSkinCard = false;
            for (CardBasePrm.ClanType classId = CardBasePrm.ClanType.MIN; classId < CardBasePrm.ClanType.NUM; classId++)
            {
                var cardList = task.SkinCardListInClassDic[classId];
                // The loop indexes the dictionary directly, so it expects the server data to hold
                // a list for every class in the range.
                hasSkinCard |= cardList.Any(x => x.HasSkin);
            }
            if (hasSkinCard)
            {
                ConfirmExcludeHasSkinCard(packConfig, gachaInfo, task.SkinCardListInClassDic);
            }
            else
            {
                CreateSelectSkinCardDialog(packConfig, gachaInfo, task.SkinCardListInClassDic, false);
            }
        }));
    }

    private void ConfirmExcludeHasSkinCard(PackConfig packConfig, PackChildGachaInfo gachaInfo,
        Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>> skinCardDict)
    {
        var systemText = Data.SystemText;
        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetSize(DialogBase.Size.S);
        dialog.SetTitleLabel(systemText.Get("Shop_0207"));
        dialog.SetText(systemText.Get("Shop_0208"));
        var subDialogObj = (GameObject)Instantiate(Resources.Load("UI/layoutParts/Dialog/DialogSubText"));
        dialog.SetObj(subDialogObj);
        var subDialog = subDialogObj.GetComponent<DialogSubText>();
        var labelSubText = subDialog.LabelSubText;
        labelSubText.color = LabelDefine.TEXT_COLOR_CREAM;
        labelSubText.fontSize = 18;
        labelSubText.transform.AddPositionY(-16);
        subDialog.SetSubText(systemText.Get("Shop_0209"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
        dialog.SetButtonText(systemText.Get("Shop_0210"), systemText.Get("Shop_0211"));
        // The first button opens selection with owned skins excluded by default, and the second
        // opens it without that default.
        dialog.SetButtonDelegate(() =>
        {
            CreateSelectSkinCardDialog(packConfig, gachaInfo, skinCardDict, true);
        }, () =>
        {
            CreateSelectSkinCardDialog(packConfig, gachaInfo, skinCardDict, false);
        });
    }

    private void CreateSelectSkinCardDialog(PackConfig packConfig, PackChildGachaInfo gachaInfo,
        Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>> skinCardDict, bool isDefaultExclude)
    {
        SelectSkinCardDialog.Create(skinCardDict, (selectStateDict) =>
        {
            CreateSelectSkinConfirmDialog(packConfig, gachaInfo, selectStateDict);
        }, isDefaultExclude);
    }

    /// <summary>
    /// Cards marked true are shown as selected, and cards marked false are sent as excluded IDs.
    /// The purchase is fixed at ten packs. If paid plus gacha crystals fall short, crystal jump
    /// tips open instead.
    /// </summary>
    private void CreateSelectSkinConfirmDialog(PackConfig packConfig, PackChildGachaInfo gachaInfo,
        Dictionary<int, bool> _selectCardStateDict)
    {
        List<int> selectCardIdList = _selectCardStateDict.Where(x => x.Value).Select(x => x.Key).ToList();

        int userTotalCount = PlayerStaticData.UserCrystalCount + PlayerStaticData.UserGachaCrystalCount;
        if (userTotalCount < (gachaInfo.Cost * ROTATION_STARTER_PACK_NUM))
        {
            NtJumpTipsMgr.GetInstance().OpenJumpTips(UIManager.GetInstance().NtJumpTipsObj, NtJumpTipsMgr.JumpType.Crystal);
            return;
        }
        else
        {
            SelectCardPurchaseConfirmDialog.Create(packConfig, gachaInfo, ROTATION_STARTER_PACK_NUM, selectCardIdList, () =>
            {
                int[] excludeCardList = _selectCardStateDict.Where(x => !x.Value).Select(x => x.Key).ToArray();
                // Converts only the shortfall before buying. For example, a cost of 100 needs
                // 1000; with 600 gacha and 800 paid crystals, 400 are converted, then the pack is
                // purchased. The total is captured when the dialog was created.
                if (userTotalCount >= (gachaInfo.Cost * ROTATION_STARTER_PACK_NUM)
                        && PlayerStaticData.UserGachaCrystalCount < (gachaInfo.Cost * ROTATION_STARTER_PACK_NUM))
                {
                    int buyCrystal = (gachaInfo.Cost * ROTATION_STARTER_PACK_NUM) - PlayerStaticData.UserGachaCrystalCount;

                    var task = new GachaCrystalBuyTask();
                    task.SetParameter(buyCrystal);
                    StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (result) =>
                    {
                        PurchasePack(packConfig, gachaInfo, ROTATION_STARTER_PACK_NUM, excludeCardList);
                    }));
                }
                else
                {
                    PurchasePack(packConfig, gachaInfo, ROTATION_STARTER_PACK_NUM, excludeCardList);
                }
            });
        }
    }

    /// <summary>
    /// Runs one request at a time and disables the back key. After the fade closes, it shows
    /// loading, builds the open request (with starter parameters when a usable class is given) and
    /// computes the gacha point flag. Success stores the result and continues in
    /// SuccessPurchasePack. Failure clears the guard, closes the loading and fades back in.
    /// </summary>
    private void PurchasePack(PackConfig packConfig, PackChildGachaInfo gachaInfo, int packNum, int[] excludeCardIds = null, CardBasePrm.ClanType selectedClassId = CardBasePrm.ClanType.NONE)
    {
        if (_isBuyConnect == true) return;

        _isBuyConnect = true;
        if (excludeCardIds == null)
        {
            // A null list becomes an empty array, so the task always receives an array of excluded
            // IDs.
            excludeCardIds = new int[] { };
        }

        GameMgr.GetIns().GetInputMgr().isBackKeyEnable = false;

        UIManager.GetInstance().CreatFadeClose(() =>
            {
                UIManager.GetInstance().createInSceneLoading(false, false, true);

                var task = new PackOpenTask(Data.Load.data._userTutorial.TutorialStep != Data.UserData.TUTORIAL_END, packConfig);

                if (CardBasePrm.ClanTypeIsUseable(selectedClassId))
                {
                    task.SetStarterPackParameter(packConfig.PackId, gachaInfo.GachaId, packConfig.GachaType, packNum, excludeCardIds, (int)selectedClassId);
                }else 
                {
                    task.SetParameter(packConfig.PackId, gachaInfo.GachaId, packConfig.GachaType, packNum, excludeCardIds);
                }                

                _openedPackId = packConfig.PackId;
                _isCheckGachaPointConfirmDialog = false;
                // The flag is raised when the point pack cannot be exchanged before buying, so
                // ShowGachaPointExchangeable can prompt if this purchase makes it exchangeable.
                if (packConfig.GachaPointData != null)
                {
                    var canGetPack = Data.PackInfo.dataList.FirstOrDefault(data => data.PackId == packConfig.GachaPointData.GachaPointPackId);
                    if (!canGetPack.GachaPointData.IsExchangeableGachaPoint)
                    {
                        _isCheckGachaPointConfirmDialog = true;
                    }
                }
                StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (result) =>
                {
                    _isBuyConnect = false;
                    _packOpenData = Data.PackOpen.data;
                    SuccessPurchasePack(packConfig, task.IsSpecialEffect || task.IsExistFreePackLeaderSkin);
                }, null, OnFailedErrorCodePackOpen));
            });
    }

    private void OnFailedErrorCodePackOpen(int errorCode)
    {
        _isBuyConnect = false;
        ToolboxGame.UIManager.closeInSceneLoading(true);
        UIManager.GetInstance().CreatFadeOpen(null);
    }

    /// <summary>
    /// Destroys the cards from a previous opening and remembers this pack as the last purchase.
    /// When its base pack has an additional pack, it is also stored under the additional-pack key,
    /// which covers buying the base pack too. Init's callback then unloads the textures, hides the
    /// top UI, starts the opening and installs flick paging.
    /// </summary>
    private void SuccessPurchasePack(PackConfig packConfig, bool isCoutainSpecialCard)
    {
        var cardList = UIManager.GetInstance().getCardList2DObjs();
        if (cardList.Count > 0 && _isPackOpen == true)
        {
            cardList.ForEach((g) => Destroy(g.CardObj));
        }

        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID, packConfig.PackId);
        if (GetAdditionalPackByBasePackId(packConfig.BasePackId) != null)
        {
            PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_PURCHASE_PACK_ID_IN_EXIST_ADDITIONALPACK, packConfig.PackId);
        }
        _isPackOpen = true;
        if (packConfig.IsRotationStarterCardPack)
            _isRotationStarterCardPackOpen = true;

        IsDuringPackOpen = true;
        _cardPackManager.Init(_isSkipOpen, _cardDetailDialog, UIManager.ViewScene.Gacha, isCoutainSpecialCard, () =>
        {
            UnloadAssets();
            _cardPackTopBar.SetActive(false);
            _cardPackTopPanel.SetActive(false);
            UIManager.GetInstance().ShowFooterMenu(false);
            _cardPackManager.StartInstantiateCardPack(packConfig);
            SetDragEvent();
        }, this);
    }

    /// <summary>
    /// Replaces any current notification, then waits until its Exec coroutine has played the whole
    /// list.
    /// </summary>
    private System.Collections.IEnumerator ShowAchieveLog(List<NotificatonAnimation.Param> paramList)
    {
        if (_notificationAnimation != null)
        {
            Destroy(_notificationAnimation.gameObject);
            _notificationAnimation = null;
        }

        _notificationAnimation = NGUITools.AddChild(_achieveLog, _notificationAnimationPrefab.gameObject).GetComponent<NotificatonAnimation>();
        yield return StartCoroutine(_notificationAnimation.Exec(paramList));
    }

    /// <summary>
    /// The banner button shows only when the pack has banners, the legend tutorial is not running,
    /// no banner dialog is open and the pack is not special.
    /// </summary>
    public bool IsCanOpenPackBannerDialogNt(PackConfig packConfig)
    {
        if (packConfig.ListPackBanner.Count <= 0) return false;
        if (Data.Load.data._userTutorial.TutorialStep == Data.UserData.TUTORIAL_EXECUTING_LEGEND_PACK) return false;

        if (null != _packAreaLayout._dialogPackBanner) return false;
        if (packConfig.IsSpecialCardPack) return false;

        return true;
    }

    public void OnClickPackDescription(GameObject g)
    {
        _packAreaLayout.OpenPackBannerDialog(m_CurrentPackConfig);
    }

    /// <summary>
    /// Offers an exchange that targets packConfig.PackId itself, whereas OnPushExchangeGachaPoint
    /// targets GachaPointPackId. After the exchange, pack info is reloaded.
    /// </summary>
    private void OnShowExchangeGachaPointDia(PackConfig packConfig)
    {
        DialogBase dia = UIManager.GetInstance().CreateDialogClose(false);
        dia.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
        dia.SetTitleLabel(Data.SystemText.Get("Nt_Gacha_003"));
        dia.SetText(Data.SystemText.Get("Nt_Gacha_001", packConfig.Title));
        dia.SetLayer("MyPage");
        dia.SetPanelSortingOrder(SORTING_ORDER_TUTORIAL_LEGEND_PACK_DETAIL_MESSAGE_DIALOG);
        dia.SetPanelDepth(700);
        dia.SetButtonText(Data.SystemText.Get("Nt_Gacha_002"));
        dia.onPushButton1 = () =>
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            _gachaPointExchangeDialog.CreateGachaPointExchangeDialog(packConfig.PackId, packConfig.GachaPointData.ExchangeableGachaPoint, packConfig.GachaPointData.IsExchangeableGachaPoint, GetPackInfoTask);
        };
    }

    /// <summary>
    /// For a special pack whose OverrideDrawEffectPackId names a different pack, returns that pack
    /// if its points are exchangeable. Otherwise it returns null.
    /// </summary>
    private PackConfig GetSpecialExchangeGachaConfig(PackConfig packConfig)
    {
        PackConfig rtnConfig = null;

        int packID = packConfig.OverrideDrawEffectPackId;

        if (packConfig.IsSpecialCardPack && packID != packConfig.PackId)
        {
            rtnConfig = Data.PackInfo.dataList.Find(x => x.PackId == packID);

            if (!rtnConfig.GachaPointData.IsExchangeableGachaPoint)
            {
                rtnConfig = null;
            }
        }

        return rtnConfig;
    }

    /// <summary>
    /// Defers to the full card list, which receives backupExec. With no list, leaving is allowed.
    /// </summary>
    public override bool IsGetOutOfScene(Action backupExec)
    {
        return (CardPackAllList != null) ? CardPackAllList.IsGetOutOfScene(backupExec) : true;
    }

    [SerializeField]
    private CardPackAllListUI CardPackAllListPrefab;
    CardPackAllListUI CardPackAllList;
    public int m_CardPackAllListIndex = -1;

    /// <summary>
    /// Limits apply only when IsLimitGachaTimes is true. For example, with a maximum of 5 and 3
    /// drawn, buying 2 passes and buying 3 fails.
    /// </summary>
    bool CheckGachaLastCount(PackChildGachaInfo info,int buyNum)
    {
        if (!IsLimitGachaTimes())
            return true;

        //limitが0場合はlimit無し
        if (info.daily_draw_max == 0)
            return true;

        if (info.daily_draw_max - info.daily_draw >= buyNum)
            return true;

        return false;
    }

    /// <summary>
    /// True only for crystal types whose gacha crystals fall short while paid plus gacha crystals
    /// are enough. For example, needing 1000 with 700 gacha and 500 paid gives true. With only 200
    /// paid the result is false, and the affordability check has already rejected that case.
    /// </summary>
    bool CheckNeedBuyGachaCrystal(PackChildGachaInfo info,int pack_num)
    {
        switch (info.PackType)
        {
            case CardPackType.CRYSTAL:
            case CardPackType.CRYSTAL_MULTI:
            case CardPackType.DAILY:
            case CardPackType.CRYSTAL_SPECIAL:
            case CardPackType.ROTATION_STARTER_PACK:
                int need_total_crystal = info.Cost * pack_num;
                if (PlayerStaticData.UserGachaCrystalCount < need_total_crystal && (PlayerStaticData.UserGachaCrystalCount + PlayerStaticData.UserCrystalCount) >= need_total_crystal)
                    return true;
                break;
        }

        return false;
    }

    /// <summary>
    /// On success, OnRequestSuccessBuyGachaCrystal retries the stored purchase.
    /// QuickOnlyBuyGachaCrystalTask leaves the next step to the caller's action.
    /// </summary>
    void QuickBuyGachaCrystalTask(int buy_num)
    {
        var task = new GachaCrystalBuyTask();
        task.SetParameter(buy_num);
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, OnRequestSuccessBuyGachaCrystal));
    }

    void QuickOnlyBuyGachaCrystalTask(int buy_num, Action<NetworkTask.ResultCode> action = null)
    {
        var task = new GachaCrystalBuyTask();
        task.SetParameter(buy_num);
        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, action));
    }

    /// <summary>
    /// Retries with m_CurrentPackConfig, the pack displayed when the top-up was bought, and only
    /// while the stored count is between 1 and 10.
    /// </summary>
    void OnRequestSuccessBuyGachaCrystal(NetworkTask.ResultCode error)
    {
        if (m_PurchaseGachaInfo == null) { return; }
        if ((m_PurchaseGachaNum < 1) || (m_PurchaseGachaNum > 10)) { return; }

        PurchasePack(m_CurrentPackConfig, m_PurchaseGachaInfo, m_PurchaseGachaNum);
    }

    /// <summary>
    /// Fades out, then after WAIT_FADEOUT_FOR_DISPOSE (one second) shows the full card list. It
    /// also releases the pack textures and hides the background and top UI.
    /// </summary>
    public void OnBtnShowGachaCardsDetail(GameObject go)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
        UIManager.GetInstance().CreatFadeClose(null);
        StartCoroutine(GoToCardPackList());
    }

    IEnumerator GoToCardPackList()
    {
        yield return new WaitForSeconds(WAIT_FADEOUT_FOR_DISPOSE);
        CardPackAllList.ShowCardPackList();
        UnloadAssets();
        _backGroundObj.SetActive(false);
        _cardPackTopBar.SetActive(false);
        _cardPackTopPanel.SetActive(false);
    }

    public List<int> GetCurrentPackCardIds()
    {
        // Returns a new list, so callers can change it without touching the pack config.
        return new List<int>(m_CurrentPackConfig.card_ids);
    }

    /// <summary>
    /// For a starter pack, the remaining purchases are (OpenCountLimit - OpenCount) / 10, for
    /// example (30 - 10) / 10 = 2, which is formatted into the detail text. Special packs get the
    /// detail text unformatted, and other packs their plain description.
    /// </summary>
    public string GetCurrentPackDescription()
    {
        if (m_CurrentPackConfig.IsRotationStarterCardPack)
        {
            int rest = (m_CurrentPackConfig.OpenCountLimit - m_CurrentPackConfig.OpenCount) / ROTATION_STARTER_PACK_NUM;
            return String.Format(GachaPackAreaLayout.ReplaceDetailString(m_CurrentPackConfig), rest);
        }
        if (m_CurrentPackConfig.IsSpecialCardPack)
        {
            return GachaPackAreaLayout.ReplaceDetailString(m_CurrentPackConfig);
        }
        return m_CurrentPackConfig.Description;
    }

    public List<PackBannerData> GetCurrentPackBannerDataList()
    {
        return m_CurrentPackConfig.ListPackBanner;
    }

    private int m_PurchaseGachaNum;
    /// <summary>
    /// Daily limits are enforced only while fake_limit equals 0.
    /// </summary>
    public static bool IsLimitGachaTimes()
    {
        return Data.PackInfo.fake_limit == 0;
    }
    /// <summary>
    /// Reads the entry of the latest purchase attempt, so it needs one to have been made.
    /// </summary>
    public int GetCurrentPackDrawNum()
    {
        return m_PurchaseGachaInfo.CostGoodsCount;
    }
    /// <summary>
    /// The detail card's absolute index is its temp index plus the page's start index. Previous
    /// stops at the page's first card and next stops at its last. For example, with a start of 10,
    /// 10 cards and a temp index of 3, the index is 13; next opens 14, and at 19 it does nothing.
    /// </summary>
    void showPreCard(bool pre)
    {
        IList<GameObject> allCards = _cardPackManager.GetCardPackList();
        GameObject detailCard = _cardDetailDialog.CardBaseGameObject;
        if (detailCard != null)
        {
            int chooseIdx = _cardPackManager.GetCurrentPageIdx();
            int pageCanOpenMax = _cardPackManager.GetPageCardCount();
            int detailCardIdx = detailCard.GetComponent<CharIdx>().GetTempIdx() + chooseIdx;
            if (pre)
            {
                if (detailCardIdx > chooseIdx)
                {
                    _cardDetailDialog.CloseDefault(false);
                    _cardDetailDialog.OnPushCardDetailOn(allCards[--detailCardIdx]);
                }
            }
            else
            {
                if (detailCardIdx < chooseIdx + pageCanOpenMax - 1)
                {
                    _cardDetailDialog.CloseDefault(false);
                    _cardDetailDialog.OnPushCardDetailOn(allCards[++detailCardIdx]);
                }
            }
        }
    }

    /// <summary>
    /// A drag of at least 70 units decides the direction. A positive x shows the previous card and
    /// a negative x the next card, and smaller drags are ignored.
    /// </summary>
    const float FLICK_MARGIN = 70f;
    void OnDragDetailCard(Vector2 dir)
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

    public static GachaUI GetInstance()
    {
        return _gachaUiInstance;
    }

    private const float WAIT_FADEOUT_FOR_DISPOSE = 1f;

    private PackChildGachaInfo[] m_GachaInfos;
    private int[] m_CachedSelectNum;

    private bool is_daily_single = false;
    private int gacha_crystal_cost = 0;

    [SerializeField]
    private UIPanel m_PanelRupyArea;
    [SerializeField]
    private UIPanel m_PanelCrystalArea;
    [SerializeField]
    private UILabel m_LabelDailyBtn;
    [SerializeField]
    private UILabel m_LabelDailyBtnCost;
    [SerializeField]
    private UILabel m_LabelCrystalBtn;
    [SerializeField]
    private GameObject m_GameObjectDailyTip;
    private int m_AbleBuyNum;

}
