/*
 * Drives the solo-play section of the my page menu. It shows a story card and a practice card, and
 * while a quest is open it adds a quest card in the middle. A tap on a card either opens that
 * card's scene or, for practice, slides in a sub-panel with battle and puzzle choices. Show lays
 * out and animates the cards and sets badges and texts. When the SoroPlay first tips are open,
 * Show hides the badges and runs ShowFirstTips, which locks everything but the story card,
 * attaches a loaded tap effect to that card and then starts the NT tutorial. OnDestroy releases
 * that effect and its asset group.
 */
using System.Collections;
using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard;
using Story = Wizard.Story;
using static Cute.Toolbox;

public class MyPageItemSoroPlay : MyPageItem
{
    //----------今のメニューの最初の位置
    private readonly Vector3 CARD_POS_LEFT = new Vector3(-203, 0, 0);
    private readonly Vector3 CARD_POS_RIGHT = new Vector3(203, 0, 0);

    /// <summary>
    /// Three-card layout used while a quest is open: the sides spread to ±367 instead of ±203, and
    /// the center card is raised by 20.
    /// </summary>
    private readonly Vector3 CARD_POS_QUEST_EXIST_LEFT = new Vector3(-367, 0, 0);
    private readonly Vector3 CARD_POS_QUEST_EXIST_CENTER = new Vector3(0, 20, 0);
    private readonly Vector3 CARD_POS_QUEST_EXIST_RIGHT = new Vector3(367, 0, 0);
    /// <summary>
    /// Tilt of -38 degrees around Z, applied to the tutorial tap effect once it is attached to the
    /// story card.
    /// </summary>
    public static readonly Quaternion EFFECT_ROTATION = Quaternion.Euler(0.0f, 0.0f, -38.0f);

    [SerializeField]
    private UIButton _storyButton;
    [SerializeField]
    private UIButton _practiceButton;
    [SerializeField]
    private UIButton _questButton;

    [SerializeField]
    private StoryCardPanel _storyCardPanel;
    [SerializeField]
    private MyPageCardPanel _practiceCardPanel;
    [SerializeField]
    private GameObject _practiceTypeSelectRoot;
    [SerializeField]
    private UIButton _practiceBattleButton;
    [SerializeField]
    private UIButton _practiceBattlePazzle;
    [SerializeField]
    private UILabel _practiceTypePuzzleLabel;

    [SerializeField]
    private MyPageCardPanel _questCardPanel;
    [SerializeField]
    private GameObject _questExtraIcon;
    [SerializeField]
    private GameObject _questBand;
    [SerializeField]
    private UILabel _questBandLabel;               // 帯の文言
    [SerializeField]
    private GameObject _questEndTimeRoot;
    [SerializeField]
    private UILabel _questEndTimeLabel;            // 終了日時文言

    [SerializeField]
    private GameObject _practiceBadge;
    [SerializeField]
    private GameObject _puzzleBadge;

    /// <summary>
    /// Asset paths loaded for the tap effect. The same list is handed to the effect as its unload
    /// list and is removed in OnDestroy if it is not empty.
    /// </summary>
    private List<string> _loadEffectResources = new List<string>();
    /// <summary>
    /// Stays null until the load callback creates the effect, so OnPushMainStory checks for null
    /// before hiding it.
    /// </summary>
    private GameObject _firstTipsTapEffect = null;
    /// <summary>
    /// Returned by SetMaintenanceVisible and passed back into it each time ShowPracticeTypeSelect
    /// runs.
    /// </summary>
    private CardPanelMaintenancePlate _puzzleMaintenancePlate = null;

    /// <summary>
    /// Registers the handlers that never change. The practice card handler is added in Show
    /// instead, because ShowPracticeTypeSelect clears it.
    /// </summary>
    private void Start()
    {
        _storyButton.onClick.Add(new EventDelegate(() =>
        {
            OnPushMainStory();
        }));

        _questButton.onClick.Add(new EventDelegate(() =>
        {
            OnPushQuest();
        }));

        _practiceBattleButton.onClick.Add(new EventDelegate(() =>
        {
            OnClickPracticeTypeBattle();
        }));

        _practiceBattlePazzle.onClick.Add(new EventDelegate(() =>
        {
            OnClickPracticeTypePuzzle();
        }));
    }

    public override void Initialize(MyPageMenu parent)
    {
        base.Initialize(parent);

        // Saves the sub-panel's position so ShowPracticeTypeSelect can restore it before each
        // slide-in.
        SaveDefaultPosition(_practiceTypeSelectRoot);
    }

