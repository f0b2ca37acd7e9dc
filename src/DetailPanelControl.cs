/*
 * Drives the battle card detail panel. Show or ShowList starts the StartShow coroutine, which
 * stores the card and request in fields and waits until the header texture has loaded. It then
 * fills the cost, stat, name and description labels, decides whether an evolve button, a fusion
 * button or a turn countdown appears, and builds a scrollable buff list sized to its contents.
 * Panels can be chained: ShowList keeps the first card and passes the rest to _nextPanel, whose
 * AnchorL widget hangs below this panel's lowest visible widget. StartHide moves the panel
 * off-screen, clears _card, unsubscribes card events and hides the next panel in the chain. Header
 * loads for the same asset path are merged through a static dictionary that every instance shares.
 */
using Wizard;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Wizard.Battle;
using System;
using Cute;
using Action = System.Action;
using Wizard.UI;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.Touch;
using Wizard.Battle.UI;

/// <summary>
/// Each instance shows one card at a time. _nextPanel and _parentPanel link instances into a
/// vertical chain so that a list of cards can be shown together.
/// </summary>
public class DetailPanelControl : CardDetailBase, IDetailPanelControl
{
    [SerializeField] private BattleButtonControl battleButtonControl;
    [SerializeField] private UIPanel MainPanel;
    [SerializeField] private UIScrollView _mainPanelScrollView;
    [SerializeField] private GameObject Window;

    //フォロワー
    [SerializeField] private GameObject FollowerPanel;
    [SerializeField] private UILabel FollowerAtkLabel;
    [SerializeField] private UILabel FollowerLifeLabel;

    //進化
    [SerializeField] private GameObject EvoPanel;
    [SerializeField] private UILabel EvoTitleLabel;
    [SerializeField] private UILabel EvoAtkLabel;
    [SerializeField] private UILabel EvoLifeLabel;

    [SerializeField] private UISprite Underline;
    [SerializeField] private UIButton EvolutionButton;
    [SerializeField] private UILabel EvolutionComment;

    /// <summary>
    /// Start finds this label under the evolve button's child named "Label" and sets its text once.
    /// </summary>
    private UILabel _evolutionButtonUiLabel;

    /// <summary>
    /// Created in Start and left null until Start has run. The evolve click handler shows it when a
    /// confirmation is required.
    /// </summary>
    public Wizard.Battle.UI.EvolutionConfirmation _evolutionConfirmation
    {
        get; private set;
    }

    /// <summary>
    /// StartHide invokes this event once and then sets it to null, so a subscriber has to register
    /// again for every show it wants to hear about.
    /// </summary>
    public event System.Action OnHideOneTime;

    [SerializeField] private UIButton FusionButton;
    private UILabel _fusionButtonUiLabel;

    [SerializeField] private UIButton NonFollowerFusionButton;
    private UILabel _nonFollowerFusionButtonUiLabel;
    [SerializeField] private UISprite NonFollowerFusionUnderline;

    [SerializeField] private GameObject _buffRoot;
    [SerializeField] private UISprite _buffPanelSprite;
    [SerializeField] private UIPanel _buffContentsPanel;
    [SerializeField] private Transform _buffContentsParent;
    [SerializeField] private UIWidget _buffTopAnchor;
    [SerializeField] private UIScrollBar _buffScrollBar;

    /// <summary>
    /// ShowEvolutionButton reparents this panel onto a card's view, and StartHide deactivates it.
    /// </summary>
    [SerializeField] public GameObject EvoTargetPanel;

    [SerializeField] private UISprite NormalNecromanceSprite;

    /// <summary>
    /// Start finds these as the "LightFrame" children of the follower and evolve panels. StartShow
    /// turns on the one that matches the side being shown: normal or evolved.
    /// </summary>
    private GameObject _normalLightFrame;
    private GameObject _evoLightFrame;

    /// <summary>
    /// Start copies these from the initial local positions. The hidden position is DefaultPanelPos
    /// shifted left by HIDE_DISTANCE, and the shown position is DefaultPanelPos plus
    /// GetBuffWindowOffset.
    /// </summary>
    private Vector3 DefaultPanelPos;
    private Vector3 DefaultNorPanelPos;
    private Vector3 DefaultEvoPanelPos;

    public BattleCardBase _card
    {
        get;
        private set;
    }

    /// <summary>
    /// When true, the evolve click opens the confirmation dialog even if the CONFIRM_EVOLVE
    /// preference is off.
    /// </summary>
    public bool forceEvolutionConfirm { set; get; } = false;

    /// <summary>
    /// True only for DESTROYLOG and DECK_SUMMON_CARD_LIST. For these requests StartShow loads the
    /// normal-side header, turns off both light frames and hides the buff list, and
    /// EvolutionConfigSetup hides every button.
    /// </summary>
    public static bool IsDestroyOrDeckCardList(ShowRequest showRequest)
    {
        return ShowRequest.DESTROYLOG == showRequest || ShowRequest.DECK_SUMMON_CARD_LIST == showRequest;
    }

    public GameObject EvoTargetPanelColliderGameObject
    {
        get { return EvoTargetPanel.GetComponent<Collider>().gameObject; }
    }

    /// <summary>
    /// True only if every check passes: the player class id equals 5, the card has a NECRO base
    /// parameter, the cemetery list is reachable, and the necromance cost parsed from
    /// SkillPreprocess is no larger than the cemetery count. For example, "necromance=4" with 5
    /// cards in the cemetery gives true, and with 3 cards gives false. A missing entry (-1) always
    /// gives false.
    /// </summary>
    private bool ShowNecromanceSprite
    {
        get
        {
            if (GameMgr.GetIns().GetDataMgr().GetPlayerClassId() != 5)
            {
                return false;
            }
            if (_card == null || _card.BaseParameter == null)
            {
                return false;
            }
            if (_card.BaseParameter.Clan != CardBasePrm.ClanType.NECRO)
            {
                return false;
            }
            if (_battleMgr == null || _battleMgr.BattlePlayer == null || _battleMgr.BattlePlayer.CemeteryList == null)
            {
                return false;
            }
            string skillPreprocess = _card.BaseParameter.SkillPreprocess;
            int cemetaryNeed = GetCemetaryNeed(skillPreprocess);
            int cemeteryCount = _battleMgr.BattlePlayer.CemeteryList.Count;
            if (cemetaryNeed == -1)
            {
                return false;
            }
            return (cemeteryCount >= cemetaryNeed);
        }
    }
    /// <summary>
    /// Splits the text on commas and uses only the first segment containing "necromance=". It reads
    /// the digits that directly follow the key. For example, "a=1,necromance=12xy" yields "12xy",
    /// then "12", then 12. Null or empty text, no matching segment, or no digit right after the key
    /// all return -1.
    /// </summary>
    private int GetCemetaryNeed(string preprocessText)
    {
        int need = -1;

        if (string.IsNullOrEmpty(preprocessText))
        {
            return need;
        }

        string[] split = preprocessText.Split(',');
        if (null == split || 0 == split.Length)
        {
            return need;
        }

        string necromance = "necromance=";
        for (int i = 0; i < split.Length; i++)
        {
            if (split[i].Contains(necromance))
            {
                int startN = split[i].IndexOf(necromance);
                // lengthN is the number of characters after the key, so Substring takes the rest
                // of the segment. For example, "necromance=6" gives startN 0 and lengthN 1.
                int lengthN = split[i].Length - (startN + necromance.Length);
                string result = split[i].Substring(startN + necromance.Length, lengthN);
                string str = string.Empty;
                for (int j = 0; j < result.Length; j++)
                {
                    char c = result[j];
                    // Reading stops at the first non-digit, so a sign or a decimal point ends the
                    // number. "-3" collects nothing and the method returns -1. A digit run too
                    // long for int also makes TryParse fail and returns -1.
                    if ( (c < '0') || (c > '9') ) break;
                    str += c;
                }
                int re = -1;
                if (int.TryParse(str, out re))
                {
                    return re;
                }
                return -1;
            }
        }
        return need;
    }

    /// <summary>
    /// StartShow sets this to true before the fade-in, and Start and StartHide set it to false.
    /// UpdateCardDescription and UpdateBuffInfo return early while it is false.
    /// </summary>
    public bool IsShow { get; private set; }
    public UIButton EvolveButton { get { return EvolutionButton; } }
    private BattleManagerBase _battleMgr;
    private OperateMgr _operateMgr;
    private SystemText _text;
    private ShowRequest _showRequest;

    /// <summary>
    /// StartShow keeps these values from the last show so that UpdateCardDescription can rebuild
    /// the text with the same options.
    /// </summary>
    private bool _isRobBuff;
    private int _logTextureId;

    private const float LabelColliderSizeZ = 500f;

    /// <summary>
    /// When the non-follower fusion underline is visible, this amount is subtracted from the
    /// non-follower background's bottom anchor to make room for the button.
    /// </summary>
    private const int NON_FOLLOWER_FUSION_MAGINE = 75; // ノンフォロワーのスクロールビューをフュージョンボタンのため小さくする.


    /// <summary>
    /// Fixed local y positions that StartShow applies to the non-follower scroll view and
    /// description label on every non-follower show.
    /// </summary>
    private readonly float NONFOLOWER_SCROLLVIEW_POS_Y = -143.7f; // ノンフォロワーのとき
    private readonly float NONFOLOWER_DETAILLABEL_POS_Y = 37.7f; // ノンフォロワーのとき

    /// <summary>
    /// Offsets added to DefaultPanelPos by GetBuffWindowOffset for log views, the mulligan and a
    /// buff-detail panel placed beside the main panel.
    /// </summary>
    private readonly Vector3 BATTLELOG_DETAIL = new Vector3(675, -150, 0);
    private readonly Vector3 MULLIGAN_DETAIL = new Vector3(0, 0, -350);

    private readonly Vector3 BUFF_LOG_DETAIL_LEFT = new Vector3(-434.0f, -106.0f, 0.0f);
    private readonly Vector3 BUFF_LOG_DETAIL_RIGHT = new Vector3(434.0f, -106.0f, 0.0f);

    /// <summary>
    /// After a class panel's world y has been set to the battle log window's y, this offset is
    /// added so that the bottoms of the two panels line up.
    /// </summary>
    private readonly Vector3 BATTLELOG_BUFF_SAME_BOTTOM_OFFSET = new Vector3(0.0f, 147.0f, 0.0f); //bufflogの左下と、logの左下を同じにする

    /// <summary>
    /// Gap used when anchoring the non-follower background and the buff title below the panel above
    /// them.
    /// </summary>
    private const int DETAIL_PANEL_INTERVAL = 8;
    private const int CLASS_BUFF_HEADER_OFFSET = 13;
    /// <summary>
    /// Row heights handed to ItemCursor. Each buff log row is 47 high and each headline label is 44
    /// high. The cursor adds its own 3-unit margin above and below each one.
    /// </summary>
    private const int CLASS_BUFF_CORRECTION_COEFFICIENT = 47;
    private const int CLASS_BUFF_ADVANCED_INFO_COEFFICIENT = 44;

    /// <summary>
    /// When the cache holds more than this many items and a new item is needed, every inactive
    /// cached item is destroyed.
    /// </summary>
    private const int CACHE_BUFF_LOG_MAX = 50;

