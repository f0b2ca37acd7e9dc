/*
 * Drives a story chapter-selection screen: it builds a scrollable list of released chapters, pans
 * and zooms a map background to the selected chapter's icon, and runs a chain of selection steps
 * when the already-selected chapter is tapped again. onOpen copies the previous selection values
 * from SelectedStoryInfo and starts the Setup coroutine, which loads data and assets, builds the
 * buttons and then prepares either the chapter-unlock sequence or the zoom-in entry animation.
 * OnFadeInEnd starts whichever of the two was prepared, and onMove then advances it each frame.
 * After that, onMove derives the selected index from the list's scroll position.
 * _selectChapterIndex, _selectChapterData and nowAreaAllNum are shared by nearly every method, and
 * onClose releases what Setup loaded and resets both state machines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Wizard;
using System.Linq;
using Cute;
using static Cute.Toolbox;
using Wizard.Story;
using Wizard.Story.ChapterSelection;
using Wizard.Story.ChapterSelection.SelectionProcessing.Main;

public partial class AreaSelectUI : UIBase
{
	/// <summary>
	/// Map sound cue sheet, loaded in LoadAndSetupResourcesAsync and unloaded in onClose.
	/// </summary>
	public static readonly string CUESHEETNAME_MAP = "se_st_map";

	/// <summary>
	/// Clip settings for the chapter list panel; LimitAreaScroll adds two button spacings per
	/// button to the height, so 5 buttons give 80 + 5 * 2 * 80 = 880.
	/// </summary>
	private static readonly UnityEngine.Vector2 CHAPTERLIST_PANEL_CLIPOFFSET = new UnityEngine.Vector2(0f, -420f);
    private static readonly UnityEngine.Vector2 CHAPTERLIST_PANEL_CLIPPOS = new UnityEngine.Vector2(0f, 0f);
    private static readonly UnityEngine.Vector2 CHAPTERLIST_PANEL_CLIPSIZE = new UnityEngine.Vector2(1200f, 80f);

    static int class_id_reserve = 0;
    
    static int skin_id_reserve = 0;

    //------------------------------------------
    //パート：クリア演出(上から下へ)

    private const float CLEAR_EFFECT_WAIT_SEC = 1.10f;
    /// <summary>
    /// The clear label is shown once the countdown has fallen this far below its start value; with
    /// the default 1.10 s wait that is at 0.70 s remaining, 0.40 s after the state begins.
    /// </summary>
    private const float CLEAR_LABEL_DELAY_SEC = 0.40f;
    /// <summary>
    /// Base length of the camera focus on the newly released chapter, before
    /// FirstClearMoveOutDelayTime is added.
    /// </summary>
    private const float NEWCHAPTER_FOCUS_SEC = 1.00f;
    /// <summary>
    /// The new map icon opens once the focus countdown drops below this; with a 1.00 s focus that
    /// is about 0.45 s in.
    /// </summary>
    private const float NEWCHAPTER_FOCUS_MAPICON_ENABLE_THRESHOLD = 0.55f;
    /// <summary>
    /// Short pause in STATE_DISP_MAPICON before the icon effect starts and the sequence ends.
    /// </summary>
    private const float MAPICON_EFFECTWAIT_SEC = 0.05f;

    /// <summary>
    /// The unlock sequence runs STATE_EFFECT_CLEARLABEL, then STATE_FOCUS_NEWCHAPTER, then
    /// STATE_DISP_MAPICON, then back to STATE_NULL, which is the idle state with no update work.
    /// </summary>
    enum CHAPTERUNLOCK_STATE
    {
        STATE_NULL,
        STATE_EFFECT_CLEARLABEL,
        STATE_FOCUS_NEWCHAPTER,
        STATE_DISP_MAPICON,
    }
    private CHAPTERUNLOCK_STATE StateChapterUnlock;
    /// <summary>
    /// Countdown shared by all three unlock states; each state's Enter sets its own start value.
    /// </summary>
    private float NewAreaTimer;
    /// <summary>
    /// Button whose clear effect is playing; set in the clear-label Enter and cleared in its Exit.
    /// </summary>
    private ChapterSelectButton _clearEffectPlayingChapter;
    private bool IsClearLabelDisplayed;
    /// <summary>
    /// Makes the new map icon open only once per focus state, because the update keeps running
    /// after the threshold is passed.
    /// </summary>
    private bool IsNewMapIconOpened;
    /// <summary>
    /// Stops the clear-label state from starting the focus transition twice, because the state
    /// stays unchanged while MoveDelay waits.
    /// </summary>
    private bool IsNewMapIconFocused;
    /// <summary>
    /// Number of released chapters, which is also the number of buttons built in SetupChapterList;
    /// index nowAreaAllNum - 1 is the latest released chapter.
    /// </summary>
    private int nowAreaAllNum;
    /// <summary>
    /// True from StartUnlockChapter until OnUnlockChapterEnd; while it is set, taps and the mode
    /// switch are ignored and onMove runs only the unlock update and the list update.
    /// </summary>
    private bool IsPlayingUnlockChapter;

    /// <summary>
    /// Two effect instances made once in CreateEffect; the clear-label Enter re-parents one of them
    /// under the button's clear label each time.
    /// </summary>
    private GameObject _clearEffect;
    private GameObject _alreadyReadEffect;

    /// <summary>
    /// Paths for both clear effects; the same list is used as the load group, passed to the effects
    /// as their unload list, and removed as a group when the screen closes.
    /// </summary>
    List<string> _loadEffectResources = new List<string>();

    /// <summary>
    /// Resets the sequence to idle; called from onOpen and onClose. If a sequence is mid-way,
    /// ChangeStateUnlockChapter still runs that state's Exit, and leaving STATE_DISP_MAPICON calls
    /// OnUnlockChapterEnd.
    /// </summary>
    private void InitUnlockChapter()
    {
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_NULL);
        NewAreaTimer = 0f;
        IsNewMapIconFocused = false;
        SetPlayerIconVisible(false);
        IsPlayingUnlockChapter = false;
    }

    /// <summary>
    /// Loads both effect assets as one group and, once the group is loaded, starts CreateEffect;
    /// onFinish therefore fires only after both effects have finished setting their materials.
    /// </summary>
    private void LoadUnlockChapterResources(Action onFinish)
    {
        _loadEffectResources.Clear();
        _loadEffectResources.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_clear_1", Cute.ResourcesManager.AssetLoadPathType.Effect2D, false));
        _loadEffectResources.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_clear_2", Cute.ResourcesManager.AssetLoadPathType.Effect2D, false));

        Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(_loadEffectResources, () => { this.StartCoroutine(this.CreateEffect(onFinish)); }, true);
    }
    /// <summary>
    /// Creates both effects under this object, then polls every frame until both material callbacks
    /// have set their flags before calling onFinish.
    /// </summary>
    private IEnumerator CreateEffect(Action onFinish)
    {
        var isLoadClearEffect = false;
        _clearEffect = EffectUtility.CreateEffect2D(new Effect2dCreateParam()
        {
            Parent = gameObject,
            EffectName = "cmn_ui_clear_1",
            UnloadAssetList = _loadEffectResources,
            MaterialSetEndCallback = () =>
            {
                isLoadClearEffect = true;
            },
        });
        var isLoadAlreadyReadEffect = false;
        _alreadyReadEffect = EffectUtility.CreateEffect2D(new Effect2dCreateParam()
        {
            Parent = gameObject,
            EffectName = "cmn_ui_clear_2",
            UnloadAssetList = _loadEffectResources,
            MaterialSetEndCallback = () =>
            {
                isLoadAlreadyReadEffect = true;
            }
        });

        while (!isLoadClearEffect || !isLoadAlreadyReadEffect)
        {
            yield return null;
        }

        onFinish.Call();
    }
    /// <summary>
    /// Releases the clear-effect asset group; the path list is cleared afterwards so a second call
    /// removes nothing.
    /// </summary>
    private void UnloadUnlockChapterResources()
    {
        Toolbox.ResourcesManager.RemoveAssetGroup(_loadEffectResources);
        _loadEffectResources.Clear();
    }

    /// <summary>
    /// Per-frame dispatch of the unlock state machine; STATE_NULL falls to default and does
    /// nothing.
    /// </summary>
    private void UpdateUnlockChapter()
    {
        switch (StateChapterUnlock)
        {
            default:
                break;
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL:
                StateUnlockChapter_EffectClearLabel_Update();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Update();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Update();
                break;
        }
    }
    /// <summary>
    /// Returns true when the screen is re-entered after a chapter release and the unlock sequence
    /// should play. Tutorial categories, a missing saved count or next id, or a next chapter that
    /// has already been played all give false. Example: saved released count 3 and nowAreaAllNum 4
    /// gives true. nowAreaAllNum must already be set by SetupChapterList, so Setup calls this only
    /// after building the list.
    /// </summary>
    private bool CheckUnlockChapter()
    {
        if (SectionData.IsTutorialCategory)
        {
            return false;
        }

        if (!_beforeReleasedChapterNum.HasValue || !_beforeNextChapterId.HasValue)
        {
            return false;
        }

        var nextChapterData = Data.StoryInfo.FindChapterData(_beforeNextChapterId.Value);
        if (nextChapterData != null && nextChapterData.IsPlayedChapter)
        {
            return false;
        }

        var aftareReleasedChapterNum = _beforeReleasedChapterNum.Value;
        return nowAreaAllNum > aftareReleasedChapterNum;
    }

    /// <summary>
    /// Sets the first frame of the unlock sequence. It selects the previously last released chapter
    /// (saved count 3 gives index 2) and puts the list, title and reward panels on screen
    /// instantly. It zooms the map in, snaps it to the icon, and hides the player icon, clear mark
    /// and back button. It also hides the icon of the newest chapter (index nowAreaAllNum - 1) so
    /// the focus state can reveal it.
    /// </summary>
    private void SetupUnlockChapter()
    {
        // Value is present here because CheckUnlockChapter returned true only when it has a value.
        SelectChapter(_beforeReleasedChapterNum.Value - 1, false, true, false);
        MoveToScreenChapterList(true, true);
        UpdateChapterList(false);
        MoveToScreenTitlePanel(true, true);
        _chapterRewardPanel.MoveToScreen(true, true);

        _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMIN;
        // A zero-time move places the map on the selected icon at once instead of tweening.
        mapMoveTarget(0f);
        SetPlayerIconVisible(false);
        _chapterSelectButtonList[_selectChapterIndex].SetClearVisible(false);
        _topBar.SetBackButtonEnable(false);

        _mapIcon.SetActiveMapIcon(nowAreaAllNum - 1, false);
    }

    /// <summary>
    /// Called from OnFadeInEnd; entering the clear-label state starts the effects, and scrolling
    /// stays off until OnUnlockChapterEnd.
    /// </summary>
    private void StartUnlockChapter()
    {
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL);
        SetChapterScrollEnable(false);
        IsPlayingUnlockChapter = true;
    }

    /// <summary>
    /// Reached through the Exit of STATE_DISP_MAPICON; restores the player icon, scrolling and back
    /// button that SetupUnlockChapter and StartUnlockChapter turned off.
    /// </summary>
    private void OnUnlockChapterEnd()
    {
        SetPlayerIconVisible(_selectChapterData.IsDisplayMapIcon);
        SetChapterScrollEnable(true);
        CheckPreBuildDeckConfirmDialog();
        _topBar.SetBackButtonEnable(true);
        IsPlayingUnlockChapter = false;
    }

    /// <summary>
    /// A request for the current state is ignored so Enter hooks never rerun. Otherwise the old
    /// state's Exit runs, then the new state's Enter, and only then is the field assigned, so an
    /// Enter hook still sees the previous state in StateChapterUnlock.
    /// </summary>
    private void ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE newstate)
    {
        if (StateChapterUnlock == newstate)
        {
            return;
        }

        switch (StateChapterUnlock)
        {
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL:
                StateUnlockChapter_EffectClearLabel_Exit();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Exit();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Exit();
                break;
        }

        switch (newstate)
        {
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL:
                StateUnlockChapter_EffectClearLabel_Enter();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Enter();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Enter();
                break;
        }
        StateChapterUnlock = newstate;
    }

    /// <summary>
    /// Counts down the clear effect. At the label threshold the button is told the effect finished.
    /// When the timer passes zero, control moves to the focus state, either at once or after
    /// FirstClearMoveDelayTime through MoveDelay. Example: FirstClearEffectDelayTime 0.5 gives a
    /// 1.60 s wait and the label at 1.20 s remaining.
    /// </summary>
    private void StateUnlockChapter_EffectClearLabel_Update()
    {
        NewAreaTimer -= Time.deltaTime;

        var chapterWaitSec = _BG.ChapterExtraData == null ? CLEAR_EFFECT_WAIT_SEC : CLEAR_EFFECT_WAIT_SEC + _BG.ChapterExtraData.FirstClearEffectDelayTime;

        if (!IsClearLabelDisplayed && NewAreaTimer < chapterWaitSec - CLEAR_LABEL_DELAY_SEC)
        {
            _clearEffectPlayingChapter.OnFinishClearEffect();
            IsClearLabelDisplayed = true;
        }
        if (NewAreaTimer < 0f && !IsNewMapIconFocused)
        {
            IsNewMapIconFocused = true;
            // With a positive move delay, the extra texture for the chapter after
            // _BG.BeforeChapterId is set before the delayed camera move begins.
            if (_BG.ChapterExtraData != null && _BG.ChapterExtraData.FirstClearMoveDelayTime > 0)
            {
                _BG.SetExtraTexture(_BG.BeforeChapterId + 1);
                StartCoroutine(MoveDelay());
            }
            else
            {
                ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER);
            }
        }
    }

    /// <summary>
    /// Waits the configured move delay and then enters the focus state; the state stays
    /// STATE_EFFECT_CLEARLABEL during the wait, which IsNewMapIconFocused covers.
    /// </summary>
    IEnumerator MoveDelay()
    {
        yield return new WaitForSeconds(_BG.ChapterExtraData == null ? 0f : _BG.ChapterExtraData.FirstClearMoveDelayTime);
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER);

    }

    /// <summary>
    /// Starts the background clear coroutine, updates the selected button's clear state, plays the
    /// clear sound, and attaches the matching effect to that button's clear label. It then sets the
    /// countdown to the same wait the update uses. When the selected index has no button, it
    /// returns before the effect and timer are set.
    /// </summary>
    private void StateUnlockChapter_EffectClearLabel_Enter()
    {
        StartCoroutine(_BG.SetClearEffect());

        if (_selectChapterIndex >= 0 && _selectChapterIndex < _chapterSelectButtonList.Count)
        {
            _clearEffectPlayingChapter = _chapterSelectButtonList[_selectChapterIndex];
            _chapterSelectButtonList[_selectChapterIndex].UpdateClearState(_selectChapterData.ClearStatus);
        }

        if (null == _clearEffectPlayingChapter)
        {
            return;
        }

        _chapterSelectButtonList[_selectChapterIndex].OnStartClearEffect();

        IsClearLabelDisplayed = false;
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_CLEAR);
        // A chapter whose status is Cleared gets _clearEffect; any other status gets
        // _alreadyReadEffect.
        var prefab = _selectChapterData.ClearStatus == StoryChapterData.ChapterClearStatus.Cleared ? _clearEffect : _alreadyReadEffect;
        prefab.transform.parent = _clearEffectPlayingChapter.ClearLabelTransform;
        prefab.transform.localPosition = Vector3.zero;
        prefab.gameObject.SetActive(true);

        var chapterWaitSec = _BG.ChapterExtraData == null ? CLEAR_EFFECT_WAIT_SEC : CLEAR_EFFECT_WAIT_SEC + _BG.ChapterExtraData.FirstClearEffectDelayTime;

        NewAreaTimer = chapterWaitSec;
    }
    private void StateUnlockChapter_EffectClearLabel_Exit()
    {
        _clearEffectPlayingChapter = null;
    }
    /// <summary>
    /// Each frame it retargets the map tween at the selected icon, using ChapterMoveTime or 1.0 s.
    /// The threshold check comes before the decrement, so the icon opens on the first frame the
    /// remaining time is below 0.55. A chapter without a map icon has its icon deactivated instead
    /// of revealed with the effect and sound.
    /// </summary>
    private void StateUnlockChapter_FocusNewChapter_Update()
    {
        mapMoveTarget(_BG.TransitionChapterExtraData == null ? 1.0f : _BG.TransitionChapterExtraData.ChapterMoveTime);

        if (!IsNewMapIconOpened && NewAreaTimer < NEWCHAPTER_FOCUS_MAPICON_ENABLE_THRESHOLD)
        {
            if (!_selectChapterData.IsDisplayMapIcon)
            {
                _mapIcon.SetActiveMapIcon(_selectChapterIndex, false);
            }
            else
            {
                _mapIcon.SetActiveMapIcon(_selectChapterIndex, true);

                var worldpos = _mapIcon.GetMapIconPos(_selectChapterIndex, false);
                GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_MAP_CHAPTER_1, worldpos.x, worldpos.y);

                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_NEW_AREA_RELEASE);
            }
            IsNewMapIconOpened = true;
        }

        NewAreaTimer -= Time.deltaTime;
        if (NewAreaTimer < 0f)
        {
            ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON);
            return;
        }
    }
    /// <summary>
    /// Selects the newest released chapter with scroll recalculation, no icon effect and the
    /// first-clear flag for the background. The timer is then set to 1.00 s plus
    /// FirstClearMoveOutDelayTime; for example, 0.5 gives 1.5 s, with the icon opening about 0.95 s
    /// in.
    /// </summary>
    private void StateUnlockChapter_FocusNewChapter_Enter()
    {
        SelectChapter(nowAreaAllNum - 1, false, true, false, true);
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_CAMERA_MOVE);
        NewAreaTimer = _BG.TransitionChapterExtraData == null ? NEWCHAPTER_FOCUS_SEC : NEWCHAPTER_FOCUS_SEC + _BG.TransitionChapterExtraData.FirstClearMoveOutDelayTime;
        IsNewMapIconOpened = false;
    }
    private void StateUnlockChapter_FocusNewChapter_Exit()
    {
    }
    /// <summary>
    /// After the short wait it starts the not-cleared icon effect on the new chapter, if that
    /// chapter shows an icon, and returns to idle; leaving this state ends the sequence through the
    /// Exit hook.
    /// </summary>
    private void StateUnlockChapter_DispMapIcon_Update()
    {
        NewAreaTimer -= Time.deltaTime;
        if (NewAreaTimer < 0f)
        {
            if (_selectChapterData.IsDisplayMapIcon)
            {
                _mapIcon.StartMapIconEffect(StoryChapterData.ChapterClearStatus.NotCleared, _selectChapterIndex);
            }
            ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_NULL);
            return;
        }
    }
    private void StateUnlockChapter_DispMapIcon_Enter()
    {
        NewAreaTimer = MAPICON_EFFECTWAIT_SEC;
    }
    private void StateUnlockChapter_DispMapIcon_Exit()
    {
        OnUnlockChapterEnd();
    }

    //------------------------------------------
    //パート：章情報

    public bool IsUseChapterListClearedMask { get; private set; }

    //------------------------------------------
    //パート：UI

    [SerializeField]
    private GameObject PlayerIcon;
    /// <summary>
    /// Local Y the player icon is reset to on every open.
    /// </summary>
    private const float PLAYERICON_Y = -320f;

    [SerializeField]
    private GameObject _chapterRewardPanelRoot;

    AreaSelInfo _chapterRewardPanel;

    [SerializeField]
    private GameObject _titlePanelRoot;

    /// <summary>
    /// Title panel X positions used when it slides in or out.
    /// </summary>
    private const float TITLEPANEL_X_IN = 0.0f;
    private const float TITLEPANEL_X_OUT = 949.0f;

    TitlePanelBase _titlePanel;

    [SerializeField]
    private GameObject RightPartsRoot;
    /// <summary>
    /// ChapterListRoot X positions used by MoveToScreenChapterList.
    /// </summary>
    private const float CHAPTERLIST_X_IN = -200f;
    private const float CHAPTERLIST_X_OUT = 300f;

    [SerializeField]
    private ChapterSelectButton _chapterSelectButtonOriginal;

    [SerializeField]
    private GameObject ChapterListRoot;

    [SerializeField]
    private UIScrollView ChapterListScrollView;
    [SerializeField]
    private SpringPanel ChapterListSpringPanel;

    private const int SORTINGORDER_EFFECT_OVER = 1;
    private const int CHAPTERLISTICON_MAX = 5;
    /// <summary>
    /// Vertical spacing between chapter buttons; the same value places the buttons, sizes the clip
    /// region, turns scroll Y into an index and drives the gear rotation.
    /// </summary>
    public const float CHAPTERLISTICON_OFFSET_Y = 80f;
    /// <summary>
    /// Margin subtracted when computing the gear rotation goal in UpdateChapterList.
    /// </summary>
    public const int CHAPTERLISTICON_MARGIN = 50;

    /// <summary>
    /// One button per released chapter, in chapter data order; rebuilt by SetupChapterList.
    /// </summary>
    private List<ChapterSelectButton> _chapterSelectButtonList;
    public const float CHAPTERLIST_SCROLL_RADIUS = 200f;
    public const float CHAPTERLIST_SWITCH_SEC = 0.5f;


    /// <summary>
    /// Initial capacity for the button list.
    /// </summary>
    public const int CHAPTERLIST_CAPACITY_DEFAULT = 8;

    //  タップ演出
    float ChapterListScrollYPrev;
    /// <summary>
    /// Locator and instance of the tutorial tap hint; a non-null ChapterListTapEffect means the
    /// hint is already running.
    /// </summary>
    GameObject ChapterListTapEffectLocator;
    Effect ChapterListTapEffect;
    /// <summary>
    /// Whether the wheel was scrolling on the previous frame, so the sphere rotation can be reset
    /// on the frame the wheel stops.
    /// </summary>
    bool _usedScrollWheel;

    [SerializeField]
    private ChapterSelectSphere _chapterSelectSphere;
    [SerializeField]
    private GameObject _chapterListScrollCollision;

    [SerializeField]
    private GameObject _chapterEffectLocator;

    [SerializeField]
    private AreaSelectBG _BG = new AreaSelectBG();
    [SerializeField]
    AreaSelectMapIcon _mapIcon = new AreaSelectMapIcon();

    AreaSelectChapterEffect _chapterEffect = new AreaSelectChapterEffect();

    [SerializeField]
    private CommonPrefabContainer _commonPrefabContainer;

    ScenarioSummary _scenarioSummary;

    /// <summary>
    /// Index shared by the button list and chapter data list; SelectChapter treats index n as
    /// ChapterId n + 1.
    /// </summary>
    int _selectChapterIndex = 0;
    /// <summary>
    /// Id of the current chapter, kept in a static field so it can be read without this instance.
    /// </summary>
    public static int selectChapterId = 0;
    StoryChapterData _selectChapterData;

    /// <summary>
    /// Chapter header asset paths loaded in LoadAndSetupResourcesAsync and removed as a group in
    /// onClose.
    /// </summary>
    List<string> _resourcePathList = new List<string>();

    /// <summary>
    /// Values copied from SelectedStoryInfo before it is cleared; null means the previous scene did
    /// not set them.
    /// </summary>
    int? _beforeNextChapterId;
    int? _beforeReleasedChapterNum;
    int? _beforeReplayChapterIndex;

    /// <summary>
    /// Tutorial effect loading progress; onClose disposes the latest made effects only when this is
    /// Loaded.
    /// </summary>
    LoadStatusTutorialEffect _loadStatusTutorialEffect = LoadStatusTutorialEffect.NotLoad;

    enum LoadStatusTutorialEffect
    {
        NotLoad,
        Loading,
        Loaded,
    };

    /// <summary>
    /// Cleared by Setup and set by LoadAndSetupResourcesAsync when every resource it waits on is
    /// ready.
    /// </summary>
    bool IsLoadEnd = true;

    /// <summary>
    /// Feature switches chosen by section kind in onFirstStart.
    /// </summary>
    bool IsUseChapterListScroll;
    bool IsUseChapterListTapEffect;
    bool IsUseChapterListSwitch;

    //------------------------------------------
    //パート：初期化

    SelectedStoryInfo SelectedStoryInfo
    {
        get
        {
            return Data.SelectedStoryInfo;
        }
    }
    StorySectionData SectionData
    {
        get
        {
            return SelectedStoryInfo.SectionData;
        }
    }
    int SectionId
    {
        get
        {
            return SectionData.Id;
        }
    }
    int? SectionClassId
    {
        get
        {
            return SelectedStoryInfo.SectionClassId;
        }
    }

    /// <summary>
    /// Reads the shared chapter list each time, so the list SetupChapterDataListTutorial assigns is
    /// seen here.
    /// </summary>
    List<StoryChapterData> _chapterDataList
    {
        get
        {
            return Data.StoryInfo.ChapterDataList;
        }
    }

    /// <summary>
    /// onMove does nothing but disable marquees until both the setup coroutine and the fade-in have
    /// finished.
    /// </summary>
    bool IsFadeInEnd;
    bool IsSetupEnd;

    /// <summary>
    /// Created only for non-tutorial sections; SetupUnlockChapter and OnUnlockChapterEnd toggle its
    /// back button.
    /// </summary>
    TopBar _topBar;

    /// <summary>
    /// Restores deck flags from battle-recovery setup data and marks the story battle as done, then
    /// resets the pre-built deck history.
    /// </summary>
    public static void SetRecoveryData(Wizard.Battle.Recovery.SetupConditionInfo setupInfo)
    {
        Data.StoryInfo.IsPreBuildDeck = setupInfo.ScenarioDeckIsPreBuild;
        Data.StoryInfo.IsTrialDeck = setupInfo.ScenarioDeckIsTrial;
        Data.StoryInfo.IsStoryBattleDone = true;

        // 初めてチェックが入ったので、このチェックを復元時に出さない
        StoryNextSceneSelector.ResetHistoryOfUsingPreBuildDeck();
    }

    /// <summary>
    /// One-time setup. It hides the button template, chooses list features by section kind, sets
    /// label texts and binds the toggles to saved preferences. It shows or hides the info panel
    /// button and creates the top bar, title panel and reward panel. The tutorial-replay and normal
    /// branches set the same values.
    /// </summary>
    public override void onFirstStart()
    {
        _chapterSelectButtonOriginal.gameObject.SetActive(false);

        bool is_top = false;

        if (SectionData.IsTutorial)
        {
            IsUseChapterListScroll = false;
            IsUseChapterListClearedMask = true;
            IsUseChapterListTapEffect = true;
            IsUseChapterListSwitch = false;
            is_top = false;
        }
        else if (SectionData.IsTutorialReplay)
        {
            IsUseChapterListScroll = true;
            IsUseChapterListClearedMask = false;
            IsUseChapterListTapEffect = false;
            IsUseChapterListSwitch = true;

            is_top = true;
        }
        else
        {
            IsUseChapterListScroll = true;
            IsUseChapterListClearedMask = false;
            IsUseChapterListTapEffect = false;
            IsUseChapterListSwitch = true;

            is_top = true;
        }
        UIManager.GetInstance().createInSceneLoading(false);

        var systemText = Data.SystemText;


        CN_Chapter_Summary_title.text = systemText.Get("Nt_Story_001");

        if(Label_Skip_cn != null)
        {
            Label_Skip_cn.text = Data.SystemText.Get("Nt_Story_006");
        }
        if (Label_Movie_Subtitle_cn != null)
        {
            Label_Movie_Subtitle_cn.text = Data.SystemText.Get("OtherConfig_0064");
        }

        CN_Strategy_PicBtn_Label.text = systemText.Get("Nt_Story_002");
        CN_Strategy_VideoBtn_Label.text = systemText.Get("Nt_Story_003");

        CN_StrategyBtns.gameObject.SetActive(false);

        // Each toggle change is saved at once and plays the yes or no sound to match the new
        // value.
        var key = PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE;
        CN_Skip_Toggle.Set(PlayerPrefsWrapper.GetBool(key));
        EventDelegate.Add(CN_Skip_Toggle.onChange,() => 
        {
            PlayerPrefsWrapper.SetBool(key,CN_Skip_Toggle.value);
            GameMgr.GetIns().GetSoundMgr().PlaySe
                            ( CN_Skip_Toggle.value ? 
                              SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_YES : SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_NO);
        });

        CN_Movie_Subtitle_Toggle.Set(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.MOVIE_SUBTITLES));
        EventDelegate.Add(CN_Movie_Subtitle_Toggle.onChange, () =>
        {
            PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.MOVIE_SUBTITLES, CN_Movie_Subtitle_Toggle.value);
            GameMgr.GetIns().GetSoundMgr().PlaySe
                            (CN_Movie_Subtitle_Toggle.value ?
                              SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_YES : SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_NO);
        });
		
        bool isFreshManActive = NtFreshManTutorial.GetInstance()
            .IsFreshMan(NtFreshManTutorial.FreshManType.STORY);

        bool isLeaderSelectablee = false;

        // isLeaderSelectablee becomes true only for a non-tutorial section whose master entry has
        // IsLeaderSelect false; in that case the info toggle button is hidden and the panel is
        // placed out whatever the freshman state.
        if (!SectionData.IsTutorial && !SectionData.IsTutorialReplay)
        {
            var sectionData = Data.StorySection.DataList.Find(data => data.Id == SectionId);
            if (sectionData != null)
            {
                if (!sectionData.IsLeaderSelect)
                {
                    isLeaderSelectablee = true;
                }
            }
        }

        if (isLeaderSelectablee)
        {
            CN_BtnInfoInOut.SetActive(false);
            isFreshManActive = false;

        }
        else
        {
            CN_BtnInfoInOut.SetActive(true);
        }
		
        setChangeNtInfoInOut(isFreshManActive);

        if (is_top)
        {
            // The top bar's change callback sets _isBackTransitionStarted, which makes DelayedCall
            // drop pending callbacks.
            _topBar = StoryChapterSelectionUtility.CreateTopBar(gameObject, SelectedStoryInfo, new UIManager.ChangeViewSceneParam
            {
                OnChange = () =>
                {
                    _isBackTransitionStarted = true;
                }
            });
        }
        _titlePanel = CreateTitlePanel();

        _chapterRewardPanel = CreateChapterRewardPanel();

        if (IsUseChapterListSwitch)
        {
            _chapterSelectSphere.OnClick = OnSwitchChapterSelect;
        }

        StoryNextSceneSelector.ResetHistoryOfUsingPreBuildDeck();
        // Cleared on first start; SetRecoveryData sets it again when a battle is restored.
        Data.StoryInfo.IsStoryBattleDone = false;

        base.onFirstStart();
    }

    /// <summary>
    /// Stops the player icon and tap hint, ends the helper objects, and releases the asset groups,
    /// sound cue, background, summary, reward presents and card list assets. It then resets both
    /// animation state machines so a later onOpen starts from idle.
    /// </summary>
    protected override void onClose()
    {
        GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);

        _mapIcon.Term();

        _chapterEffect.UnLoadEffect();
        _chapterEffect.Term();

        StopEffectTap();

        if (LoadStatusTutorialEffect.Loaded == _loadStatusTutorialEffect)
        {
            GameMgr.GetIns().GetEffectMgr().DisposeLatestMadeEffects();
            _loadStatusTutorialEffect = LoadStatusTutorialEffect.NotLoad;
        }

        Toolbox.ResourcesManager.RemoveAssetGroup(_resourcePathList);
        _resourcePathList.Clear();

        GameMgr.GetIns().GetSoundMgr().UnloadSe(CUESHEETNAME_MAP);

        UnloadUnlockChapterResources();

        _BG.UnLoadBG();
        _BG.Term();

        if (_scenarioSummary != null)
        {
            _scenarioSummary.Dispose();
        }

        _chapterRewardPanel.ReleaseClearPresent();

        Toolbox.ResourcesManager.RemoveAssetGroup(Cute.Toolbox.ResourcesManager.CardListAssetPathList);
        Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();

        InitBGStartMove();
        InitUnlockChapter();

        base.onClose();
    }

    /// <summary>
    /// Tutorial taps: tapping the selected chapter confirms it and removes the tap hint; tapping
    /// another chapter selects it only in tutorial replay and is ignored otherwise.
    /// </summary>
    void OnTouchChapterListTutorial(int chapterindex)
    {
        if (chapterindex == _selectChapterIndex)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            StopEffectTap();

            ExecuteSelectionProcessings();
        }
        else
        {
            if (SectionData.IsTutorialReplay)
            {
                SelectChapter(chapterindex, true, true, true);
            }
        }
    }

    /// <summary>
    /// Sets the scroll view and every button to the same scroll state; writing the scroll view only
    /// on change avoids toggling the component each call.
    /// </summary>
    void SetChapterScrollEnable(bool isEnable)
    {
        if ((null != ChapterListScrollView) && (ChapterListScrollView.enabled != isEnable))
        {
            ChapterListScrollView.enabled = isEnable;
        }

        if (_chapterSelectButtonList != null)
        {
            foreach (var chapterselectbutton in _chapterSelectButtonList)
            {
                if (chapterselectbutton != null)
                {
                    chapterselectbutton.SetScrollEnable(isEnable);
                }
            }
        }
    }

    /// <summary>
    /// Ignored during the unlock sequence; a first tap selects and scrolls to the chapter, a second
    /// tap on it starts the selection chain.
    /// </summary>
    void OnTouchChapterList(int chapterindex)
    {
        if (IsPlayingUnlockChapter)
        {
            return;
        }

        if (chapterindex == _selectChapterIndex)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            ExecuteSelectionProcessings();
        }
        else
        {
            SelectChapter(chapterindex, true, true, true);
        }
    }

    void OnCancelScenarioSummary()
    {
        if (IsUseChapterListTapEffect)
        {
            StartEffectTap();
        }
    }

    /// <summary>
    /// Attaches the tutorial tap hint to the last button's locator, so the list must hold at least
    /// one button; the null check stops a second hint from stacking.
    /// </summary>
    void StartEffectTap()
    {
        if (!IsUseChapterListTapEffect)
        {
            return;
        }
        if (null != ChapterListTapEffect)
        {
            return;
        }

        ChapterListTapEffectLocator = _chapterSelectButtonList[_chapterSelectButtonList.Count - 1].TapEffectLocator;
        ChapterListTapEffect = GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, ChapterListTapEffectLocator);
    }
    /// <summary>
    /// Locator null means no hint was started, so StopBuff is skipped.
    /// </summary>
    void StopEffectTap()
    {
        if (null == ChapterListTapEffectLocator)
        {
            return;
        }

        GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, ChapterListTapEffectLocator);
        ChapterListTapEffectLocator = null;
        ChapterListTapEffect = null;
    }

    /// <summary>
    /// Clip height grows with the button count so every button can scroll into view.
    /// </summary>
    void LimitAreaScroll()
    {
        var chapter_max = _chapterSelectButtonList.Count;

        var panel = ChapterListScrollView.transform.GetComponent<UIPanel>();
        panel.clipOffset = CHAPTERLIST_PANEL_CLIPOFFSET;
        panel.baseClipRegion = new UnityEngine.Vector4( CHAPTERLIST_PANEL_CLIPPOS.x, CHAPTERLIST_PANEL_CLIPPOS.y, 
                                                       CHAPTERLIST_PANEL_CLIPSIZE.x, CHAPTERLIST_PANEL_CLIPSIZE.y + chapter_max * 2 * CHAPTERLISTICON_OFFSET_Y);
    }

    /// <summary>
    /// True while the chapter list is on screen; false is the map mode, where the background may be
    /// dragged.
    /// </summary>
    bool IsChapterSelectEnable = true;
    /// <summary>
    /// Switches between list mode and map mode. It is ignored while the unlock sequence or entry
    /// animation runs. In list mode the icon effect restarts for a chapter that shows one; map mode
    /// stops it and allows dragging only if the chapter permits it.
    /// </summary>
    void OnSwitchChapterSelect()
    {
        if (IsPlayingUnlockChapter)
        {
            return;
        }

        if (_IsPlayingBGStartMove())
        {
            return;
        }
        IsChapterSelectEnable = !IsChapterSelectEnable;
        SetChapterSelectEnable(IsChapterSelectEnable, true);
        SetChapterScrollEnable(IsChapterSelectEnable);
        SetPlayerIconVisible(IsChapterSelectEnable && _selectChapterData.IsDisplayMapIcon);
        _BG.SetBGDragEnable(!IsChapterSelectEnable && _selectChapterData.IsEnableDragMapBG);

        if (IsChapterSelectEnable && _selectChapterData.IsDisplayMapIcon)
        {
            _mapIcon.StartMapIconEffect(_selectChapterData.ClearStatus, _selectChapterIndex);
        }
        else
        {
            _mapIcon.StopMapIconEffect();
        }
    }

    /// <summary>
    /// After the wait the callback is skipped if the top bar started a back transition meanwhile.
    /// </summary>
    IEnumerator DelayedCall(float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        if (_isBackTransitionStarted)
        {
            yield break;
        }

        callback.Call();
    }

    //------------------------------------------
    //パート：見た目

    private const float CHAPTERLISTROOT_X_OUT = 800f;
    private const float CHAPTERLISTROOT_X_IN = -25.0f;


    [SerializeField]
    private iTween.EaseType BG_ZOOMIN_EASETYPE = iTween.EaseType.easeInOutCubic;
    private const float MAPMOVE_TIMER_IDLE = 1.0f;
    private const float MAPMOVE_TIMER_ZOOMIN = 1.0f;
    private const float MAPMOVE_TIMER_TOEND = 1.0f;
    public static readonly Vector3 BG_SCALE_ZOOMOUT = new Vector3(0.28f, 0.28f, 0.28f);
    public static readonly Vector3 BG_POS_ZOOMOUT = new Vector3(-70f, -430f, 0f);
    public static readonly Vector3 BG_SCALE_ZOOMIN = new Vector3(0.6f, 0.6f, 0.6f);
    public const float BG_POS_ZOOMIN_OFFSET_Y = -400f;

    /// <summary>
    /// Slides the right-side parts in or out over 0.5 s (0 when immediate). Marquees stay off
    /// during the slide and the selected one is restarted when the tween finishes. Scrolling is
    /// turned on only after the slide and only when the section uses list scroll.
    /// </summary>
    private void MoveToScreenRightPartsRoot(bool isIn, bool isImmediate)
    {
        var time = isImmediate ? 0f : 0.5f;

        if (isIn)
        {
            SetChapterListMarqueeDisable();
        }

        MoveToScreenObj(RightPartsRoot, isIn ? CHAPTERLISTROOT_X_IN : CHAPTERLISTROOT_X_OUT, time, () =>
        {
            if (isIn)
            {
                SetSelectedChapterMarqueeEnable();
            }
        });

        if (isIn)
        {
            if (isImmediate)
            {
                SetChapterScrollEnable(IsUseChapterListScroll);
            }
            else
            {
                StartCoroutine(MoveToScreenRightCallBack(time));
            }
        }
    }

    IEnumerator MoveToScreenRightCallBack(float time)
    {
        yield return new WaitForSeconds(time);

        SetChapterScrollEnable(IsUseChapterListScroll);
    }

    /// <summary>
    /// Same slide pattern as the right parts, for the chapter list root, but without changing
    /// scroll state.
    /// </summary>
    private void MoveToScreenChapterList(bool isIn, bool isImmediate)
    {
        if (isIn)
        {
            SetChapterListMarqueeDisable();
        }

        MoveToScreenObj(ChapterListRoot, isIn ? CHAPTERLIST_X_IN : CHAPTERLIST_X_OUT, isImmediate ? 0f : 0.5f, () =>
        {
            if (isIn)
            {
                SetSelectedChapterMarqueeEnable();
            }
        });
    }

    private void MoveToScreenTitlePanel(bool isIn, bool isImmediate)
    {
        MoveToScreenObj(_titlePanel.gameObject, isIn ? TITLEPANEL_X_IN : TITLEPANEL_X_OUT, isImmediate ? 0f : 0.5f, null);
    }

    [SerializeField]
    private GameObject CN_Gear_Rotate0;
    [SerializeField]
    private GameObject CN_Gear_Rotate1;
    [SerializeField]
    private GameObject CN_Gear_Rotate2;
    [SerializeField]
    private GameObject CN_Gear_Rotate3;
    
    /// <summary>
    /// Stops any running gear tweens first so they don't fight, then turns gear 0 to -60 and the
    /// others to +60 when sliding in, or all back to 0.
    /// </summary>
    void _RotateGearCN(bool isIn, bool isImmediate)
    {
        var rotValue = 0f;
        if (isIn)
        {
            rotValue = 60f;
        }
        iTween.Stop(CN_Gear_Rotate0);
        iTween.Stop(CN_Gear_Rotate1);
        iTween.Stop(CN_Gear_Rotate2);
        iTween.Stop(CN_Gear_Rotate3);
        iTween.RotateTo(CN_Gear_Rotate0, iTween.Hash(
            "z", -rotValue, 
            "time", isImmediate ? 0f : 0.5f,
            "easetype", iTween.EaseType.easeOutQuad));

        iTween.RotateTo(CN_Gear_Rotate1, iTween.Hash(
            "z", rotValue, 
            "time", isImmediate ? 0f : 0.5f,
            "easetype", iTween.EaseType.easeOutQuad));

        iTween.RotateTo(CN_Gear_Rotate2, iTween.Hash(
            "z", rotValue, 
            "time", isImmediate ? 0f : 0.5f,
            "easetype", iTween.EaseType.easeOutQuad));

        iTween.RotateTo(CN_Gear_Rotate3, iTween.Hash(
            "z", rotValue, 
            "time", isImmediate ? 0f : 0.5f,
            "easetype", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// Fades the strategy buttons only while they are active, tweening alpha from 0 to 1 when
    /// sliding in or 1 to 0 when sliding out, over 0.2 s.
    /// </summary>
    void _StrategyBtnsFadeCN(bool isIn, bool isImmediate)
    {
        if (CN_StrategyBtns != null)
        {
            if (CN_StrategyBtns.activeSelf == true)
            {
                var time = isImmediate ? 0f : 0.2f;
                iTween.Stop(CN_StrategyBtns);
                var from = 1.0f;
                var to = 0f;
                if (isIn)
                {
                    from = 0f;
                    to = 1f;
                }
                iTween.ValueTo(CN_StrategyBtns, iTween.Hash(
                            "from", from,
                            "to", to,
                            "time", time,
                            "onupdate", "OnUpdateTweenStrategyBtnsFade",
                            "onupdatetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Tween callback that writes the alpha to every sprite under the strategy buttons and keeps
    /// their colour channels.
    /// </summary>
    void OnUpdateTweenStrategyBtnsFade(float value)
    {
        var img_list = CN_StrategyBtns.GetComponentsInChildren<UISprite>();
        foreach(var img in img_list)
        {
            img.color = new Color(img.color.r,img.color.g,img.color.b,value);
        }
    }

    /// <summary>
    /// Moves the list, title, reward panel, gears and strategy buttons together. The scroll
    /// collision follows the list state, and background dragging is set to the opposite state.
    /// </summary>
    void SetChapterSelectEnable(bool enable, bool isplayse)
    {

        IsChapterSelectEnable = enable;
        _chapterSelectSphere.UpdateChapterSelectStatus(IsChapterSelectEnable, IsUseChapterListSwitch);
        MoveToScreenChapterList(enable, false);
        MoveToScreenTitlePanel(enable, false);
        _chapterRewardPanel.MoveToScreen(enable, false);
        _RotateGearCN(enable, false);
        _StrategyBtnsFadeCN(enable, false);


        _chapterListScrollCollision.SetActive(enable);

        _BG.SetBGDragEnable(!enable);

        if (isplayse)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe
                        ( enable ? SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_YES : SoundDefine.SE_ID.SE_CMN_NOTICE_PINK_YES_NO_NO);
        }

    }

    void SetChapterListMarqueeDisable()
    {
        if (_chapterSelectButtonList == null)
        {
            return;
        }
        foreach (var chapterselectbutton in _chapterSelectButtonList)
        {
            chapterselectbutton.SetMarqueeEnable(false);
        }
    }
    /// <summary>
    /// Uses the current selected index, so it must be a valid button index when called.
    /// </summary>
    void SetSelectedChapterMarqueeEnable()
    {
        if (_chapterSelectButtonList == null)
        {
            return;
        }
        _chapterSelectButtonList[_selectChapterIndex].SetMarqueeEnable(true);
    }

    //------------------------------------------
    //パート：初期化(onOpen)

    protected override void onOpen()
    {
        // Saved story values are copied before anything reads them. The touch block stays until
        // OnFadeInEnd, and Setup runs as a coroutine, so onMove stays idle until IsSetupEnd and
        // IsFadeInEnd are both set.
        base.onOpen();

        UIManager.GetInstance().OpenNotTouch();

        ResetSelectedStoryInfo();

        //Bg
        InitBGStartMove();

        InitUnlockChapter();

        //構成部品
        SetChapterSelectEnable(true, false);
        SetChapterScrollEnable(false);
        _mapIcon.Init();
        _BG.Init(this);
        _chapterEffect.Init(this, transform);

        SetPlayerIconVisible(false);
        PlayerIcon.transform.localPosition = new Vector3(0f, PLAYERICON_Y, 0f);

        // The selection chain is built once per open, with the tutorial chain for tutorial
        // categories.
        _firstSelectionProcessing = CreateSelectionProcessings(SectionData.IsTutorialCategory);

        //セットアップ
        StartCoroutine(Setup());
    }

    /// <summary>
    /// Fetches chapter data (a local list for tutorials, API and AI master data otherwise), then
    /// starts resource, background, effect and reward loads in parallel and waits for all four. It
    /// builds the buttons and map icons, and only then checks for an unlock, because that check
    /// needs nowAreaAllNum. Finally it asks for the fade-in with OnFadeInEnd as the callback.
    /// </summary>
    IEnumerator Setup()
    {
        IsSetupEnd = false;

        //必要APIセットアップ
        if (SectionData.IsTutorialCategory)
        {
            SetupChapterDataListTutorial();
        }
        else
        {
            yield return StoryChapterSelectionUtility.StoryInfoTaskCoroutine(SelectedStoryInfo);
            yield return StoryChapterSelectionUtility.LoadAiMasterCoroutine(_chapterDataList);

            StoryChapterSelectionUtility.RegisterMaintenanceChapters(_chapterDataList);
        }

        StartCoroutine(assetSetting());

        //リソース群ロード(チャプターボタン周り/遷移先情報含む)
        IsLoadEnd = false;
        StartCoroutine(LoadAndSetupResourcesAsync());

        //背景などのロード
        _BG.LoadBG(SectionData, SectionClassId);
        _chapterEffect.LoadEffect(_chapterDataList);
        _chapterRewardPanel.LoadClearPresent(_chapterDataList);

        // Each loader reports its own end, and the loop yields one frame per check until all four
        // are done.
        while (!IsLoadEnd || !_chapterRewardPanel.GetLoadEnd() || !_BG.GetLoadEnd() || !_chapterEffect.GetLoadEnd())
        {
            yield return null;
        }

        //リソース群展開
        SetupChapterList();
        _mapIcon.SetupMapIcon(_chapterDataList);

        if (CheckUnlockChapter())
        {
            SetupUnlockChapter();
        }
        else
        {
            SetupBGStartMove();
        }
        _chapterRewardPanel.SetClearPresent(_selectChapterData);

        _BG.SetActiveBGEffect(true);

        //入場演出
        IsFadeInEnd = false;
        UIManager.GetInstance().OnReadyViewScene(true, null, OnFadeInEnd);

        _BG.SetupEnd();

        IsSetupEnd = true;
    }

    /// <summary>
    /// Queues every chapter header for one group load, starts the tutorial effect and map sound
    /// loads, and creates the scenario summary. After the header group it loads the clear effects.
    /// It sets IsLoadEnd only when the summary is valid, the tutorial effect is not loading, the
    /// clear effects exist and the title panel has finished.
    /// </summary>
    IEnumerator LoadAndSetupResourcesAsync()
    {
        _resourcePathList.Clear();

        foreach (var chapterdata in _chapterDataList)
        {
            _resourcePathList.Add(ChapterSelectButton.GetHeaderPath(chapterdata, false));
        }

        if (IsUseChapterListTapEffect)
        {
            _loadStatusTutorialEffect = LoadStatusTutorialEffect.Loading;
            GameMgr.GetIns().GetEffectMgr().InitCommonEffect(
                    "Json/EffectTutorialData",
                    false, false, false,
                    () =>
                    {
                        _loadStatusTutorialEffect = LoadStatusTutorialEffect.Loaded;
                    });
        }

        GameMgr.GetIns().GetSoundMgr().LoadSe(CUESHEETNAME_MAP, null);

        _scenarioSummary = new ScenarioSummary(SectionId, SectionClassId);
        yield return StartCoroutine(Toolbox.ResourcesManager.LoadAssetGroupAsync(_resourcePathList, null));

        var isLoadedClearEffect = false;
        LoadUnlockChapterResources(() =>
        {
            isLoadedClearEffect = true;
        });

        while (!_scenarioSummary.IsValid
            || LoadStatusTutorialEffect.Loading == _loadStatusTutorialEffect
            || !isLoadedClearEffect || !_titlePanel.IsFinishInit)
        {
            yield return null;
        }

        IsLoadEnd = true;
    }

    //------------------------------------------
    //パート：処理

    public override void onMove()
    {
        // Until setup and fade-in are both finished, only the marquees are kept off.
        if (!IsSetupEnd || !IsFadeInEnd)
        {
            SetChapterListMarqueeDisable();

            return;
        }

        // The unlock sequence takes over the frame and skips base.onMove and scroll-driven
        // selection.
        if (IsPlayingUnlockChapter)
        {
            UpdateUnlockChapter();
            UpdateChapterList();
            return;
        }

        UpdateChapterList();

        // UpdateBGStartMove returns false while the entry animation runs, so input handling waits
        // until it ends.
        if (!UpdateBGStartMove())
        {
            return;
        }

        UpdateTamaArrow();

        // In map mode with dragging allowed the user moves the map; otherwise the map keeps easing
        // toward the selected icon.
        if (_BG.IsBGDragEnable())
        {
            _BG.UpdateBGDrag();
        }
        else
        {
            mapMoveTarget(_BG.TransitionChapterExtraData == null ? 1.5f : _BG.TransitionChapterExtraData.ChapterMoveTime);
        }

        _mapIcon.UpdateMapIconEffectPos(_selectChapterIndex);

        //現在のスクロールから、選択章を計算して画面に反映する
        var scrollY = ChapterListScrollView.transform.localPosition.y;
        var iconpos = 450 - (int)scrollY;
        var newIdx = iconpos / (int)CHAPTERLISTICON_OFFSET_Y;
        if (newIdx < 0)
        {
            newIdx = 0;
        }
        else if (newIdx >= _chapterSelectButtonList.Count)
        {
            newIdx = _chapterSelectButtonList.Count - 1;
        }
        if (newIdx != _selectChapterIndex)
        {
            SelectChapter(newIdx, true);
        }

        base.onMove();
    }

    /// <summary>
    /// Makes a chapter current and updates the background, map icon, player icon, chapter effect,
    /// reward panel, summary text and toggles. Index n is looked up as ChapterId n + 1, so index 2
    /// means chapter 3; Single requires exactly one matching chapter. With iscalcscroll the list is
    /// moved so the button sits at the selected slot.
    /// </summary>
    void SelectChapter(int newIndex, bool isplayse = false, bool iscalcscroll = false, bool ismapiconeffectenable = true, bool isFirstClear = false)
    {
        _selectChapterIndex = newIndex;
        // An out-of-range index resets the field to 0, but the chapter lookup below still uses
        // newIndex.
        if (_selectChapterIndex < 0 || _selectChapterIndex >= _chapterDataList.Count)
        {
            _selectChapterIndex = 0;
        }
        //場所オブジェクトにデータセット
        var chapterId = newIndex + 1;
        _selectChapterData = _chapterDataList.Single(x => x.ChapterId == chapterId);
        selectChapterId = _selectChapterData.ChapterId;

        _BG.OnChangeSelectChapter(_selectChapterData, isFirstClear);

        _mapIcon.StopMapIconEffect();
        if (ismapiconeffectenable && _selectChapterData.IsDisplayMapIcon)
        {
            _mapIcon.StartMapIconEffect(_selectChapterData.ClearStatus, _selectChapterIndex);
        }

        SetPlayerIconVisible(_selectChapterData.IsDisplayMapIcon);
        SwitchChapterEffectVisible();

        _chapterRewardPanel.SetClearPresent(_selectChapterData);

        if (!SectionData.IsTutorial && !SectionData.IsTutorialReplay)
        {
            GameMgr.GetIns().GetDataMgr();
            var summary = _scenarioSummary.GetData(selectChapterId);
            if (summary != null)
            {
                CN_Chapter_Summary_Desc.text = summary.PastSummary;
            }

            // The skip toggle appears for cleared chapters and for chapters that allow skipping
            // the battle.
            var isSkipEnable = _chapterDataList[_selectChapterIndex].IsCleared || _selectChapterData.IsSkipBattle;
            MonoUtils.SetActive(CN_Skip_Toggle, isSkipEnable);
            Label_Skip_cn.gameObject.SetActive(isSkipEnable);

            MonoUtils.SetActive(CN_Movie_Subtitle_Toggle, _selectChapterData.ExistsStoryMovie);

            setNtTogglePos();
        }

        if (isplayse)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SCROLL);
        }

        if (iscalcscroll)
        {
            //もうスクロールのflickが機能してないので、カーソルぶんずらしておく
            var setscrollY = 400 - (_selectChapterIndex) * CHAPTERLISTICON_OFFSET_Y;
            var scrollobjpos = ChapterListScrollView.transform.position;
            scrollobjpos.y = setscrollY;
            ChapterListScrollView.transform.localPosition = scrollobjpos;
            ChapterListScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -setscrollY);
            if (null == ChapterListSpringPanel)
            {
                ChapterListSpringPanel = ChapterListScrollView.transform.GetComponent<SpringPanel>();
            }
            if (null != ChapterListSpringPanel)
            {
                ChapterListSpringPanel.target = Vector3.zero;
                ChapterListSpringPanel.strength = 0f;
                ChapterListSpringPanel.onFinished = null;
                ChapterListSpringPanel.enabled = false;
            }
        }

        // The up arrow needs a later button and the down arrow an earlier one; both stay off with
        // a single button or without list scrolling.
        _chapterSelectSphere.IsScrollUpEnable = IsUseChapterListScroll && _chapterSelectButtonList.Count > 1 && _selectChapterIndex < _chapterSelectButtonList.Count - 1;
        _chapterSelectSphere.IsScrollDownEnable = IsUseChapterListScroll && _chapterSelectButtonList.Count > 1 && _selectChapterIndex > 0;

        _chapterSelectSphere.OnSelectChapter(IsChapterSelectEnable);
    }

    /// <summary>
    /// Arrow alpha updates only in list mode.
    /// </summary>
    void UpdateTamaArrow()
    {
        if (!IsChapterSelectEnable)
        {
            return;
        }

        _chapterSelectSphere.UpdateArrowAlpha();
    }

    /// <summary>
    /// Updates every button's selection look each frame. Gear and sphere rotation run only once the
    /// entry animation state is past STATE_TOEND, which relies on the enum order, and only on
    /// frames where the scroll moved.
    /// </summary>
    void UpdateChapterList(bool isinterpscale = true)
    {
        for (int i = 0; i < _chapterSelectButtonList.Count; i++)
        {
            var chaptericon = _chapterSelectButtonList[i];
            if (chaptericon != null)
            {
                chaptericon.UpdateSelectStatus(_selectChapterIndex, i, this, isinterpscale, ChapterListScrollView);
            }
        }

        if (mapFirstAnimeMoveScene > MAPMOVE_STATE.STATE_TOEND)
        {
            //タマ回転更新
            var isWheel = false;
            var scrollY = ChapterListScrollView.transform.localPosition.y;
            if (ChapterListScrollYPrev != scrollY)
            {
                ChapterListScrollYPrev = scrollY;

                var convScrollY = 450 - (int)scrollY;

                // Counts as wheel scrolling only with the mouse button up and a negative wheel
                // delta.
                isWheel = !Input.GetMouseButton(0) && Input.mouseScrollDelta.y < 0;
                //タップしてるか、スクロール中かのいずれかなら回転（タップ -> スクロール は次のフレームで処理されることがあるので、OR条件）
                if (Input.GetMouseButton(0) || isWheel)
                {
                    _chapterSelectSphere.UpdateRotationOnScroll(convScrollY, _chapterSelectButtonList.Count);
                }

                var gear0RotGoal = 0f;
                var gear1RotGoal = 0f;

                // Gear angle follows scroll: 5 buttons at scroll 130 give 400 - 50 - 320 = 30,
                // divided by 7 is about 4.29, negated to -4.29; gear 0 turns to +4.29 and the
                // others to -4.29.
                gear0RotGoal = _chapterSelectButtonList.Count * CHAPTERLISTICON_OFFSET_Y - CHAPTERLISTICON_MARGIN - convScrollY;
                gear0RotGoal /= 7.0f;
                gear0RotGoal *= -1;
                gear1RotGoal = gear0RotGoal;
                
                iTween.RotateUpdate(CN_Gear_Rotate0,new Vector3(0,0,-gear0RotGoal),0.1f);
                iTween.RotateUpdate(CN_Gear_Rotate1,new Vector3(0,0,gear1RotGoal),0.1f);
                iTween.RotateUpdate(CN_Gear_Rotate2,new Vector3(0,0,gear1RotGoal),0.1f);
                iTween.RotateUpdate(CN_Gear_Rotate3,new Vector3(0,0,gear1RotGoal),0.1f);
            }

            //キー離しか、マウス離しで、タマ回転を戻す
            if (Input.GetMouseButtonUp(0) || (!isWheel && _usedScrollWheel))
            {
                _chapterSelectSphere.ResetRotationOnScroll();
            }

            _usedScrollWheel = isWheel;
        }
    }

    /// <summary>
    /// Called at the end of fade-in; it removes the touch block and runs the same unlock check
    /// again to start either the unlock sequence or the entry animation.
    /// </summary>
    void OnFadeInEnd()
    {
        UIManager.GetInstance().offNotTouch();

        if (CheckUnlockChapter())
        {
            StartUnlockChapter();
        }
        else
        {
            StartBGStartMove();
            CheckPreBuildDeckConfirmDialog();
        }

        IsFadeInEnd = true;
    }
    public static void CheckPreBuildDeckConfirmDialog()
    {
    }

    /// <summary>
    /// Does nothing when the player already owns the maximum. The message depends on whether any
    /// are owned, and the first button opens the build deck purchase page for the last battle deck
    /// id and moves the footer to the shop tab.
    /// </summary>
    static void ShowBuildDeckBuyConfirmDialog(int currentCount,int maxCount)
    {
        var productId = PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_BATTLE_DECK_ID);

        //既に最大数持ってるなら何もしない
        if (currentCount >= maxCount)
        {
            return;
        }

        var systemText = Data.SystemText;
        var message = systemText.Get("Story_0057");
        if(currentCount > 0)
        {
            message = systemText.Get("Story_0058");
        }
        var dialogBase = UIManager.GetInstance().CreateConfirmationDialog(message, "", null, "");
        dialogBase.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
        dialogBase.SetTitleLabel(systemText.Get("Story_0056"));
        dialogBase.SetButtonText(systemText.Get("Shop_0095"), systemText.Get("Common_0005"), null, null);
        dialogBase.onPushButton1 = () =>
        {
            BuildDeckPurchasePage.BuildDeckConfirmDialogShow(productId);
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.BuildDeckPurchasePage, null, null);
            UIManager.GetInstance()._Footer.UpdateCurrentIndex((int)FooterMenu.FooterType.SHOP);
        };
        
    }


    /// <summary>
    /// Tutorial chapters are made from the master tutorial list instead of the API, replacing the
    /// shared chapter list.
    /// </summary>
    void SetupChapterDataListTutorial()
    {
        Data.StoryInfo.ChapterDataList = Data.Master.TutorialAreaSelectList.Select(x => new StoryChapterData(x)).ToList();
    }

    /// <summary>
    /// Destroys any earlier buttons and creates one from the template for each released chapter. Y
    /// is -400 + i * 80 from the data index, so i = 3 sits at -160 and is named chapterlist_03. It
    /// counts the buttons into nowAreaAllNum and then sets the clip region and resets the scroll.
    /// </summary>
    void SetupChapterList()
    {
        if (_chapterDataList == null)
        {
            return;
        }

        //既存のセットを削除
        if (_chapterSelectButtonList != null)
        {
            for (int i = 0; i < _chapterSelectButtonList.Count; i++)
            {
                UnityEngine.Object.Destroy(_chapterSelectButtonList[i].gameObject);
            }
        }
        _chapterSelectButtonList = new List<ChapterSelectButton>(CHAPTERLIST_CAPACITY_DEFAULT);

        nowAreaAllNum = 0;
        for (int i = 0; i < _chapterDataList.Count; i++)
        {
            if (!_chapterDataList[i].IsReleased)
            {
                continue;
            }
            else
            {
                var chapterDataListSelect = Instantiate(_chapterSelectButtonOriginal);
                chapterDataListSelect.gameObject.SetActive(true);
                chapterDataListSelect.transform.parent = ChapterListScrollView.transform;
                chapterDataListSelect.transform.localPosition = new Vector3(0f, BG_POS_ZOOMIN_OFFSET_Y + (i * CHAPTERLISTICON_OFFSET_Y), 0f);
                chapterDataListSelect.transform.localScale = Vector3.one;
                chapterDataListSelect.name = "chapterlist_" + i.ToString("00");
                chapterDataListSelect.SetChapterData(_chapterDataList[i], this, ChapterListScrollView);
                // A per-iteration copy is needed because a for-loop variable is shared by every
                // iteration, so the closure would otherwise see its final value.
                var idx = i;
                chapterDataListSelect.OnClick = () =>
                {
                    if (SectionData.IsTutorialCategory)
                    {
                        OnTouchChapterListTutorial(idx);
                    }
                    else
                    {
                        OnTouchChapterList(idx);
                    }
                };
                _chapterSelectButtonList.Add(chapterDataListSelect);
                nowAreaAllNum++;
            }
        }

        LimitAreaScroll();
        ChapterListScrollView.ResetPosition();
    }

    /// <summary>
    /// Tweens the background so the selected icon lands at the zoomed-in offset: an icon at (100,
    /// 200) gives x = -60 and y = -120 - 400 = -520. MoveUpdate is meant to be called every frame,
    /// and a time of 0 snaps.
    /// </summary>
    void mapMoveTarget(float time)
    {
        var pos = _mapIcon.GetMapIconPos(_selectChapterIndex, true);  //星アイコンまで直接飛ぶ。距離から補間するやり方だとどっちに移動するかわからないので。
        iTween.MoveUpdate(_BG.GetBGRoot(), iTween.Hash(
            "islocal", true,
            "x", BG_SCALE_ZOOMIN.x * pos.x * -1f,
            "y", BG_SCALE_ZOOMIN.y * pos.y * -1f + BG_POS_ZOOMIN_OFFSET_Y,
            "time", time,
            "easetype", iTween.EaseType.easeOutExpo
        ));
    }

    void SetPlayerIconVisible(bool isvisible)
    {
        if (isvisible)
        {
            GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);
        }
        else
        {
            GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);
        }
    }

    /// <summary>
    /// The chapter effect is restarted only when the selected chapter uses a different effect path
    /// from the one playing.
    /// </summary>
    void SwitchChapterEffectVisible()
    {
        if (_chapterEffect.GetPlayingEffect() == _selectChapterData.ChapterEffectPath)
        {
            return;
        }

        _chapterEffect.StopEffect();
        _chapterEffect.PlayEffect(_selectChapterData.ChapterEffectPath, _chapterEffectLocator.transform.localPosition);
    }

    /// <summary>
    /// Returns an empty string until the scenario summary exists.
    /// </summary>
    public string GetChapterTitleStory(int chapterID)
    {
        if (_scenarioSummary == null)
        {
            return "";
        }

        return _scenarioSummary.GetData(chapterID).Title;
    }

    private TitlePanelBase CreateTitlePanel()
    {
        return StoryChapterSelectionUtility.CreateTitlePanel(_titlePanelRoot, _commonPrefabContainer.CharaInfoPanelPrefab, _commonPrefabContainer.SectionInfoPanelPrefab, SelectedStoryInfo);
    }

    private AreaSelInfo CreateChapterRewardPanel()
    {
        return StoryChapterSelectionUtility.CreateChapterRewardPanel(_chapterRewardPanelRoot, _commonPrefabContainer.ChapterRewardPanelPrefab);
    }

    /// <summary>
    /// NextChapterId、ReleasedChapterNum は章選択に戻った時に使用したいので、一時保存してから値を初期化
    /// </summary>
    private void ResetSelectedStoryInfo()
    {
        _beforeNextChapterId = SelectedStoryInfo.NextChapterId;
        _beforeReleasedChapterNum = SelectedStoryInfo.ReleasedChapterNum;
        // The replayed chapter index lets SetupBGStartMove start on the chapter after the one just
        // replayed.
        _beforeReplayChapterIndex = SelectedStoryInfo.ReplayChapterIndex;

        SelectedStoryInfo.ClearInfoForChapterSelectionScene();
    }

    /// <summary>
    /// Links the steps into a chain through NextProcessing in array order and returns the first;
    /// the tutorial chain has three steps and the normal chain eight.
    /// </summary>
    private static IProcessing CreateSelectionProcessings(bool isTutorialCategory)
    {
        IProcessing[] buffer;

        if (isTutorialCategory)
        {
            buffer = new IProcessing[]
            {
                new SummaryDialogDisplay(),
                new ChapterCharaDecider(),
                new TutorialStoryStarter(),
            };
        }
        else
        {
            buffer = new IProcessing[]
            {
                new SubChapterSelectionDialogDisplay(),
                new SummaryDialogDisplay(),
                new DeckSelectionDialogDisplay(),
                new ChapterCharaDecider(),
                new DownloadInfoGetter(),
                new DownloadConfirmDialogDisplay(),
                new DeckSelectionConfirmDialogDisplay(),
                new StoryStarter(),
            };
        }

        for (int i = 0; i < buffer.Length - 1; i++)
        {
            buffer[i].NextProcessing = buffer[i + 1];
        }

        return buffer.FirstOrDefault();
    }
    /// <summary>
    /// Builds a fresh parameter from the current selection on each call, so the chain sees the
    /// chapter selected at tap time.
    /// </summary>
    private void ExecuteSelectionProcessings()
    {
        if (_firstSelectionProcessing != null)
        {
            var parameter = CreateSelectionProcessingParameter();
            _firstSelectionProcessing.Execute(parameter);
        }
    }
    /// <summary>
    /// replayChapterIndex is set only for a chapter already played, and releasedChapterNum is the
    /// button count.
    /// </summary>
    private Parameter CreateSelectionProcessingParameter()
    {
        return new Parameter(
            coroutineObject: this,
            commonPrefabContainer: _commonPrefabContainer,
            scenarioSummary: _scenarioSummary,
            selectedStoryInfo: SelectedStoryInfo,
            chapterData: _selectChapterData,
            releasedChapterNum: nowAreaAllNum,
            replayChapterIndex: _selectChapterData.IsPlayedChapter ? (int?)_selectChapterIndex : null
        );
    }

    public void OnClickStrategyPic(GameObject btn)
    {
    }

    public void OnClickStrategyVideo(GameObject btn)
    {
    }

    /// <summary>
    /// Info panel state and its local X for in and out.
    /// </summary>
    public bool NtInfoInOut_IsIn = true;
    float NtInfoIn_x = -24f;
    float NtInfoOut_x = -451f;
    /// <summary>
    /// Toggles the info panel with a 0.3 s slide and shows the freshman display only while the
    /// panel is in.
    /// </summary>
    public void OnClickChangeNtInfoInOut(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        NtInfoInOut_IsIn = !NtInfoInOut_IsIn;
        iTween.MoveTo(CN_InfoInOut, iTween.Hash(
          "islocal", true,
          "x", NtInfoInOut_IsIn ? NtInfoIn_x : NtInfoOut_x,
          "time", 0.3f
      ));
        //フレッシュマン宝箱表示制御
        if (NtInfoInOut_IsIn)
        {
            NtFreshManTutorial.GetInstance().ToggleFreshman(NtFreshManTutorial.FreshManType.STORY, true);
        }
        else
        {
            NtFreshManTutorial.GetInstance().ToggleFreshman(NtFreshManTutorial.FreshManType.STORY, false);
        }

        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
    }

    /// <summary>
    /// Places the info panel at once with no tween; onFirstStart uses it for the starting state.
    /// </summary>
    public void setChangeNtInfoInOut(bool state)
    {
        NtInfoInOut_IsIn = state;
        var trans = CN_InfoInOut.transform.localPosition;
        if (NtInfoInOut_IsIn)
        {
            trans.x = NtInfoIn_x;
        }
        else
        {
            trans.x = NtInfoOut_x;
        }
        CN_InfoInOut.transform.localPosition = trans;
    }
    [SerializeField]
    private UILabel CN_Chapter_Summary_title;
    [SerializeField]
    private UILabel CN_Chapter_Summary_Desc;
    [SerializeField]
    private GameObject CN_StrategyBtns;
    [SerializeField]
    private UILabel CN_Strategy_PicBtn_Label;
    [SerializeField]
    private UILabel CN_Strategy_VideoBtn_Label;
    [SerializeField]
    private UIToggle CN_Skip_Toggle;
    
    [SerializeField]
    private UILabel Label_Skip_cn;
    [SerializeField]
    private UIToggle CN_Movie_Subtitle_Toggle;
    [SerializeField]
    private UILabel Label_Movie_Subtitle_cn;

    [SerializeField]
    private GameObject CN_InfoInOut;
    [SerializeField]
    private GameObject CN_BtnInfoInOut;

    /// <summary>
    /// Set by the top bar change callback; DelayedCall checks it after waiting.
    /// </summary>
    bool _isBackTransitionStarted = false;

    /// <summary>
    /// Head of the selection chain built in onOpen; null leaves ExecuteSelectionProcessings inert.
    /// </summary>
    private IProcessing _firstSelectionProcessing;

    /// <summary>
    /// Entry animation phases; UpdateChapterList compares against STATE_TOEND, so the order of
    /// members matters.
    /// </summary>
    enum MAPMOVE_STATE
    {
        STATE_IDLE,
        STATE_ZOOM_IN,
        STATE_TOEND,
        STATE_END,
    }
    /// <summary>
    /// Starts at STATE_END so nothing plays until StartBGStartMove sets STATE_IDLE.
    /// </summary>
    MAPMOVE_STATE mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_END;

    float mapFirstAnimeTimer = 0.0f;

    private void Awake()
    {
        _ = Cute.Certification.IsBanshuOpen;

        // On iPhone X layouts the right parts and strategy buttons are shifted 40 px inward, and a
        // safe-area panel prefab is placed under the background root.
        if (UIManager.IsIphoneX)
        {
            var rightRootAnchor = RightPartsRoot.transform.parent.GetComponent<UIAnchor>();
            if (rightRootAnchor != null)
            {
                rightRootAnchor.pixelOffset = new Vector2(-40f, 0.0f);
                rightRootAnchor.enabled = true;
            }

            var strPanelAnchor = CN_StrategyBtns.transform.parent.GetComponent<UIAnchor>();
            if (strPanelAnchor != null)
            {
                strPanelAnchor.pixelOffset = new Vector2(40f, 0.0f);
                strPanelAnchor.enabled = true;
            }

            GameObject resourceSafeObj = UnityEngine.Object.Instantiate(Resources.Load("Prefab/IPhoneAreaSelectSafeAreaPanel")) as GameObject;
            resourceSafeObj.transform.parent = _BG.GetBGRoot().transform;
            MonoUtils.Reset(resourceSafeObj.transform);
        }
    }

    /// <summary>
    /// With one visible toggle it is centred at x 139; with two they go to 66 and 221 in
    /// skip-then-subtitle order; with none nothing moves.
    /// </summary>
    private void setNtTogglePos()
    {
        var posx = new float[]
        {
            66.0f,
            221.0f,

        };

        var toggleObjlist = new List<GameObject>();
        if (CN_Skip_Toggle.gameObject.activeSelf)
        {
            toggleObjlist.Add(CN_Skip_Toggle.gameObject);
        }
        if (CN_Movie_Subtitle_Toggle.gameObject.activeSelf)
        {
            toggleObjlist.Add(CN_Movie_Subtitle_Toggle.gameObject);
        }
        if (toggleObjlist.Count == 1)
        {
            var trans = toggleObjlist[0].transform.localPosition;
            trans.x = 139f;
            toggleObjlist[0].transform.localPosition = trans;
        }

        if (toggleObjlist.Count == 2)
        {
            for (var i = 0; i < toggleObjlist.Count; i++)
            {
                var trans = toggleObjlist[i].transform.localPosition;
                trans.x = posx[i];
                toggleObjlist[i].transform.localPosition = trans;
            }
        }
    }

    /// <summary>
    /// Returns the entry animation to idle and stops any tween on the background root.
    /// </summary>
    private void InitBGStartMove()
    {
        mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_END;
        mapFirstAnimeTimer = 0f;

        iTween.Stop(_BG.GetBGRoot());
    }

    /// <summary>
    /// Chooses the starting chapter: the latest released one, or the one after a replayed chapter
    /// that is not the last. With 5 chapters, replay index 1 selects 2 and replay index 4 selects
    /// 4. It then moves the panels off screen and zooms the map out for the entry animation.
    /// </summary>
    private void SetupBGStartMove()
    {
        if (!_beforeReplayChapterIndex.HasValue || _beforeReplayChapterIndex.Value >= nowAreaAllNum - 1)
        {
            SelectChapter(nowAreaAllNum - 1, false, true, false);
        }
        else
        {
            SelectChapter(_beforeReplayChapterIndex.Value + 1, false, true, false);
        }

        MoveToScreenRightPartsRoot(false, true);
        _chapterRewardPanel.MoveToScreen(false, true);

        // Narrow safe areas widen the zoom-out: a 2436 x 1125 screen gives 2.165 / 1.778 ≈ 1.22,
        // so the scale becomes about 0.34.
        if (AspectCamera.SafeAreaRate < 1.0f)
        {
            var xMove = ((float)Screen.width / (float)Screen.height) / (16f / 9f);
            _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMOUT * xMove;
        }
        else
        {
            _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMOUT;
        }
        _BG.GetBGRoot().transform.localPosition = BG_POS_ZOOMOUT;
        if (UIManager.IsIphoneX)
        {
            _BG.GetBGRoot().transform.localScale = new Vector3(0.35f, 0.35f, 1.0f);
        }

        SetPlayerIconVisible(false);
    }
    /// <summary>
    /// Called from OnFadeInEnd when no unlock plays; UpdateBGStartMove advances it from here.
    /// </summary>
    private void StartBGStartMove()
    {
        mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_IDLE;
        mapFirstAnimeTimer = 0f;
    }

    //ズームアウト→ズームイン→通常でそれぞれの状態で更新して動かす処理
    private bool UpdateBGStartMove()
    {
        // Idle holds the zoomed-out view for 1 s, then zoom-in scales and moves the map toward the
        // icon over 1 s. The final phase brings in the menus and re-aims each frame for 1 s before
        // showing the tap hint. It returns true only in STATE_END.
        switch (mapFirstAnimeMoveScene)
        {
            case MAPMOVE_STATE.STATE_IDLE:
                mapFirstAnimeTimer += Time.deltaTime;
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_IDLE)
                {
                    mapFirstAnimeTimer = 0f;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_ZOOM_IN;
                    iTween.ScaleTo(_BG.GetBGRoot(), iTween.Hash(
                        "scale", BG_SCALE_ZOOMIN,
                        "islocal", true,
                        "time", MAPMOVE_TIMER_ZOOMIN,
                        "easetype", BG_ZOOMIN_EASETYPE
                    ));

                    //マップ移動後にズームインして、写すポジションはつかめるようにしておく
                    var pos = _mapIcon.GetMapIconPos(_selectChapterIndex, true);  //星アイコンまで直接飛ぶ。距離から補間するやり方だとどっちに移動するかわからないので。
                    iTween.MoveTo(_BG.GetBGRoot(), iTween.Hash(
                        "islocal", true,
                        "x", BG_SCALE_ZOOMIN.x * pos.x * -1f,
                        "y", BG_SCALE_ZOOMIN.y * pos.y * -1f + BG_POS_ZOOMIN_OFFSET_Y,
                        "time", MAPMOVE_TIMER_ZOOMIN,
                        "easetype", BG_ZOOMIN_EASETYPE
                    ));
                }
                break;
            case MAPMOVE_STATE.STATE_ZOOM_IN:
                mapFirstAnimeTimer += Time.deltaTime;
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_ZOOMIN)
                {
                    mapFirstAnimeTimer = 0f;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_TOEND;
                    SetPlayerIconVisible(_selectChapterData.IsDisplayMapIcon);
                    if (_selectChapterData.IsDisplayMapIcon)
                    {
                        _mapIcon.StartMapIconEffect(_selectChapterData.ClearStatus, _selectChapterIndex);
                    }
                    StartCoroutine(assetSetting());

                    //メニューを画面に導入
                    MoveToScreenRightPartsRoot(true, false);
                    MoveToScreenTitlePanel(true, false);
                    _chapterRewardPanel.MoveToScreen(true, false);
                }
                break;
            case MAPMOVE_STATE.STATE_TOEND:
                mapFirstAnimeTimer += Time.deltaTime;

                mapMoveTarget(1.5f);
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_ZOOMIN)
                {
                    StartEffectTap();

                    mapFirstAnimeTimer = 0f;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_END;
                }
                break;
            case MAPMOVE_STATE.STATE_END:
                return true;
        }
        return false;
    }

    /// <summary>
    /// True while any entry animation phase other than STATE_END is active; used to ignore the mode
    /// switch.
    /// </summary>
    private bool _IsPlayingBGStartMove()
    {
        return mapFirstAnimeMoveScene != MAPMOVE_STATE.STATE_END;
    }
}