    public override void Show(bool skipCardAnimation = false)
    {
        base.Show(skipCardAnimation);

        SetCardPanelAnimation();

        StartCardPanelAppearAnimation();

        // Clearing first means repeated Show calls leave exactly one handler. It also re-adds the
        // handler that ShowPracticeTypeSelect removed, so the practice card becomes tappable
        // again.
        _practiceButton.onClick.Clear();
        _practiceButton.onClick.Add(new EventDelegate(() =>
        {
            OnPushPractive();
        }));

        UpdateQuestBadgeIcon();

        // 帯の文言設定
        _questBandLabel.text = Data.MyPageNotifications.data.QuestOpenInfo.QuestPanelBandText;
        // Turned back on here because SetDisableBtnWithoutStoryCardPanel hides the band and end
        // time during the tutorial.
        _questBand.SetActive(true);
        _questEndTimeRoot.SetActive(true);

        // 練習がOFF状態で表示された場合を想定して2つ目のパネルは非表示状態から始める
        _practiceTypeSelectRoot.SetActive(false);

        // チュートリアル用
        if (FirstTips.IsFirstTipsOpen(FirstTips.TipsType.SoroPlay))
        {
            // Read by OnPushMainStory to decide whether to hide the tap effect.
            Data.IsDisplayStoryFirstTips = true;
            //不要なものを消す
            _storyCardPanel.DispAppealRibbon(false);
            _storyCardPanel.DispAppealBadge(false);
            _practiceBadge.SetActive(false);
            _puzzleBadge.SetActive(false);

            // The coroutine keeps running after Show returns and waits for setup and for the tips
            // to close.
            StartCoroutine(ShowFirstTips());
        }
        else
        {
            _storyCardPanel.DispAppealRibbon(Data.MyPageNotifications.data.StoryNotification.IsDisplayRibbon);
            _storyCardPanel.DispAppealBadge(Data.MyPageNotifications.data.StoryNotification.IsDisplayBadge);
            // The practice and puzzle badges both follow the same single flag.
            _practiceBadge.SetActive(Data.MyPageNotifications.data.IsPracticePuzzleBadgeEnable);
            _puzzleBadge.SetActive(Data.MyPageNotifications.data.IsPracticePuzzleBadgeEnable);

            // ソロプレイ案内の後表示されるケースを想定して最後に呼ぶ
            UIManager.GetInstance().CheckFirstTips(FirstTips.TipsType.SoroPlayOnlydAssist);
        }
    }

    /// <summary>
    /// カードパネルのアニメーション補正
    /// </summary>
    private void SetCardPanelAnimation()
    {
        // メンテナンス種別を元にパネル設定
        for (int i = 0; i < CardPanelList.Length; i++)
        {
            MyPageCardPanel currentPanel = CardPanelList[i];

            currentPanel.gameObject.SetActive(true);
            currentPanel.EffectActive = false;
            currentPanel.EffectActive = true;
            currentPanel.CheckMaintenanceType();
        }

        //クエストオープン中はカードを中央に表示させる
        if (Data.MyPageNotifications.data.QuestOpenInfo.IsOpen)
        {
            _questCardPanel.gameObject.SetActive(true);
            _storyCardPanel.transform.localPosition = CARD_POS_QUEST_EXIST_LEFT;
            _questCardPanel.transform.localPosition = CARD_POS_QUEST_EXIST_CENTER;
            _practiceCardPanel.transform.localPosition = CARD_POS_QUEST_EXIST_RIGHT;

            // The quest end time is converted to local time in the long date format and inserted
            // into the MyPage_0048 text.
            _questEndTimeLabel.text = Data.SystemText.Get("MyPage_0048", ConvertTime.ToLocalByNT(Data.MyPageNotifications.data.QuestOpenInfo.EndTime, ConvertTime.FORMAT.TIME_DATE_LONG));
        }
        else
        {
            _questCardPanel.gameObject.SetActive(false);
            _storyCardPanel.transform.localPosition = CARD_POS_LEFT;
            _practiceCardPanel.transform.localPosition = CARD_POS_RIGHT;
        }

        // アクティブな項目をリストに格納
        List<GameObject> activePanelList = new List<GameObject>();
        for (int i = 0; i < CardPanelList.Length; i++)
        {
            // The quest panel deactivated above fails this check, so the animation list holds two
            // or three panels.
            if (this.CardPanelList[i].isActiveAndEnabled)
            {
                activePanelList.Add(this.CardPanelList[i].gameObject);
            }
        }

        // 位置保存後にレイアウトを変更するのでレイアウト変更後に位置を保存
        SaveCardPanelDefaultPosition();

        // アニメーションのセットアップ
        CardAnimation.PanelClear();                         // パネルリストへの登録をクリア
        CardAnimation.SetCardPanelList(activePanelList.ToArray());  // パネルリストへの登録
        CardAnimation.SetCardPanelAngle();                  // レイアウトのの下設定
    }