    /// <summary>
    /// _cacheLogList keeps every log item that MakeCardLogItem has created, so it can reuse them.
    /// _drawLogList holds the objects shown in the current buff list. SetupBuffContent deactivates
    /// and clears _drawLogList at its start, and the deactivated items stay in the cache.
    /// </summary>
    private List<BattleLogItem> _cacheLogList = new List<BattleLogItem>();
    private List<GameObject> _drawLogList = new List<GameObject>();

    /// <summary>
    /// Headline labels are instantiated on first use and then reused. Their text is set only when
    /// they are created.
    /// </summary>
    private GameObject _copiedLabel;
    private GameObject _saveBurialRiteLabel;
    private GameObject _getonCardLabel;

    /// <summary>
    /// Endpoints for linear mappings from scale to anchor offset. MIN_SCALE 0.4 maps to the _MIN
    /// values, and scale 1 maps to the other value.
    /// </summary>
    private const float RIGHT_REL_OFFSET = -0.44f;
    private const float RIGHT_REL_OFFSET_MIN = -0.222f;
    private const float TOP_PIXEL_OFFSET = 34;
    private const float TOP_PIXEL_OFFSET_MIN = -30;
    private const float MIN_SCALE = 0.4f;
    /// <summary>
    /// When hidden, MainPanel sits this many units left of its default position with alpha 0.
    /// </summary>
    private const float HIDE_DISTANCE = 10000;
    private BuffDetailInfoUI _buffDetailInfoUI = null;
    /// <summary>
    /// A base card id of 0 marks a buff that came from the class. GetBuffFromName then returns a
    /// fixed text instead of a card name.
    /// </summary>
    private const int CARD_ID_CLASS = 0;

    /// <summary>
    /// GetBuffWindowOffset stores its last result here. UpdateBuffInfo reuses the y value so that
    /// it can resize without repeating the side selection.
    /// </summary>
    private Vector3 _currentBuffWindowOffset = Vector3.zero;


    [SerializeField]
    private BoxCollider _buffPanelCollider;
    /// <summary>
    /// Height budget for the whole panel. SetupPanelWithVariableHeight subtracts the card panels
    /// from it, after adding the window offset's y.
    /// </summary>
    private const float MAX_HEIGHT = 598;

    /// <summary>
    /// Set through SetKeyBtnActive. SetupPanelTouchEvent attaches the keyword button handler only
    /// when this is true.
    /// </summary>
    private bool _hasKeyword = false;

    private string _divergenceId = string.Empty;

    public const string PREFAB_PATH = "Prefab/UI/DetailPanel";

    /// <summary>
    /// CreateNextPanel sets _nextPanel, and SetParent sets _parentPanel. A panel with a parent is
    /// anchored beneath it instead of using its own UIAnchor.
    /// </summary>
    private DetailPanelControl _nextPanel;
    private DetailPanelControl _parentPanel;

    /// <summary>
    /// Runs once. It wires the button handlers, localizes the button labels, moves the panel
    /// off-screen and captures the default positions. GetShowPos, ResetDetailPosition and StartHide
    /// depend on those positions. It also attaches atlases and applies the size option.
    /// </summary>
    private void Start()
    {
        _evolutionConfirmation = new Wizard.Battle.UI.EvolutionConfirmation(transform);
        _evolutionButtonUiLabel = EvolutionButton.transform.Find("Label").GetComponent<UILabel>();
        _evolutionButtonUiLabel.text = Wizard.Data.SystemText.Get("Battle_0117");
        EvolutionButton.onClick.Clear();
        // Ignored while watching a battle and for cards not in play. evoCard captures _card
        // because the confirmation callback runs later, and by then the panel may show another
        // card or have been hidden, which sets _card to null.
        EvolutionButton.onClick.Add(new EventDelegate(() =>
        {
            if (GameMgr.GetIns().IsWatchBattle)
            {
                return;
            }
            if (_battleMgr != null && _operateMgr != null && _card != null)
            {
                BattleCardBase evoCard = _card;
                if (_card.IsInplay)
                {
                    GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
                    // The dialog is shown only when the CONFIRM_EVOLVE preference is set or
                    // forceEvolutionConfirm is true. Otherwise the evolution starts at once.
                    if (PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.CONFIRM_EVOLVE) || forceEvolutionConfirm)
                    {
                        _battleMgr.BattlePlayer.PlayerBattleView.CallOnOpenEvolveDialoguePanel();
                        _evolutionConfirmation.Show(_battleMgr.BattlePlayer).onPushButton1 = () =>
                        {
                            OnTouchEvolutionButton(evoCard);
                        };
                    }
                    else
                    {
                        OnTouchEvolutionButton(evoCard);
                    }
                }
            }
        }));
        // One delegate serves both fusion buttons. It acts only for the viewer's own game, for a
        // card in hand, during that card owner's turn.
        var fusionEvent = new EventDelegate(() =>
        {
            if (GameMgr.GetIns().IsWatchBattle)
            {
                return;
            }
            if (_battleMgr != null && _operateMgr != null && _card != null && _card.IsInHand && _card.SelfBattlePlayer.IsSelfTurn)
            {
                OnTouchFusionButton(_card);
            }
        });
        FusionButton.onClick.Clear();
        FusionButton.onClick.Add(fusionEvent);

        _fusionButtonUiLabel = FusionButton.transform.Find("Label").GetComponent<UILabel>();
        _fusionButtonUiLabel.text = Wizard.Data.SystemText.Get("Battle_0506");

        NonFollowerFusionButton.defaultColor = new Color(1, 1, 1);
        NonFollowerFusionButton.onClick.Clear();
        NonFollowerFusionButton.onClick.Add(fusionEvent);
        _nonFollowerFusionButtonUiLabel = NonFollowerFusionButton.transform.Find("Label").GetComponent<UILabel>();
        _nonFollowerFusionButtonUiLabel.text = Wizard.Data.SystemText.Get("Battle_0506");

        _predictionWaitTime = null;
        // Pressing records the real time for Update's long-press check. Releasing or dragging off
        // clears the timer and any evolution preview already shown.
        UIEventListener.Get(EvolutionButton.gameObject).onPress = (obj, isPress) =>
        {
            if (isPress)
            {
                _predictionWaitTime = Time.realtimeSinceStartup;
            }
            else
            {
                _predictionWaitTime = null;
                _battleMgr.Prediction.Clear();
            }
        };
        UIEventListener.Get(EvolutionButton.gameObject).onDragOut = (obj) =>
        {
            _predictionWaitTime = null;
            _battleMgr.Prediction.Clear();
        };

        _normalLightFrame = FollowerPanel.transform.Find("LightFrame").gameObject;
        _evoLightFrame = EvoPanel.transform.Find("LightFrame").gameObject;

        DefaultPanelPos = MainPanel.transform.localPosition;
        // The panel starts hidden: shifted far left and fully transparent.
        MainPanel.transform.localPosition = DefaultPanelPos + Vector3.left * HIDE_DISTANCE;
        MainPanel.alpha = 0.0f;
        IsShow = false;

        DefaultNorPanelPos = FollowerPanel.transform.localPosition;
        DefaultEvoPanelPos = EvoPanel.transform.localPosition;

        SystemText text = Wizard.Data.SystemText;
        EvoTargetPanel.transform.Find("Label").GetComponent<UILabel>().text = text.Get("Battle_0117");

        // These objects get their UI atlases attached through UIManager before the panel is first
        // drawn.
        var atlas = new List<GameObject>();
        atlas.Add(base.gameObject);
        atlas.Add(FollowerPanel);
        atlas.Add(EvoPanel);
        atlas.Add(_buffPanelSprite.gameObject);
        atlas.Add(EvoTargetPanel);
        UIManager.GetInstance().AttachAtlas(atlas);

        SetSize(OptionSettingWindow.GetBattleDetailPanelSizePercent());