    /// <summary>
    /// FirstTips表示処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowFirstTips()
    {
        // Marks the assist tips as finished before the SoroPlay tips start, since this path skips
        // the CheckFirstTips call made in Show's other branch.
        FirstTips.SaveFinishFirstTips(FirstTips.TipsType.SoroPlayOnlydAssist);
        // Back key handling is switched off for the started tips.
        UIManager.GetInstance().StartFirstTips(FirstTips.TipsType.SoroPlay).IsEnableBackKeyChange = false;

        // Polls every frame, so the buttons are locked only after the menu reports its setup
        // complete.
        while (!MyPageMenu.Instance.IsSetupComplete)
        {
            yield return null;
        }

        SetDisableBtnWithoutStoryCardPanel();

        // Captured by the effect's MaterialSetEndCallback, which sets it true once the effect's
        // materials are ready.
        bool isLoadEffect = false;

        _loadEffectResources.Clear();
        _loadEffectResources.Add(Toolbox.ResourcesManager.GetAssetTypePath("cmn_tutorial_tap_1", Cute.ResourcesManager.AssetLoadPathType.Effect2D));
        Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(_loadEffectResources, () =>
        {
            _firstTipsTapEffect = EffectUtility.CreateEffect2D(new Effect2dCreateParam
            {
                Parent = gameObject,
                EffectName = "cmn_tutorial_tap_1",
                UnloadAssetList = _loadEffectResources,
                MaterialSetEndCallback = () => isLoadEffect = true,
            });
        });

        // Loading starts before this wait, so the load may finish either before or after the tips
        // close. Both waits must pass before the effect is placed.
        while (FirstTips.IsFirstTipsOpen(FirstTips.TipsType.SoroPlay))
        {
            yield return null;
        }

        while (!isLoadEffect)
        {
            yield return null;
        }

        // Reparenting to the story card makes the zero local position the card's own origin.
        _firstTipsTapEffect.transform.parent = _storyCardPanel.transform;
        _firstTipsTapEffect.transform.localPosition = Vector3.zero;
        _firstTipsTapEffect.transform.localRotation = EFFECT_ROTATION;
        _firstTipsTapEffect.gameObject.SetActive(true);

        // The NT tutorial starts only after the tap effect is visible.
        StartCoroutine(StartNtTutorial());
    }

    /// <summary>
    /// ストーリーあんないが表示されている間はストーリーカード以外操作させない
    /// </summary>
    private void SetDisableBtnWithoutStoryCardPanel()
    {
        // Blocks every entry except the story card: the other panels, the quest decorations, the
        // top bar purchase buttons and the footer.
        _practiceCardPanel.SetDisableForTutorial(true);
        _questCardPanel.SetDisableForTutorial(true);
        _questBand.SetActive(false);
        _questExtraIcon.SetActive(false);
        _questEndTimeRoot.SetActive(false);

        TopBar.BuyCrystalButton.isEnabled = false;
        TopBar.BuyRupyButton.isEnabled = false;

        MyPageMenu.Instance.IsStoryFirstTips = true;
        UIManager.GetInstance()._Footer.SetAllButtonEnableColorChange(false);
    }