        _followerPanel.Initialize();
        _followerEvoPanel.Initialize();
        _nonFollowerPanel.Initialize();
        // On iPhone X layouts, AnchorL is shifted 44 pixels on x.
        if (UIManager.IsIphoneX)
        {
            UIAnchor anchor = transform.Find("AnchorL").GetComponent<UIAnchor>();
            if (anchor != null)
            {
                anchor.pixelOffset = new Vector2(44, 0);
                anchor.enabled = true;
            }
        }
    }

    /// <summary>
    /// Holds the time the evolve button was pressed, or null when no long press is pending.
    /// </summary>
    float? _predictionWaitTime;
    const float LONG_PRESS_TIME = 0.2f;
    void Update()
    {
        if (EvolutionButton.state == UIButtonColor.State.Pressed)
        {
            if (_predictionWaitTime != null)
            {
                // For example, a press at 10.00 s of real time passes the 0.2 s threshold at about
                // 10.21 s. The preview fires once, and nulling the timer stops it from firing
                // again until the next press.
                if (_predictionWaitTime.Value + LONG_PRESS_TIME < Time.realtimeSinceStartup)
                {
                    _battleMgr.Prediction.Evolve(_card);
                    _predictionWaitTime = null;
                }
            }
        }
        else
        {
            _predictionWaitTime = null;
        }

        AdjustColliderCenter();
    }

    /// <summary>
    /// Hide runs first and clears _card, which is why the card comes in as a parameter. Outside the
    /// player's turn only a trace log is written. Otherwise it unselects any clicked log item,
    /// marks evolution skill selection, registers an evolution touch processor and disables the
    /// menu.
    /// </summary>
    private void OnTouchEvolutionButton(BattleCardBase card)
    {
        Hide();
        if (!_battleMgr.BattlePlayer.IsSelfTurn)
        {
            LocalLog.AccumulateLastTraceLog("OnTouchEvolutionButton selfTurn");
            return;
        }

        var logMgr = Wizard.Battle.UI.BattleLogManager.GetInstance();
        if (logMgr._clickSubLogItem != null)
        {
            logMgr._clickSubLogItem.OnUnClickLog();
        }

        _battleMgr.BattlePlayer.PlayerBattleView._isEvolutionSkillSelect = true;
        TouchControl touchControl = _battleMgr.TouchControl;
        touchControl.RegisterTouchProcessor(touchControl.CreateEvolutionSimpleProcessor(card));
        _battleMgr.BattleUIContainer.DisableMenu();
    }

    /// <summary>
    /// Works like the evolve path, except that the clicked log item is unselected before the turn
    /// check. FirstOrDefault yields null if the card has no Skill_fusion, and that null is passed
    /// on to the processor.
    /// </summary>
    private void OnTouchFusionButton(BattleCardBase card)
    {
        Hide();
        var logMgr = Wizard.Battle.UI.BattleLogManager.GetInstance();
        if (logMgr._clickSubLogItem != null)
        {
            logMgr._clickSubLogItem.OnUnClickLog();
        }

        if (!_battleMgr.BattlePlayer.IsSelfTurn)
        {
            LocalLog.AccumulateLastTraceLog("OnTouchFusionButton selfTurn");
            return;
        }

        TouchControl touchControl = _battleMgr.TouchControl;

        SkillBase fusionSkill = card.Skills.FirstOrDefault(s => s is Skill_fusion);
        touchControl.RegisterTouchProcessor(new FusionSimpleProcessor(_battleMgr, card, fusionSkill));
        _battleMgr.BattleUIContainer.DisableMenu();
    }

   /// <summary>
   /// Returns at once. The panel fills in later, when StartShow finishes waiting for the header
   /// texture on the BattleCoroutine runner.
   /// </summary>
   public void Show(BattleManagerBase battleMgrBase, OperateMgr operateMgr, BattleCardBase card, ShowRequest showRequest)
    {
        BattleCoroutine.GetInstance().StartCoroutine(StartShow(battleMgrBase, operateMgr, card, showRequest));
    }

    /// <summary>
    /// cards must hold at least one element. The first card is shown here with every option. The
    /// remaining cards are passed down the chain, one per panel, with only showRequest and
    /// isRobBuff carried along. For example, with three cards this panel shows cards[0], the next
    /// panel is given [1,2], and its next panel is given [2]. Cards beyond the chain's length are
    /// not shown.
    /// </summary>
    public void ShowList(BattleManagerBase battleMgrBase, OperateMgr operateMgr, List<BattleCardBase> cards, ShowRequest showRequest, bool isRobBuff, BattleLogItem.CardTextureOption textureOption = BattleLogItem.CardTextureOption.Null, string divergenceId = "", int logTextureId = 0)
    {
        BattleCoroutine.GetInstance().StartCoroutine(StartShow(battleMgrBase, operateMgr, cards[0], showRequest, textureOption, isRobBuff, divergenceId, logTextureId));

        if (_nextPanel && cards.Count > 1)
        {
            _nextPanel.SetParent(this);
            var cardList = new List<BattleCardBase>(cards.GetRange(1, cards.Count - 1));
            _nextPanel.ShowList(battleMgrBase, operateMgr, cardList, showRequest, isRobBuff);
        }
    }

    /// <summary>
    /// Instantiates another DetailPanel prefab under the battle UI container, stores it as
    /// _nextPanel and anchors it beneath this panel through SetParent.
    /// </summary>
    public void CreateNextPanel()
    {
        GameMgr gameMgr = GameMgr.GetIns();
        BattleManagerBase battleMgr = BattleManagerBase.GetIns();
        GameObject go = gameMgr.GetGameObjMgr().AddUIContainerChildPrefab(PREFAB_PATH);
        go.transform.parent = battleMgr.BtlUIContainer.transform;
        _nextPanel = go.GetComponent<DetailPanelControl>();
        _nextPanel.SetParent(this);
    }

    /// <summary>
    /// Rebuilds description text for the card being shown. It does nothing when the panel is hidden
    /// or there is no card. It also does nothing for the opponent's card in hand unless admin watch
    /// is on. Class cards are skipped, and log requests use preprocessed text.
    /// </summary>
    public void UpdateCardDescription()
    {
        if (!IsShow)
        {
            return;
        }
        if (_card == null)
        {
            return;
        }
        if (_card.IsInHand && !_card.IsPlayer && !GameMgr.GetIns().IsAdminWatch)
        {
            return;
        }
        bool preProcessed = (ShowRequest.BATTLELOG == _showRequest || ShowRequest.DESTROYLOG == _showRequest);
        if (!_card.IsClass)
        {
            if (_card.IsUnit)
            {
                // When the log points at another card, or a choice-evolution card has a log id,
                // the evolved text comes from master data for _logTextureId. Otherwise it comes
                // from the card itself.
                string evoDesc = (IsEvolveToOtherCardLog || (_card.IsChoiceEvolutionCard && _logTextureId != 0)) ? CardMaster.GetInstanceForBattle().GetCardParameterFromId(_logTextureId).EvoSkillDescription : _card.EvoSkillDescription(null, preProcessed, _isRobBuff);
                SetFollowerDetailLabel(_card.SkillDescription(null, preProcessed, _isRobBuff, _divergenceId), evoDesc, Underline.gameObject.activeSelf, false);
            }
            else
            {
                SetDescLabelText(_nonFollowerPanel, _card.SkillDescription(null, preProcessed, false, _divergenceId), false, false, false);
                _nonFollowerPanel._bg.bottomAnchor.relative = 0;
                _nonFollowerPanel._bg.bottomAnchor.absolute = -DETAIL_PANEL_INTERVAL;
                _buffTopAnchor.topAnchor.target = _nonFollowerPanel._bg.transform;
            }
            // Toggling Window off and on runs its children's disable and enable handlers again, so
            // the new text is laid out.
            Window.SetActive(false);
            Window.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes this panel and the detail manager's sub panel together.
    /// </summary>
    public void UpdateCardDescriptionOnEvent()
    {
        UpdateCardDescription();
        BattleManagerBase.GetIns().DetailMgr.SubDetailPanelControl.UpdateCardDescription();
    }

    /// <summary>
    /// Integer division keeps the digits above the millions. For example, 910012345 / 1000000 = 910
    /// gives true, while 100012345 gives 100 and 0 gives 0, both false.
    /// </summary>
    private bool IsEvolveToOtherCardLog
    {
        get{ return _logTextureId / 1000000 == 910;}
    }

    /// <summary>
    /// Steps run in this order: store state, pick the texture option and parameter source, wait for
    /// the header texture, fill labels, set up buttons, anchor the buff area, fade in and build
    /// buffs on the first show, then position. Events are removed from the incoming card before
    /// AddCardEvent adds them, so showing the same card twice does not add OnDestroyCard twice.
    /// </summary>
    private IEnumerator StartShow(BattleManagerBase battleMgrBase, OperateMgr operateMgr, BattleCardBase card, ShowRequest showRequest, BattleLogItem.CardTextureOption textureOption = BattleLogItem.CardTextureOption.Null, bool isRobBuff = false, string divergenceId = "", int logTextureId = 0)
    {
        gameObject.SetActive(true);
        RemoveCardEvent(card);

        _card = card;
        _battleMgr = battleMgrBase;
        _operateMgr = operateMgr;
        _text = Wizard.Data.SystemText;
        _showRequest = showRequest;
        _isRobBuff = isRobBuff;
        _divergenceId = divergenceId;
        _logTextureId = logTextureId;

        // Forced evolution applies when the log points at another card, or when a choice-evolution
        // card has no log id. A choice-evolution card with a log id is forced to its normal side.
        // Every other case keeps the caller's option.
        if (IsEvolveToOtherCardLog || (card.IsChoiceEvolutionCard && logTextureId == 0))
        {
            textureOption = BattleLogItem.CardTextureOption.ForceEvolution;
        }
        else if (card.IsChoiceEvolutionCard || card.IsChoiceEvolutionCardBeforeUpdateBuildInfo) //進化先選択カード または
        {
            if (logTextureId != 0) //ログ表示を対象カードにする時のみ
            {
                textureOption = BattleLogItem.CardTextureOption.ForceNormal;
            }
        }
        // Cost, stats, name and header art come from cardParam. It is the master data for
        // logTextureId in the same cases that force a texture, and the card's base parameter
        // otherwise.
        var cardParam = (IsEvolveToOtherCardLog || ((card.IsChoiceEvolutionCard || card.IsChoiceEvolutionCardBeforeUpdateBuildInfo) && logTextureId != 0)) ? CardMaster.GetInstanceForBattle().GetCardParameterFromId(logTextureId) : card.BaseParameter; //変身スキル対象のカードIDに変更
        DetailPanelInfo currentPanel = _followerPanel;
        if (!card.IsUnit)
        {
            currentPanel = _nonFollowerPanel;
        }

        GameMgr gameMgr = GameMgr.GetIns();
        DataMgr dataMgr = gameMgr.GetDataMgr();
        // Defaults to 1. For class cards, story and puzzle modes use the player character's
        // class_id, other modes use the player class id, and the enemy always uses
        // GetEnemyClassId. Other cards use their own clan. For example, clanId 3 selects the
        // sprite "battle_card_info_03".
        int clanId = 1;
        bool isSkipOption = (_showRequest == ShowRequest.BATTLELOG || _showRequest == ShowRequest.DESTROYLOG);
        if (dataMgr.m_BattleType == DataMgr.BattleType.Story || GameMgr.GetIns().IsPuzzleQuest)
        {
            if (card.IsPlayer)
            {
                clanId = (int)(card.IsClass ? ((CardBasePrm.ClanType)(dataMgr.GetCharaPrmByCharaId(((ClassBattleCardBase)(card)).CharaId).class_id))
                                     : (card.BaseParameter.Clan));
            }
            else
            {
                clanId = (int)(card.IsClass ? ((CardBasePrm.ClanType)dataMgr.GetEnemyClassId())
                                     : card.BaseParameter.Clan);
            }
        }
        else
        {
            if (card.IsPlayer)
            {
                clanId = (int)(card.IsClass ? ((CardBasePrm.ClanType)dataMgr.GetPlayerClassId())
                                     : (card.BaseParameter.Clan));
            }
            else
            {
                clanId = (int)(card.IsClass ? ((CardBasePrm.ClanType)dataMgr.GetEnemyClassId())
                                     : card.BaseParameter.Clan);
            }
        }

        string bgCardName = string.Format("battle_card_info_{0}", clanId.ToString("00"));
        if (currentPanel._classBG.spriteName != bgCardName)
        {
            currentPanel._classBG.spriteName = bgCardName;
        }
        // The callback may run inside the load call if the asset is already loaded, and then the
        // loop never yields. Otherwise the rest of StartShow waits, frame by frame, until the
        // callback runs.
        bool loaded = false;
        System.Action<Texture> cbOnLoaded = t =>
        {
            loaded = true;
        };

        // Header choice: class cards use the character skin header. Destroy or deck lists and
        // ForceNormal use the normal art. ForceEvolution uses the evolved art. Any other case
        // follows the card's current evolution state.
        if(card.IsClass)
        {
            LoadClassHeaderTexture(((ClassBattleCardBase)(card)).CharaId, currentPanel._logImage, cbOnLoaded);
        }
        else if(IsDestroyOrDeckCardList(showRequest) || textureOption == BattleLogItem.CardTextureOption.ForceNormal)
        {
            LoadCardHeaderTexture(cardParam.NormalCardId, card.IsUnit, currentPanel._logImage, false, false, cbOnLoaded);
        }
        else if(textureOption == BattleLogItem.CardTextureOption.ForceEvolution)
        {
            LoadCardHeaderTexture(cardParam.NormalCardId, card.IsUnit, currentPanel._logImage, true, false, cbOnLoaded);
        }
        else
        {
            LoadCardHeaderTexture(cardParam.NormalCardId, card.IsUnit, currentPanel._logImage, card.IsEvolution, false, cbOnLoaded);
        }
        while (!loaded)
        {
            yield return null;
        }

        ResetDetailPosition();
        // Non-follower layout: class cards hide the cost and description, other non-followers show
        // the cost from cardParam, and only the non-follower root stays active.
        if (!card.IsUnit)
        {
            FollowerPanel.SetActive(true);
            EvoPanel.SetActive(false);
            if (card.IsClass) {
                _nonFollowerPanel._costSprite.gameObject.SetActive(false);
                _nonFollowerPanel._costLabel.gameObject.SetActive(false);
                _nonFollowerPanel._detailLabel.gameObject.SetActive(false);
            } else {
                _nonFollowerPanel._costSprite.gameObject.SetActive(true);
                _nonFollowerPanel._costLabel.gameObject.SetActive(true);
                _nonFollowerPanel._costLabel.text = cardParam.Cost.ToString();
                _nonFollowerPanel._detailLabel.gameObject.SetActive(true);
            }
            _normalLightFrame.SetActive(true);

            _nonFollowerPanel._root.SetActive(true);
            _followerPanel._root.SetActive(false);
            _followerEvoPanel._root.SetActive(false);

            SetDescLabelText(_nonFollowerPanel, card.SkillDescription(null, isSkipOption, false, _divergenceId), false, false, true);
            if(battleMgrBase != null)
            {
                FixCollider(_nonFollowerPanel);
            }
        }
        else
        {
            FollowerPanel.SetActive(true);
            _followerPanel._costLabel.text = cardParam.Cost.ToString();
            FollowerAtkLabel.text = cardParam.Atk.ToString();
            FollowerLifeLabel.text = cardParam.Life.ToString();
            EvoPanel.SetActive(true);
            EvoTitleLabel.text = _text.Get("Card_0038");
            EvoAtkLabel.text = cardParam.EvoAtk.ToString();
            EvoLifeLabel.text = cardParam.EvoLife.ToString();

            // List views light neither frame. Otherwise the lit frame marks the side being shown,
            // and a forced texture option overrides the card's own state.
            if(IsDestroyOrDeckCardList(showRequest))
            {
                _normalLightFrame.SetActive(false);
                _evoLightFrame.SetActive(false);
            }
            else
            {
                bool isEvolution = card.IsEvolution;
                if(textureOption == BattleLogItem.CardTextureOption.ForceNormal)
                {
                    isEvolution = false;
                }
                else if(textureOption == BattleLogItem.CardTextureOption.ForceEvolution)
                {
                    isEvolution = true;
                }
                _normalLightFrame.SetActive(!isEvolution);
                _evoLightFrame.SetActive(isEvolution);
            }
            // For the player's own card in play during their turn with no attacks left, an
            // attack-finished effect is queued on the card's view.
            if (card.SelfBattlePlayer.IsSelfTurn && card.IsPlayer && card.IsInplay && card.AttackableCount <= 0)
            {
                _battleMgr.VfxMgr.RegisterImmediateVfx(card.BattleCardView.ShowAttackFinished());
            }
        }
        AddCardEvent(card);

        // This must run before the description is set, because the underline active states read
        // just below are decided here.
        EvolutionConfigSetup(card, _text, showRequest);

        if (card.IsUnit)
        {
            string evoDesc = (IsEvolveToOtherCardLog || (card.IsChoiceEvolutionCard && logTextureId != 0 )) ? cardParam.EvoSkillDescription :  card.EvoSkillDescription(null, isSkipOption, isRobBuff);
            SetFollowerDetailLabel(card.SkillDescription(null, isSkipOption, isRobBuff), evoDesc, Underline.gameObject.activeSelf, true);
            _buffTopAnchor.topAnchor.target = _followerEvoPanel._bg.transform;
        }
        else
        {
            if (card.IsClass)
            {
                // For class cards, the background bottom is pinned 13 above its top edge (relative
                // 1), and the buff area starts 8 below the background.
                _nonFollowerPanel._bg.bottomAnchor.relative = 1;
                _nonFollowerPanel._bg.bottomAnchor.absolute = CLASS_BUFF_HEADER_OFFSET;
                _buffTopAnchor.topAnchor.target = _nonFollowerPanel._bg.transform;
                _buffTopAnchor.topAnchor.relative = 0;
                _buffTopAnchor.topAnchor.absolute = -DETAIL_PANEL_INTERVAL;
            }
            else
            {
                _nonFollowerPanel._bg.bottomAnchor.relative = 0;
                _nonFollowerPanel._bg.bottomAnchor.absolute = -DETAIL_PANEL_INTERVAL;
                // When fusion is offered, the background is shortened by a further 75, and the
                // description is set again with the fourth flag true.
                if (NonFollowerFusionUnderline.gameObject.activeSelf)
                {
                    _nonFollowerPanel._bg.bottomAnchor.absolute -= NON_FOLLOWER_FUSION_MAGINE;
                    SetDescLabelText(_nonFollowerPanel, card.SkillDescription(null, isSkipOption, false, _divergenceId), false, true, true);
                }
                _buffTopAnchor.topAnchor.target = _nonFollowerPanel._bg.transform;
            }
        }
        // Applies the new anchor targets at once, so the buff area is placed correctly before the
        // panel is positioned.
        _buffTopAnchor.ResetAnchors();
        _buffTopAnchor.UpdateAnchors();
        // The necromance sprite moves under whichever root is active, its local y is reset to 0,
        // and its alpha tween plays again.
        if (ShowNecromanceSprite)
        {
            NormalNecromanceSprite.SetActive(true);
            if (_followerPanel._root.activeInHierarchy)
            {
                NormalNecromanceSprite.transform.parent = _followerPanel._root.transform;
            }
            else
            {
                NormalNecromanceSprite.transform.parent = _nonFollowerPanel._root.transform;
            }
            NormalNecromanceSprite.transform.localPosition = new Vector3(NormalNecromanceSprite.transform.localPosition.x, 0, NormalNecromanceSprite.transform.localPosition.z);
            TweenAlpha ta = NormalNecromanceSprite.GetComponent<TweenAlpha>();
            ta.enabled = true;
            ta.PlayForward();
        }
        else
        {
            NormalNecromanceSprite.SetActive(false);
        }

        if (!card.IsUnit)
        {
            _nonFollowerPanel._scrollView.transform.localPosition = new Vector3(_nonFollowerPanel._scrollView.transform.localPosition.x, NONFOLOWER_SCROLLVIEW_POS_Y, _nonFollowerPanel._scrollView.transform.localPosition.z);
            _nonFollowerPanel._detailLabel.transform.localPosition = new Vector3(_nonFollowerPanel._detailLabel.transform.localPosition.x, NONFOLOWER_DETAILLABEL_POS_Y, _nonFollowerPanel._detailLabel.transform.localPosition.z);
        }

        if (card.IsClass)
        {
            // Class name comes from the character data. The class label is blank if
            // hide_class_name is set. Otherwise the sub class name is appended after "/" when the
            // sub class id is not 10, giving text such as "ClanA/ClanB".
            ClassCharacterMasterData charaData = dataMgr.GetCharaPrmByCharaId(((ClassBattleCardBase)(card)).CharaId);
            currentPanel._nameLabel.text = charaData.chara_name;
            if (charaData.hide_class_name)
            {
                currentPanel._classLabel.text = "";
            }
            else
            {
                currentPanel._classLabel.text = dataMgr.GetClanNameByKey(clanId);
                //サブクラススキル使用中はサブクラススキルを表示(クラスを変更して定義）
                if(card.IsPlayer)
                {
                    if(dataMgr.GetPlayerSubClassId() != 10)
                    {
                        currentPanel._classLabel.text += "/" + dataMgr.GetClanNameByKey(dataMgr.GetPlayerSubClassId());
                    }
                }else
                {
                    if(dataMgr.GetEnemySubClassId() != 10)
                    {
                        currentPanel._classLabel.text += "/" + dataMgr.GetClanNameByKey(dataMgr.GetEnemySubClassId());
                    }
                }
            }
        }
        else
        {
            currentPanel._nameLabel.text = cardParam.CardName;
            int clan = (int)cardParam.Clan;
            // A TribeName of "ALL" shows the clan alone. Any other tribe is shown as "Clan /
            // Tribe".
            if (cardParam.TribeName == "ALL")
            {
                currentPanel._classLabel.text = dataMgr.GetClanNameByKey(clan);
            } else {
                currentPanel._classLabel.text = dataMgr.GetClanNameByKey(clan) + " / " + cardParam.TribeName;
            }
        }
        gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_CARD_INFO_SMALL);
        // Captured before IsShow changes, so the slide-in runs only on the first show. Re-showing
        // while visible skips the fade and does not rebuild the buff list. It only hides the list
        // when the new card has no buffs.
        var isShowAnimation = !IsShow;
        if (!IsShow)
        {
            IsShow = true;
            iTween.Stop(MainPanel.gameObject);
            yield return null;
            // The panel waits one frame after stopping iTween. IsShow is checked again because
            // Hide may have run during that frame.
            if (IsShow)
            {
                MainPanel.alpha = 0.0f;
                TweenAlpha.Begin(MainPanel.gameObject, 0.1F, 1.0F);
                // && binds tighter than ||, so the list is hidden when there are no buffs and no
                // free-evolve entries, or for EVOLUTION_SELECT, a non-class card in BATTLELOG, a
                // destroy or deck list, or BUFF_DETAIL. A class card in BATTLELOG with buffs keeps
                // its list.
                if ((card.BuffInfoList.Count <= 0) && (!IsNeedNoConsumeEp(card)) || (showRequest == ShowRequest.EVOLUTION_SELECT ||
                                   showRequest == ShowRequest.BATTLELOG && !card.IsClass||
                                   IsDestroyOrDeckCardList(showRequest) ||
                                   showRequest == ShowRequest.BUFF_DETAIL))
                {
                    _buffRoot.gameObject.SetActive(false);
                }
                else
                {
                    _buffRoot.gameObject.SetActive(true);
                    AddBuffInfo(card, showRequest);
                }
            }
        }
        else
        {
            if (card.BuffInfoList.Count <= 0)
            {
                _buffRoot.gameObject.SetActive(false);
            }
        }

        SetupPanelTouchEvent(showRequest, cardParam);

        Window.SetActive(false);
        Window.SetActive(true);

        // Puts the main scroll view back inside its bounds and at its start position for the new
        // content.
        _mainPanelScrollView.RestrictWithinBounds(true);
        _mainPanelScrollView.ResetPosition();

        MainPanel.transform.localPosition = GetShowPos(showRequest);
        // A class card opened from the battle log takes the log window's world y and is then
        // offset so that the bottoms line up.
        if(card.IsClass && showRequest == ShowRequest.BATTLELOG)
        {
            MainPanel.transform.position = new Vector3(MainPanel.transform.position.x ,BattleLogManager.GetInstance()._logWindow.transform.position.y, MainPanel.transform.position.z); //バトルログの位置に合わせる
            MainPanel.transform.localPosition += BATTLELOG_BUFF_SAME_BOTTOM_OFFSET;
        }

        // iTween.MoveFrom starts the panel 5 units lower and eases it up to the position just set,
        // over 0.1 s.
        if (isShowAnimation)
        {
            iTween.MoveFrom(MainPanel.gameObject, iTween.Hash(
                    "x", MainPanel.transform.localPosition.x,
                    "y", MainPanel.transform.localPosition.y - 5,
                    "z", MainPanel.transform.localPosition.z,
                    "islocal", true,
                    "time", .1f,
                    "easetype", iTween.EaseType.easeOutCubic
                ));
        }

        // Runs last, because the parent's lowest visible widget may have changed while it was
        // being shown.
        UpdateParentAnchor();
    }

    private Vector3 GetShowPos(ShowRequest showRequest)
    {
        return DefaultPanelPos + GetBuffWindowOffset(showRequest);
    }

    /// <summary>
    /// Also stores the result in _currentBuffWindowOffset. For BUFF_DETAIL it reads the main detail
    /// panel's side. If the main panel is on the right, this panel is anchored right and shifted
    /// 434 to the left. Otherwise it is shifted 434 to the right.
    /// </summary>
    Vector3 GetBuffWindowOffset(ShowRequest showRequest)
    {
        switch (showRequest)
        {
            case ShowRequest.MULLIGAN:
                _currentBuffWindowOffset = MULLIGAN_DETAIL;
                break;
            case ShowRequest.BATTLELOG:
            case ShowRequest.DESTROYLOG:
            case ShowRequest.DECK_SUMMON_CARD_LIST:
                _currentBuffWindowOffset = BATTLELOG_DETAIL;
                break;
            case ShowRequest.BUFF_DETAIL:
                if (BattleManagerBase.GetIns().DetailMgr.DetailPanelControl.IsDisplayedRight())
                {
                    SetScreenPosition(true);
                    _currentBuffWindowOffset = BUFF_LOG_DETAIL_LEFT;
                }
                else
                {
                    _currentBuffWindowOffset = BUFF_LOG_DETAIL_RIGHT;
                }
                break;
            default:
                _currentBuffWindowOffset = Vector3.zero;
                break;
        }
        return _currentBuffWindowOffset;
    }

    /// <summary>
    /// True only when AnchorL still has a UIAnchor set to TopRight. A chained panel has its
    /// UIAnchor removed in SetParent, so it reports false.
    /// </summary>
    public bool IsDisplayedRight()
    {
        UIAnchor anchor = transform.Find("AnchorL").GetComponent<UIAnchor>();
        return anchor != null && anchor.side == UIAnchor.Side.TopRight;
    }

    /// <summary>
    /// Keyword events are first reset with a null handler, and the buff collider's click is
    /// cleared. The keyword handler is attached again only outside evolution selection and only
    /// when SetKeyBtnActive reported a keyword.
    /// </summary>
    private void SetupPanelTouchEvent(ShowRequest showRequest, CardParameter cardParam)
    {
        SetDetailKeywordEvent(null, _card, cardParam);
        UIEventListener.Get(_buffPanelCollider.gameObject).onClick = null;
        if (ShowRequest.EVOLUTION_SELECT != showRequest && _hasKeyword)
        {
            SetDetailKeywordEvent(battleButtonControl.OnPressKeyBtn, _card, cardParam);
        }
    }

    /// <summary>
    /// Nothing happens until the returned effect runs. It then parents the evolve target onto the
    /// card view at local (0, 18.5, -1), scales it to 1.6 and starts the frame effect.
    /// </summary>
    public VfxBase ShowEvolutionButton(BattleCardBase card)
    {
        return InstantVfx.Create(() =>
        {
            EvoTargetPanel.transform.parent = card.BattleCardView.Transform;
            EvoTargetPanel.transform.localPosition = new Vector3(0, 18.5f, -1f);
            EvoTargetPanel.SetActive(true);
            GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_FRAME_BTN_2, EvoTargetPanel);
            // 目指したいサイズ / 拡大前のサイズ
            EvoTargetPanel.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            EvoTargetPanel.transform.localEulerAngles = new Vector3(0, 0, 0);
        });
    }

    /// <summary>
    /// Decides in order. Spectators see no buttons. A normal-request card in hand during its
    /// owner's turn with a fusion skill gets the fusion button, enabled by IsFusionable. Ineligible
    /// requests or card states hide everything. Otherwise the evolve area shows a disabled button,
    /// a countdown, or a button enabled by AreCanEvolveConditionsFulfilled. _showRequest and
    /// showRequest hold the same value here, because StartShow stores it before the call.
    /// </summary>
    private void EvolutionConfigSetup(BattleCardBase targetCard, SystemText text, ShowRequest showRequest)
    {
        // Followers use the evolve-row fusion widgets. Non-followers use their own button, label
        // and underline.
        UIButton fusionButton = targetCard.IsUnit ? FusionButton : NonFollowerFusionButton;
        UILabel fusionButtonUiLabel = targetCard.IsUnit ? _fusionButtonUiLabel : _nonFollowerFusionButtonUiLabel;
        UISprite fusionUnderline = targetCard.IsUnit ? Underline : NonFollowerFusionUnderline;
        if (GameMgr.GetIns().IsWatchBattle)
        {
            fusionUnderline.gameObject.SetActive(false);
            fusionButton.gameObject.SetActive(false);
            fusionButtonUiLabel.gameObject.SetActive(false);
            EvolutionButton.gameObject.SetActive(false);
            EvolutionComment.gameObject.SetActive(false);
            return;
        }

        if (_showRequest == ShowRequest.NORMAL &&
            targetCard.IsInHand &&
            targetCard.SelfBattlePlayer.IsSelfTurn &&
            targetCard.HasFusionSkill)
        {
            fusionUnderline.gameObject.SetActive(true);
            fusionButton.isEnabled = targetCard.IsFusionable;
            fusionButton.UpdateColor(true);
            fusionButton.gameObject.SetActive(true);
            EvolutionButton.gameObject.SetActive(false);
            EvolutionComment.gameObject.SetActive(false);
        }
        else if (showRequest == ShowRequest.EVOLUTION_SELECT || showRequest == ShowRequest.BATTLELOG ||
            IsDestroyOrDeckCardList(showRequest) ||
            showRequest == ShowRequest.BUFF_DETAIL ||
            targetCard.IsEvolution ||
            !targetCard.IsUnit || !targetCard.IsInplay || !targetCard.SelfBattlePlayer.IsSelfTurn || !targetCard.IsPlayer)
        {
            fusionUnderline.gameObject.SetActive(false);
            EvolutionButton.gameObject.SetActive(false);
            EvolutionComment.gameObject.SetActive(false);
            fusionButton.gameObject.SetActive(false);
        }
        else
        {
            EvolutionButton.UpdateColor(true);
            fusionButton.gameObject.SetActive(false);
            if (!targetCard.SelfBattlePlayer.NowTurnEvol)
            {
                fusionUnderline.gameObject.SetActive(true);
                EvolutionButton.isEnabled = false;
                EvolutionButton.gameObject.SetActive(true);
                EvolutionComment.gameObject.SetActive(false);
            }
            else if (targetCard.SelfBattlePlayer.EvolveWaitTurnCount > 0)
            {
                fusionUnderline.gameObject.SetActive(true);
                // The countdown text receives the wait count as its argument. For example, 2
                // passes "2" to "Battle_0114".
                EvolutionComment.text = text.Get("Battle_0114", new string[] { targetCard.SelfBattlePlayer.EvolveWaitTurnCount.ToString() });
                EvolutionComment.gameObject.SetActive(true);
                EvolutionButton.gameObject.SetActive(false);
            }
            else if (targetCard.CanEvolution(false, true) && targetCard.IsInplay && !_battleMgr.IsStopOperate)
            {
                fusionUnderline.gameObject.SetActive(true);
                EvolutionButton.isEnabled = targetCard.AreCanEvolveConditionsFulfilled;
                EvolutionButton.gameObject.SetActive(true);
                EvolutionComment.gameObject.SetActive(false);
            }
            else
            {
                fusionUnderline.gameObject.SetActive(true);
                EvolutionButton.isEnabled = false;
                EvolutionButton.gameObject.SetActive(true);
                EvolutionComment.gameObject.SetActive(false);
            }
        }
    }

    public void Hide()
    {
        StartHide();
    }

    /// <summary>
    /// Size and buff-detail flags are reset first. IsShow becomes false before the one-time
    /// callback, so handlers see the panel as hidden. Events are removed while _card still refers
    /// to the card, and only then is _card cleared. Finally the object is deactivated, the chain is
    /// hidden, and the sub panel and keyword dialog close.
    /// </summary>
    private void StartHide()
    {
        SetSize(OptionSettingWindow.GetBattleDetailPanelSizePercent());
        if (_battleMgr != null)
        {
            _battleMgr.BattlePlayer.IsShowBuffDetail = false;
            _battleMgr.BattleEnemy.IsShowBuffDetail = false;
            if (_card != null)
            {
                _card.IsShowBuffDetail = false;
            }
        }
        IsShow = false;
        OnHideOneTime.Call();
        OnHideOneTime = null;
        RemoveCardEvent(_card);
        EvoTargetPanel.SetActive(false);
        GameMgr.GetIns().GetEffectMgr().Stop(EffectMgr.EffectType.CMN_FRAME_BTN_2);
        MainPanel.alpha = 0.0f;
        MainPanel.transform.localPosition = DefaultPanelPos + Vector3.left * HIDE_DISTANCE;
        iTween.Stop(MainPanel.gameObject);
        _mainPanelScrollView.currentMomentum = Vector3.zero;
        _card = null;
        base.gameObject.SetActive(false);

        _nonFollowerPanel._scrollView.currentMomentum = new Vector3(0, 0, 0);
        _nonFollowerPanel._scrollView.DisableSpring();
        _followerEvoPanel._root.SetActive(false);
        _nonFollowerPanel._root.SetActive(false);
        _followerEvoPanel._root.SetActive(false);

        if (_nextPanel)
        {
            _nextPanel.StartHide();
        }
        BattleManagerBase.GetIns().DetailMgr.SubDetailPanel.gameObject.SetActive(false);
        battleButtonControl.HideKeyWordDialog();
    }

    private void ResetDetailPosition()
    {
        FollowerPanel.transform.localPosition = DefaultNorPanelPos;
        EvoPanel.transform.localPosition = DefaultEvoPanelPos;
    }

    /// <summary>
    /// Builds the buff rows, picks the window offset and sizes the buff area. _card is checked
    /// again before SetupPanelWithVariableHeight, which reads _card.IsUnit.
    /// </summary>
    private void AddBuffInfo(BattleCardBase targetCard, ShowRequest request)
    {
        if (_card == null) return;

        float contentsHeight = SetupBuffContent(targetCard);

        Vector3 offset = GetBuffWindowOffset(request);

        if (_card == null) return;

        SetupPanelWithVariableHeight(contentsHeight, offset.y);

        _mainPanelScrollView.UpdateScrollbars();
        _mainPanelScrollView.RestrictWithinBounds(true);
        _mainPanelScrollView.ResetPosition();
        _buffPanelSprite.transform.Find("TitleLabel").GetComponent<UILabel>().text = _card.IsClass ? Wizard.Data.SystemText.Get("Battle_0495") : Wizard.Data.SystemText.Get("Battle_0443");
    }

    /// <summary>
    /// Refreshes buffs while visible. The list is hidden when the card has no BuffInfo entries. The
    /// size is recalculated with the stored offset, and the main scroll view is reset one frame
    /// later, after heights take effect.
    /// </summary>
    public void UpdateBuffInfo(BattleCardBase targetCard)
    {
        if (!IsShow)
        {
            return;
        }
        if (targetCard.BuffInfoList.Count == 0)
        {
            _buffRoot.gameObject.SetActive(false);
            return;
        }
        if (!_buffRoot.gameObject.activeSelf)
        {
            _buffRoot.gameObject.SetActive(true);
        }

        float contentsHeight = SetupBuffContent(targetCard);

        SetupPanelWithVariableHeight(contentsHeight, _currentBuffWindowOffset.y);
        _mainPanelScrollView.RestrictWithinBounds(true);
        BattleCoroutine.GetInstance().StartCoroutine(RepositionBuffContent());
        _buffPanelSprite.transform.Find("TitleLabel").GetComponent<UILabel>().text = _card.IsClass ? Wizard.Data.SystemText.Get("Battle_0495") : Wizard.Data.SystemText.Get("Battle_0443");
    }


    /// <summary>
    /// Reuses an inactive cached log item when one matches, otherwise creates one, then places it
    /// at the cursor. The evolved art is used for a copied buff taken from an evolution skill, and
    /// for an uncopied buff whose own skill is an evolution skill.
    /// </summary>
    private void MakeCardLogItem(BuffInfo buff, ref ItemCursor itemCursor)
    {
        BattleCardBase targetCard = buff.SkillFrom.SkillPrm.ownerCard;
        BattleLogItem logItem;
        BattleLogItem.CardTextureOption option = ( (buff.IsCopied && buff.IsCopiedEvolutionSkill) || (!buff.IsCopied && buff.IsEvolutionSkill)) ? BattleLogItem.CardTextureOption.ForceEvolution : BattleLogItem.CardTextureOption.ForceNormal;

        string divergenceId = string.Empty;
        if (buff.SkillFrom != null)
        {
            divergenceId = buff.DivergenceId;
        }

        // キャッシュからの取得を試みる.
        logItem = _cacheLogList.FirstOrDefault(
            cache =>
            {
                // Matching rules: the cached item must be inactive and have the same copied flag.
                // Copied buffs match the same previous owner on the side opposite _card. Ride,
                // burial-rite and reserve-token buffs match the same skill and base card.
                // Reserve-token buffs never take the general rule. Other buffs need the same owner
                // card, side and divergence id. Every rule also requires the same texture option.
                if (cache.gameObject.activeSelf)
                {
                    return false;
                }
                var isCopiedBuff = cache.IsCopiedBuff();
                if (buff.IsCopied != isCopiedBuff)
                {
                    return false;
                }

                var cacheTargettCard = cache.GetCard();
                if (buff.IsCopied && buff.PreviousOwner != null && buff.PreviousOwner == cacheTargettCard && _card.IsPlayer != cache.IsPlayer && cache.GetTextureOption() == option)
                {
                    return true;
                }
                if ((buff.IsGetonSkill || buff.IsSaveBurialRiteSkill || buff.IsReserveTokenDrawSkill) 
                    && cache.GetLogSkill() == buff.SkillFrom
                    && cacheTargettCard.BaseParameter.CardId == buff.BaseCardIDFrom
                     && cache.GetTextureOption() == option)
                {
                    return true;
                }
                if (buff.IsReserveTokenDrawSkill)
                {
                    return false;
                }

                return !buff.IsCopied && cacheTargettCard == buff.SkillFrom.SkillPrm.ownerCard && cacheTargettCard.IsPlayer == cache.IsPlayer && cache.GetTextureOption() == option && cache.DivergenceId == divergenceId;
            });

        // 見つからなかった場合生成する
        if (logItem == null)
        {
            // Trimming happens only once the cache holds more than 50 items. Items already shown
            // in this pass are active and survive, and every inactive item is destroyed.
            if(_cacheLogList.Count > CACHE_BUFF_LOG_MAX)
            {
                for (int i = _cacheLogList.Count - 1; i >= 0; --i)
                {
                    var cacheItem = _cacheLogList[i];
                    if(!cacheItem.gameObject.activeSelf)
                    {
                        GameObject.Destroy(cacheItem.gameObject);
                        _cacheLogList.RemoveAt(i);
                    }
                }
            }


            // Only copied buffs pass an explicit side to the log item. Otherwise isPlayer stays
            // null.
            bool? isPlayer = null;
            if (buff.IsCopied && buff.SkillFrom != null)
            {
                isPlayer = buff.IsPlayer;
            }
            // The logged card may be swapped in two steps. A non-class previous owner gives its
            // card id, on the side opposite _card. A burial-rite, ride or reserve-token buff then
            // uses BaseCardIDFrom on _card's side, and that second swap takes the first result as
            // its input.
            if(buff.PreviousOwner != null && !buff.PreviousOwner.IsClass)
            {
                targetCard = targetCard.SelfBattlePlayer.BattleMgr.CreateTransformCardRegisterVfx(targetCard, buff.PreviousOwner.CardId, !_card.IsPlayer);
            }
            if(buff.IsSaveBurialRiteSkill || buff.IsGetonSkill || buff.IsReserveTokenDrawSkill)
            {
                targetCard = targetCard.SelfBattlePlayer.BattleMgr.CreateTransformCardRegisterVfx(targetCard, buff.BaseCardIDFrom, _card.IsPlayer);
            }
            logItem = Wizard.Battle.UI.BattleLogManager.CreateBuffLogItem(targetCard, targetCard, buff.IsCopied, isPlayer, buff.IsReserveTokenDrawSkill, option);
            if (buff.IsReserveTokenDrawSkill)
            {
                logItem.UpdateLogType(Wizard.Battle.UI.LogType.ReserveToken);
            }
            logItem.SetLogSkill(buff.SkillFrom);
            _cacheLogList.Add(logItem);
        }

        // 表示順序を指定するために毎回Parent(表示パネル)やPositionの調整を行う.
        logItem.transform.SetParent(_buffContentsParent);
        logItem.transform.localScale = Vector3.one;

        logItem.SetDivergenceId(divergenceId);
        // For example, on an empty cursor the first row is centered at 0 - 3 - 23.5 = -26.5, and
        // the cursor moves down 53. The next row is centered at -79.5. Reserve-token rows keep the
        // item's own x.
        float positionY = itemCursor.AddAndGetCenterOffset(CLASS_BUFF_CORRECTION_COEFFICIENT);
        logItem.transform.localPosition = new Vector3(buff.IsReserveTokenDrawSkill ?logItem.GetPosX() : 0, positionY, 0);
        logItem.gameObject.SetActive(true);
        _drawLogList.Add(logItem.gameObject);
        logItem.SetSelectSpriteActive(false);
    }

   /// <summary>
   /// Always creates a fresh item of type NotConsumeEp, without using the cache. It shows the
   /// evolved art when the source card has evolved.
   /// </summary>
   private void MakeCardLogItemNoConsumeEp(BattleCardBase card, ref ItemCursor itemCursor)
    {
        BattleLogItem logItem;
        BattleLogItem.CardTextureOption option = card.IsEvolution ? BattleLogItem.CardTextureOption.ForceEvolution : BattleLogItem.CardTextureOption.ForceNormal;

        logItem = Wizard.Battle.UI.BattleLogManager.CreateBuffLogItem(card, card, false, card.IsPlayer, false, option);
        logItem.UpdateLogType(Wizard.Battle.UI.LogType.NotConsumeEp);

        // 表示順序を指定するために毎回Parent(表示パネル)やPositionの調整を行う.
        logItem.transform.SetParent(_buffContentsParent);
        logItem.transform.localScale = Vector3.one;

        float positionY = itemCursor.AddAndGetCenterOffset(CLASS_BUFF_CORRECTION_COEFFICIENT);
        logItem.transform.localPosition = new Vector3(0, positionY, 0);
        logItem.gameObject.SetActive(true);
        _drawLogList.Add(logItem.gameObject);
        logItem.SetSelectSpriteActive(false);

    }

    /// <summary>
    /// Two buffs show as one row when their copied flags match and then: copied buffs share a
    /// previous owner, or uncopied buffs have owner cards equal by id and either both previous
    /// owners share a CardId or both are null.
    /// </summary>
    private bool IsSameBuffLog(BuffInfo buffA, BuffInfo buffB)
    {
        if (buffA.IsCopied != buffB.IsCopied)
        {
            return false;
        }

        if (buffA.IsCopied)
        {
            return (buffA.PreviousOwner == buffB.PreviousOwner);
        }
        if (!(buffA.SkillFrom.SkillPrm.ownerCard.EquelsID(buffB.SkillFrom.SkillPrm.ownerCard)))
        {
            return false;
        }

        if (buffA.PreviousOwner != null && buffB.PreviousOwner != null)
        {
            return buffA.PreviousOwner.CardId == buffB.PreviousOwner.CardId;

        }
        else
        {
            return (buffA.PreviousOwner == buffB.PreviousOwner);
        }
    }

    /// <summary>
    /// Returns the total content height. Rows are laid out in a fixed order: free-evolve sources,
    /// normal buffs, copied buffs, burial-rite buffs and ride buffs, each of the last three under
    /// its own headline, then the optional detail text.
    /// </summary>
    private float SetupBuffContent(BattleCardBase targetCard)
    {
        List<BuffInfo> drawTargetList = targetCard.BuffInfoList;
        List<BuffInfo> uniqueList = new List<BuffInfo>();

        for (int i = 0; i < drawTargetList.Count; i++)
        {
            // Reserve-token draw buffs are grouped after the buff from the card that holds them,
            // matched by owner index through GetAttachSkill. A buff is appended directly when the
            // list is empty, it has no attach skill, the last entry's owner matches, or the last
            // entry shares the attach owner and has an individual id.
            if (drawTargetList[i].IsReserveTokenDrawSkill)
            {
                var reservedBuff = uniqueList.LastOrDefault();
                if (reservedBuff == null || drawTargetList[i].SkillFrom.GetAttachSkill == null || reservedBuff.SkillFrom.SkillPrm.ownerCard.Index == drawTargetList[i].SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index)
                {
                    uniqueList.Add(drawTargetList[i]);
                }
                else if (reservedBuff.SkillFrom.GetAttachSkill != null && reservedBuff.SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index == drawTargetList[i].SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index
                         && reservedBuff.SkillFrom.HasIndividualId)
                {
                    //個体に付与した複数の装備が治癒力UPトークンを保持している時
                    uniqueList.Add(drawTargetList[i]);
                }
                else
                {
                    var copyCardBuff = uniqueList.LastOrDefault(b => b.SkillFrom.SkillPrm.ownerCard.Index == drawTargetList[i].SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index ||
                                                                (b.SkillFrom.GetAttachSkill != null && b.SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index == drawTargetList[i].SkillFrom.GetAttachSkill.SkillPrm.ownerCard.Index && b.SkillFrom.HasIndividualId));
                    if (copyCardBuff == null)
                    {
                        copyCardBuff = uniqueList.LastOrDefault(b => b.IsReserveTokenDrawSkill || b.SkillFrom.SkillPrm.ownerCard.BaseParameter.BaseCardId == drawTargetList[i].SkillFrom.SkillPrm.ownerCard.BaseParameter.BaseCardId);
                    }
                    // When no anchor buff is found, IndexOf(null) returns -1, so the buff is
                    // inserted at index 0.
                    uniqueList.Insert(uniqueList.IndexOf(copyCardBuff) + 1, drawTargetList[i]);
                }
            }
            else if (!(drawTargetList[i].SkillFrom is Skill_token_draw_modifier) || !uniqueList.Any(b => { return b.BaseCardIDFrom == drawTargetList[i].BaseCardIDFrom; }))
            {
                if (!uniqueList.Any(b => { return IsSameBuffLog(b, drawTargetList[i]); }))
                {
                    uniqueList.Add(drawTargetList[i]);
                }
            }
        }

        // Rows from the previous build are deactivated here. Cached items become available for
        // reuse and are not destroyed.
        for (int i = 0; i < _drawLogList.Count; ++i)
        {
            _drawLogList[i].SetActive(false);
        }
        _drawLogList.Clear();

        ItemCursor itemCursor = new ItemCursor(0);

        #region NotConsumeEp

        if (IsNeedNoConsumeEp(targetCard))
        {
            // One row for each in-play ally that holds an untargeted no-consume-EP modifier
            // covering this card.
            var cards =
                targetCard.SelfBattlePlayer.InPlayCards.Where(
                    c =>c.SkillApplyInformation.NotConsumeEpModifierInfoList.Any(b => b.TargetCard == null && b.CheckNotConsumedCard(targetCard)));
            for (int i = 0; i < cards.Count(); ++i)
            {
                MakeCardLogItemNoConsumeEp(cards.ElementAt(i), ref itemCursor);
            }
        }

        #endregion NotConsumeEp

        // Copied, burial-rite and ride buffs are kept for their own sections, so reserve-token
        // buffs fall into this normal list.
        List<BuffInfo> normalList = uniqueList.Where(b =>{ return !b.IsCopied && !b.IsSaveBurialRiteSkill && !b.IsGetonSkill; }).ToList();
        for (int i = 0; i < normalList.Count; ++i)
        {
            MakeCardLogItem(normalList[i], ref itemCursor);
        }

        #region Copied

        List<BuffInfo> copiedList = uniqueList.Where(b => b.IsCopied).ToList();

        if (copiedList.Count > 0)
        {
            MakeHeadlineLabel(ref _copiedLabel, Wizard.Data.SystemText.Get("BattleLog_0266"), ref itemCursor);
        }
        MakeLogItems(copiedList, ref itemCursor);

        #endregion Copied

        #region 亡骸化

        List<BuffInfo> saveBurialRiteList = uniqueList.Where(b => { return b.IsSaveBurialRiteSkill; }).ToList();

        if (saveBurialRiteList.Count > 0)
        {
            MakeHeadlineLabel(ref _saveBurialRiteLabel, Wizard.Data.SystemText.Get("BattleLog_0269"), ref itemCursor);
        }
        MakeLogItems(saveBurialRiteList, ref itemCursor);
        #endregion 亡骸化
        #region getoncard
        List<BuffInfo> getonCardList = uniqueList.Where(b => { return b.IsGetonSkill; }).ToList();

        if (getonCardList.Count > 0)
        {
            MakeHeadlineLabel(ref _getonCardLabel, Wizard.Data.SystemText.Get("BattleLog_0272"), ref itemCursor);
        }
        MakeLogItems(getonCardList, ref itemCursor);

        #endregion

        // The detail text object is instantiated on first need and reused afterwards. It is placed
        // by its top edge with its own measured height.
        if (BuffDetailInfoUI.NeedBuffDetailText(targetCard))
        {
            if (_buffDetailInfoUI == null)
            {
                _buffDetailInfoUI = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/Log/SkillDetailLabel")) as GameObject).GetComponent<BuffDetailInfoUI>();
                _buffDetailInfoUI.Initialize();
            }
            _buffDetailInfoUI.gameObject.SetActive(true);
            _buffDetailInfoUI.transform.SetParent(_buffContentsParent);
            _buffDetailInfoUI.transform.localScale = Vector3.one;
            _drawLogList.Add(_buffDetailInfoUI.gameObject);
            _buffDetailInfoUI.SetBuffDetailLabel(targetCard);
            float offsetY = itemCursor.AddAndGetTopOffset(_buffDetailInfoUI.Height);
            _buffDetailInfoUI.transform.localPosition = new Vector3(0, offsetY, 0);
        }

        return itemCursor.Height;
    }

    /// <summary>
    /// True only when the owner treats the card as free to evolve and some in-play ally holds an
    /// untargeted modifier that covers it.
    /// </summary>
    public static bool IsNeedNoConsumeEp(BattleCardBase targetCard)
    {
        return (targetCard.SelfBattlePlayer.CheckNotConsumeEpCard(targetCard) && targetCard.SelfBattlePlayer.InPlayCards.Any(c => c.SkillApplyInformation.NotConsumeEpModifierInfoList.Any(b => b.TargetCard == null && b.CheckNotConsumedCard(targetCard))));
    }
    /// <summary>
    /// Each headline moves the cursor by 50: 44 plus two 3-unit margins. For example, after two
    /// rows (offset -106), the top is -109.
    /// </summary>
    private void MakeHeadlineLabel(ref GameObject labelObject, string labelText, ref ItemCursor itemCursor)
    {
        if (labelObject == null)
        {
            labelObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/Log/AdvancedSkillLabel")) as GameObject;
            labelObject.GetComponentInChildren<UILabel>().text = labelText;
        }

        labelObject.SetActive(true);
        labelObject.transform.SetParent(_buffContentsParent);
        labelObject.transform.localScale = Vector3.one;
        float offsetY = itemCursor.AddAndGetTopOffset(CLASS_BUFF_ADVANCED_INFO_COEFFICIENT);
        labelObject.transform.localPosition = new Vector3(0, offsetY, 0);
        _drawLogList.Add(labelObject);
    }

    private void MakeLogItems(List<BuffInfo> buffList, ref ItemCursor itemCursor)
    {
        if (buffList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < buffList.Count; ++i)
        {
            MakeCardLogItem(buffList[i], ref itemCursor);
        }
    }

    /// <summary>
    /// 内容に応じて可変するバフ一覧を扱うための操作. 実際はスクロールバーを表示する必要がない大きさに制御し,スクロールバーを非表示にしているだけ.
    /// </summary>
    /// <param name="contentsHeight">tDraw対象の一覧の縦幅</param>
    private void SetupPanelWithVariableHeight(float contentsHeight, float heightOffset = 0)
    {
        // For example, bottom absolute 10, top absolute -40, contents 159 and softness 4 need 217.
        // With BATTLELOG's -150 offset the budget is 448. After subtracting follower panels of 120
        // and 130, 198 remains, so the height becomes 198 and the scroll bar turns on.
        float softRange = _buffContentsPanel.clipSoftness.y; //スクロールバーの空きを除去

        //NGUI上の実際の高さ
        float neededHeight = _buffContentsPanel.bottomAnchor.absolute - _buffContentsPanel.topAnchor.absolute + contentsHeight + softRange * 2;

        //最大高さから、スクリプトで操作するオブジェクトの高さの合計を引いたもの
        float maxHeight = MAX_HEIGHT + heightOffset;
        if (_card.IsUnit)
        {
            maxHeight -= _followerEvoPanel._bg.localSize.y + _followerPanel._bg.localSize.y;
        }
        else
        {
            maxHeight -= _nonFollowerPanel._bg.localSize.y;
        }

        //必要なサイズと描画できるサイズの小さい方を採用
        float actualHeight = Mathf.Min(neededHeight, maxHeight);

        _buffPanelSprite.height = (int)actualHeight;

        // The collider extends downward from the top by the final height, matching the sprite.
        _buffPanelCollider.center = new Vector3(_buffPanelCollider.center.x, -actualHeight / 2.0f);
        _buffPanelCollider.size = new Vector3(_buffPanelCollider.size.x, actualHeight);

        UIScrollView scrollView = _buffContentsPanel.GetComponent<UIScrollView>();

        //スクロールビューのサイズを再指定
        scrollView.InvalidateBounds();
        scrollView.ResetPosition();

        //描画できるサイズが必要なサイズより小さい時スクロールバーを有効化
        bool isScrollBarNeeded = actualHeight < neededHeight;
        scrollView.enabled = isScrollBarNeeded;
        _buffScrollBar.gameObject.SetActive(isScrollBarNeeded);
    }

    /// <summary>
    /// 要素の高さ調整が、二週目のフレームから実際に適用されるので1F後に位置調整をもう一回行う.
    /// </summary>
    private IEnumerator RepositionBuffContent()
    {
        yield return null;
        _mainPanelScrollView.ResetPosition();
        _mainPanelScrollView.UpdateScrollbars();
    }

    /// <summary>
    /// Base card id 0 returns the class text. Any other id returns that card's name from master
    /// data.
    /// </summary>
    private string GetBuffFromName(int baseCardID)
    {
        if (baseCardID == CARD_ID_CLASS) {
            return Wizard.Data.SystemText.Get("BattleLog_0097");
        }
        return CardMaster.GetInstanceForBattle().GetCardParameterFromId(baseCardID).CardName;
    }

    /// <summary>
    /// Hides the panel when its card is destroyed, banished, returned, transformed or ridden, or,
    /// for class cards, retired. RemoveCardEvent undoes exactly the same subscriptions.
    /// </summary>
    private void AddCardEvent(BattleCardBase card)
    {
        if(card != null)
        {
            card.OnDestroy += OnDestroyCard;
            card.OnBanish += OnDestroyCard;
            card.OnReturnCard += OnDestroyCard;
            card.OnMetamorphose += OnDestroyCard;
            card.OnGetOn += OnDestroyCard;
            if (card.IsClass)
            {
                ((ClassBattleCardBase)card).OnRetire += OnDestroyCard;
            }
        }
    }

    private void RemoveCardEvent(BattleCardBase card)
    {
        if(card != null)
        {
            card.OnDestroy -= OnDestroyCard;
            card.OnBanish -= OnDestroyCard;
            card.OnReturnCard -= OnDestroyCard;
            card.OnMetamorphose -= OnDestroyCard;
            card.OnGetOn -= OnDestroyCard;
            if (card.IsClass)
            {
                ((ClassBattleCardBase)card).OnRetire -= OnDestroyCard;
            }
        }
    }

    /// <summary>
    /// Hands back an effect that hides the panel only when the event's card is the one shown. Any
    /// other card gets the shared null effect.
    /// </summary>
    private VfxBase OnDestroyCard(BattleCardBase card, SkillProcessor skill)
    {
        if (_card == card)
        {
            return InstantVfx.Create(Hide);
        }
        return NullVfx.GetInstance();
    }

    /// <summary>
    /// These only play the button sound.
    /// </summary>
    public void ShowKeySubPanel(int page)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
    }
    public void HideKeySubPanel()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
    }

    /// <summary>
    /// Distributes flags along the chain the same way ShowList distributes cards: the first flag
    /// here, the rest to _nextPanel. An empty list changes nothing.
    /// </summary>
    public void SetKeyBtnActive(List<bool> hasKeyword)
    {
        if (hasKeyword.Count == 0)
        {
            return;
        }
        _hasKeyword = hasKeyword[0];
        if (hasKeyword.Count > 1 && _nextPanel)
        {
            var cardList = new List<bool>(hasKeyword.GetRange(1, hasKeyword.Count - 1));
            _nextPanel.SetKeyBtnActive(cardList);
        }
    }

    /// <summary>
    /// One pending asset load and the callbacks that run, in order, when it finishes.
    /// </summary>
    private class CoroutineActions
    {
        public Coroutine _coroutine;
        public List<Action> _actions;

        public CoroutineActions(Action a)
        {
            _coroutine = null;
            _actions = new List<Action>()
            {
                a,
            };
        }
    }

    /// <summary>
    /// Shared by every panel and keyed by material asset path. An entry is removed when its load
    /// completes or when a detail panel restarts it.
    /// </summary>
    static Dictionary<string, CoroutineActions> loadHeaderCoroutine = new Dictionary<string, CoroutineActions>();

    /// <summary>
    /// The header name is ResourceCardId plus "1" for evolved or "0" for normal. For example, 123
    /// evolved gives "1231". Followers, and mutation cards whose resource is a normal character,
    /// use unit paths. Everything else uses the other-header path with "0". An asset bundle already
    /// loaded is applied synchronously.
    /// </summary>
    public static void LoadCardHeaderTexture(int cardId, bool isUnit, UITexture headerUITexture, bool isEvolution = false,bool isBattleLogHeader = false, System.Action<Texture> cbOnLoaded = null)
    {
        CardMaster cardMaster = CardMaster.GetInstanceForBattle();
        CardParameter cardParam = cardMaster.GetCardParameterFromId(cardId);
        ResourcesManager resMgr = Cute.Toolbox.ResourcesManager;

        string cardHeaderName = cardParam.ResourceCardId.ToString();
        ResourcesManager.AssetLoadPathType resourceLoadType = ResourcesManager.AssetLoadPathType.UnitHeader;
        ResourcesManager.AssetLoadPathType materialLoadType = ResourcesManager.AssetLoadPathType.UnitCardMaterial;

        if (isUnit || (CardMaster.IsMutationCardCheck(cardMaster.GetCardParameterFromId(cardId).BaseCardId)
                       && cardMaster.GetCardParameterFromId(cardParam.ResourceCardId).CharType == CardBasePrm.CharaType.NORMAL))
        {
            resourceLoadType = ResourcesManager.AssetLoadPathType.UnitHeader;
            cardHeaderName = isEvolution ? cardHeaderName + "1" : cardHeaderName + "0";
            materialLoadType = ResourcesManager.AssetLoadPathType.UnitCardMaterial;
        }
        else
        {
            resourceLoadType = ResourcesManager.AssetLoadPathType.OtherHeader;
            cardHeaderName += "0";
            materialLoadType = ResourcesManager.AssetLoadPathType.SpellCardMaterial;
        }
        string cardAssetPath = resMgr.GetAssetTypePath(cardParam.ResourceCardId.ToString(), materialLoadType,false);
        string logHeaderAssetPath = resMgr.GetAssetTypePath(cardHeaderName, resourceLoadType, true);
        if (resMgr.IsLoadedAssetBundleAndObjectArrayExist(cardAssetPath))
        {
            Texture headerTexture = resMgr.LoadObject<Texture>(logHeaderAssetPath, true);
            headerUITexture.mainTexture = headerTexture;
            cbOnLoaded.Call(headerTexture);
        }
        else
        {
            // For a detail panel, a pending load of the same asset is stopped and restarted. Its
            // queued callbacks run before the new one, so the latest card writes last.
            // Battle-log headers skip this and queue behind the pending load.
            List<Action> pendingActions = null;
            if (!isBattleLogHeader && loadHeaderCoroutine.ContainsKey(cardAssetPath))
            {
                Coroutine coroutine = loadHeaderCoroutine[cardAssetPath]._coroutine;
                BattleCoroutine.GetInstance().StopCoroutine(coroutine);
                pendingActions = loadHeaderCoroutine[cardAssetPath]._actions;
                loadHeaderCoroutine.Remove(cardAssetPath);
            }

            Action a = () =>
            {
                Texture headerTexture = resMgr.LoadObject<Texture>(logHeaderAssetPath, true);
                headerUITexture.mainTexture = headerTexture;
                cbOnLoaded.Call(headerTexture);
            };

            // After a detail panel removes the entry this is false, so a new load starts with the
            // earlier callbacks first. A battle-log header with a load pending just appends its
            // callback.
            if (loadHeaderCoroutine.ContainsKey(cardAssetPath))
            {
                loadHeaderCoroutine[cardAssetPath]._actions.Add(a);
            }
            else
            {
                var coroutineActions = new CoroutineActions(a);
                if (pendingActions != null)
                {
                    coroutineActions._actions.InsertRange(0, pendingActions);
                }
                coroutineActions._coroutine = BattleCoroutine.GetInstance().StartCoroutine(

                    resMgr.LoadAssetAsync(cardAssetPath, () =>
                {
                    foreach (var action in coroutineActions._actions)
                    {
                        action.Invoke();
                    }
                    loadHeaderCoroutine.Remove(cardAssetPath);
                }));
                // The path is recorded in the battle asset list when its load is started.
                Toolbox.ResourcesManager.BattleListAssetPathList.Add(cardAssetPath);
                loadHeaderCoroutine.Add(cardAssetPath, coroutineActions);
            }
        }
    }

    /// <summary>
    /// cardId is used as a character id to get skin_id. Skins below 10 are padded, so 7 gives
    /// "log_class_07" and 12 gives "log_class_12". Each call starts its own load without merging,
    /// and the path is recorded after loading.
    /// </summary>
    public static void LoadClassHeaderTexture(int cardId, UITexture headerUITexture,
        System.Action<Texture> cbOnLoaded = null)
    {
        ResourcesManager resMgr = Cute.Toolbox.ResourcesManager;
        ResourcesManager.AssetLoadPathType resourceLoadType = ResourcesManager.AssetLoadPathType.UnitHeader;
        resourceLoadType = ResourcesManager.AssetLoadPathType.ClassCharaHeader;
        int skinId = GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(cardId).skin_id;
        string cardNameBgPath = skinId < 10 ? "log_class_0" + skinId.ToString() : "log_class_" + skinId.ToString();
        string cardAssetName = resMgr.GetAssetTypePath(cardNameBgPath, resourceLoadType, false);
        BattleCoroutine.GetInstance().StartCoroutine(
            resMgr.LoadAssetAsync(cardAssetName, () =>
            {
                Texture headerClassTexture = resMgr.LoadObject<Texture>(resMgr.GetAssetTypePath(cardNameBgPath,
                    resourceLoadType, true), true);
                headerUITexture.mainTexture = headerClassTexture;
                cbOnLoaded.Call(headerClassTexture);
                Toolbox.ResourcesManager.BattleListAssetPathList.Add(cardAssetName);
            }));
    }

    /// <summary>
    /// On the right, relativeOffset.x follows the line through (0.4, -0.222) and (1, -0.44): x is
    /// about -0.3633 and s about -0.0767, so scale 0.8 gives about -0.367. On the left the offset
    /// is 0.
    /// </summary>
    public void SetScreenPosition(bool right)
    {
        UIAnchor anchor = transform.Find("AnchorL").GetComponent<UIAnchor>();
        if (!anchor) return;
        if (right)
        {
            float x = (RIGHT_REL_OFFSET - RIGHT_REL_OFFSET_MIN) / (1 - MIN_SCALE);
            float s = RIGHT_REL_OFFSET_MIN - x * MIN_SCALE; //スケール小でもおk
            anchor.relativeOffset.x = x * transform.localScale.x + s;
        }
        else
        {
            anchor.relativeOffset.x = 0;
        }
        anchor.side = (right) ? UIAnchor.Side.TopRight : UIAnchor.Side.TopLeft;
        anchor.enabled = true;
    }

    /// <summary>
    /// Swaps AnchorL's UIAnchor for a 1x1 UIWidget whose top hangs 1 unit below the parent's lowest
    /// visible widget. ShowList calls this on each show, so the anchor follows the parent's current
    /// layout.
    /// </summary>
    private void SetParent(DetailPanelControl parent)
    {
        _parentPanel = parent;

        GameObject go = transform.Find("AnchorL").gameObject;
        UIAnchor a = go.GetComponent<UIAnchor>();
        if (a)
        {
            Destroy(a);
        }

        UIWidget w = go.AddMissingComponent<UIWidget>();
        w.height = 1;
        w.width = 1;
        UIWidget lastWidget = _parentPanel.GetLastBottomWidget();
        w.topAnchor.target = lastWidget.transform;
        w.topAnchor.absolute = 1;
    }

    /// <summary>
    /// Priority order: buff panel, then non-follower background, then evolve background, with the
    /// follower background as the fallback.
    /// </summary>
    private UIWidget GetLastBottomWidget()
    {
        if (_buffPanelSprite.gameObject.activeInHierarchy)
        {
            return _buffPanelSprite;
        }
        if (_nonFollowerPanel._bg.gameObject.activeInHierarchy)
        {
            return _nonFollowerPanel._bg;
        }
        if (_followerEvoPanel._bg.gameObject.activeInHierarchy)
        {
            return _followerEvoPanel._bg;
        }
        return _followerPanel._bg;
    }

    /// <summary>
    /// Only chained panels act here. The anchor is pointed at the parent's current lowest widget
    /// with zero offsets, and the parent's AnchorL x is copied so the two columns line up.
    /// </summary>
    private void UpdateParentAnchor()
    {
        if (_parentPanel)
        {
            GameObject go = transform.Find("AnchorL").gameObject;
            UIWidget w = go.AddMissingComponent<UIWidget>();
            UIWidget lastWidget = _parentPanel.GetLastBottomWidget();
            if (lastWidget != w.topAnchor.target)
            {
                w.height = 1;
                w.width = 1;
                w.topAnchor.target = lastWidget.transform;
                w.ResetAndUpdateAnchors();
                w.topAnchor.absolute = 0;
                w.topAnchor.relative = 0f;

                Vector3 lp = go.transform.localPosition;
                lp.x = _parentPanel.transform.Find("AnchorL").localPosition.x;
                go.transform.localPosition = lp;
            }
        }
    }
    /// <summary>
    /// A percent becomes a uniform scale, for example 80 gives 0.8. The top pixel offset follows
    /// the line through (0.4, -30) and (1, 34), so 0.8 gives about 12.67. A right-side anchor's x
    /// is updated as in SetScreenPosition. The size is passed down the chain.
    /// </summary>
    public void SetSize(float percent)
    {
        float per = percent / 100.0f;
        transform.localScale = new Vector3(per, per, per);
        UIAnchor parentAnchor = transform.Find("AnchorL").GetComponent<UIAnchor>();
        if (parentAnchor)
        {
            if (parentAnchor.side == UIAnchor.Side.TopRight)
            {
                float x = (RIGHT_REL_OFFSET - RIGHT_REL_OFFSET_MIN) / (1 - MIN_SCALE);
                float s = RIGHT_REL_OFFSET_MIN - x * MIN_SCALE; //スケール小でもおk
                parentAnchor.relativeOffset.x = x * transform.localScale.x + s;
            }
            parentAnchor.relativeOffset.y = 0;

            float y = (TOP_PIXEL_OFFSET - TOP_PIXEL_OFFSET_MIN) / (1 - MIN_SCALE);
            float t = TOP_PIXEL_OFFSET_MIN - y * MIN_SCALE;
            parentAnchor.pixelOffset.y = y * per + t;
            parentAnchor.enabled = true;
        }

        if (_nextPanel)
        {
            _nextPanel.SetSize(percent);
        }
    }

    /// <summary>
    /// Passed by ref so every row builder moves one shared cursor downward. Each item takes its
    /// height plus a 3-unit margin above and below, and Height sums those steps.
    /// </summary>
    private struct ItemCursor
    {
        private const float ITEM_MARGIN = 3f;
        private float _offset;

        public float Height
        {
            get;
            private set;
        }

        public ItemCursor(float offset) : this()
        {
            _offset = offset;
            Height = 0f;
        }

        public float AddAndGetCenterOffset(float height)
        {
            float center = _offset - ITEM_MARGIN - height / 2f;
            float step = ITEM_MARGIN * 2 + height;
            _offset -= step;
            Height += step;
            return center;
        }

        public float AddAndGetTopOffset(float height)
        {
            float top = _offset - ITEM_MARGIN;
            float step = ITEM_MARGIN * 2 + height;
            _offset -= step;
            Height += step;
            return top;
        }
    }

    /// <summary>
    /// Tells the panel where it was opened from. The request controls offsets, texture forcing,
    /// buff visibility and which buttons appear.
    /// </summary>
    public enum ShowRequest
    {
        NORMAL = 0,
        MULLIGAN = 1,
        EVOLUTION_SELECT = 2,
        BATTLELOG = 3,
        DESTROYLOG = 4,
        CHOICE = 5,
        BUFF_DETAIL = 6,
        DECK_SUMMON_CARD_LIST = 7,
    }

}