    /// <summary>
    /// メインストーリーが押された際の遷移
    /// </summary>
    private void OnPushMainStory()
    {
        // Taps are ignored while cards are animating, as in the practice and quest handlers.
        if (IsCardMoving)
        {
            return;
        }

        CardAnimation.OnClicked(_storyCardPanel.Index);

        // The null check covers a tap that lands before the effect has finished loading.
        if (Data.IsDisplayStoryFirstTips && _firstTipsTapEffect != null)
        {
            _firstTipsTapEffect.gameObject.SetActive(false);
        }

        Data.SelectedStoryInfo = new Story.SelectedStoryInfo(Story.StoryType.MainStory);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.StorySelectPage);
    }

    /// <summary>
    /// 練習の種類選択画面に遷移（RamadaMenu）
    /// </summary>
    public void GotoPracticeTypeSelect()
    {
        // Public entry that reaches the same sub-panel without the card click animation or the
        // moving check.
        ShowPracticeTypeSelect();
    }

    /// <summary>
    /// 練習が押された際の遷移
    /// </summary>
    private void OnPushPractive()
    {
        if (IsCardMoving)
        {
            return;
        }

        CardAnimation.OnClicked(_practiceCardPanel.Index);

        ShowPracticeTypeSelect();
    }

    /// <summary>
    /// 練習の種類の表示
    /// </summary>
    private void ShowPracticeTypeSelect()
    {
        // Removes the practice card's handler so tapping the card again while the sub-panel is
        // open does nothing. Show adds it back.
        _practiceButton.onClick.Clear();

        // メンテナンスチェック
        bool isMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.PRACTICE_PUZZLE);

        // ボタン有効・無効状態の切り替え
        _puzzleMaintenancePlate = SetMaintenanceVisible(isMaintenance, _practiceBattlePazzle, _puzzleMaintenancePlate, _practiceTypePuzzleLabel.depth);

        // タイトル変更
        TopBar.SetTitleLabel(Data.SystemText.Get("MyPage_0009"));

        IsEnableFooterCurrentMenu = true;

        FadeOutCardPanel(_storyCardPanel);
        // The quest panel is faded only when open, because otherwise it is already inactive.
        if (Data.MyPageNotifications.data.QuestOpenInfo.IsOpen)
        {
            FadeOutCardPanel(_questCardPanel);
        }
        // The practice card shifts left while the sub-panel enters from the right.
        MoveCardPanelLeftPosition(_practiceCardPanel.gameObject);

        _practiceTypeSelectRoot.SetActive(true);
        // Restoring the saved position first makes each slide-in start from the same place.
        RestoreDefaultPosition(_practiceTypeSelectRoot.gameObject);
        AppearAnimationFromRight(_practiceTypeSelectRoot);

        Parent.SetBackButtonEnable();   // バックボタン操作可能へ
    }

    /// <summary>
    /// バトルがクリックされた場合の処理
    /// </summary>
    private void OnClickPracticeTypeBattle()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        // The battle type is set before the deck request, so practice is already chosen when a
        // deck is confirmed.
        GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Practice;

        PracticeDeckInfoTask task = new PracticeDeckInfoTask();

        // Runs on UIManager's coroutine host. The callback builds the deck dialog from the task's
        // deck groups, starting on the last selected format, which is stored as an int in prefs
        // and cast to Format.
        UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, (result) =>
        {
            Format lastSelectedDeckFormat = (Format)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT);

            DeckSelectUIDialog.Create(
                Data.SystemText.Get("Story_0017"),
                task.DeckGroupListData,
                lastSelectedDeckFormat,
                DeckSelectUIDialog.eFormatChangeUIType.UseOtherCategory,
                true,
                (DialogBase dialog, DeckData deck) =>
                {
                    // Choosing a deck opens a confirmation dialog rather than starting
                    // immediately.
                    PracticeDeckSelectConfirmDialog.Create(dialog, deck);
                });
        },
        null,
        null,
        true,
        false));
    }

    /// <summary>
    /// パズルがクリックされた場合の処理
    /// </summary>
    private void OnClickPracticeTypePuzzle()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.PracticePuzzle);
    }

    /// <summary>
    /// 終了時処理
    /// </summary>
    void OnDestroy()
    {
        // Only an effect that was actually created is destroyed.
        if (_firstTipsTapEffect != null)
        {
            Destroy(_firstTipsTapEffect);
        }
        // The asset group is removed only if something was queued for loading. Clearing the list
        // afterwards makes a repeat call skip this step.
        if (_loadEffectResources.Count > 0)
        {
            Toolbox.ResourcesManager.RemoveAssetGroup(_loadEffectResources);
            _loadEffectResources.Clear();
        }
    }

    /// <summary>
    /// クエストクリック
    /// </summary>
    private void OnPushQuest()
    {
        if (IsCardMoving)
        {
            return;
        }

        // The extra icon is hidden as soon as the quest card is tapped.
        _questExtraIcon.SetActive(false);

        CardAnimation.OnClicked(_questCardPanel.Index);

        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.QuestSelectionPage);
    }

    /// <summary>
    /// 受信したデータに合わせてバッジを追加する
    /// </summary>
    public void UpdateQuestBadgeIcon()
    {
        // Stays false unless the tutorial step is exactly 100, so any other step hides the icon.
        bool isDispBadge = false;

        // チュートリアルステップが100以外は表示させない
        if (Data.Load.data._userTutorial.TutorialStep == 100)
        {
            isDispBadge = Data.MyPageNotifications.data.QuestOpenInfo.IsDisplayBadge;
        }

        _questExtraIcon.SetActive(isDispBadge);
    }

    /// <summary>
    /// NTチュートリアルの開始
    /// </summary>
    /// <returns>coroutine</returns>
    private IEnumerator StartNtTutorial()
    {
        // While cards are moving, waits one frame end only once, not until the movement stops.
        if (IsCardMoving)
        {
            yield return new WaitForEndOfFrame();
        }
        Tutorial.NtTutorialMgr.Instance.OpenTutorialByPageId(Tutorial.NtTutorialPageId.StoryMainPage, this);
    }

    /// <summary>
    /// MyPage情報更新時実行処理
    /// </summary>
    public override void OnMyPageInfoReceive()
    {
        //チュートリアル中は情報を更新しない
        if (FirstTips.IsFirstTipsOpen(FirstTips.TipsType.SoroPlay))
        {
            return;
        }

        base.OnMyPageInfoReceive();
    }
}
