/*
 * Drives the deck/card-list card on the MyPage screen and the deck-edit menu it opens. Initialize
 * wires every copy of the format buttons to handlers that play the decide sound and open the deck
 * list for one format. Show picks a menu layout from the prerelease status, any saved crossover
 * deck and the banner list, applies it, then hides this item and switches to the NtDeckPage scene.
 * Pushing the deck card slides the panels and shows the menu, and may run a first-tips tutorial
 * that locks the top bar purchase buttons and greys other options until OnDisable restores them.
 * Effect asset names loaded for the tutorial are kept and released as one group on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenvalor;

public class MyPageItemCard : MyPageItem
{
    [SerializeField] private UIButton _deckButton;
    [SerializeField] private UIButton _cardListButton;

    // デッキメニュー系ボタン
    [SerializeField] private GameObject _deckEditMenuRoot;
    /// <summary>
    /// Indexed by (int)DeckMenuType, so slot order must follow the enum; null slots are skipped.
    /// </summary>
    [SerializeField] private GameObject[] _deckEditMenuTypeRoots;
    /// <summary>
    /// Arrays because each layout variant can carry its own copy of a button; Initialize wires
    /// every copy.
    /// </summary>
    [SerializeField] private UIButton[] _deckUnlimitedButtons;
    [SerializeField] private UIButton[] _deckRotationButtons;
    [SerializeField] private UIButton _deckPreRotationButton;
    [SerializeField] private UIButton _deckCrossoverButton;
    [SerializeField] private UIButton[] _deckIntroductionButtons;
    [SerializeField] private GameObject _deckIntroductionPrefab;
    /// <summary>
    /// Also indexed by (int)DeckMenuType and read when the tutorial dialog closes, so it needs an
    /// entry for each of the three types.
    /// </summary>
    [SerializeField] private Transform[] _firstTipsPositions;
    [SerializeField] private UILabel _preReleaseTimeLimitLabel;

    /// <summary>
    /// Created in the tips dialog's OnClose; stopped in OnDisable and destroyed when the rotation
    /// button is pushed.
    /// </summary>
    private Effect _firstTipsEffect = null;
    /// <summary>
    /// True only while the tutorial has disabled the crystal and rupy buttons, so OnDisable
    /// re-enables them once and then clears it.
    /// </summary>
    private bool _tipsCrystalChanged = false;

    [SerializeField] private NtDeckPage _ntDeckPage;

    /// <summary>
    /// Rotation button heights: 145 when the pre-rotation button is shown, 49 otherwise.
    /// </summary>
    readonly int DECK_MENU_TOP_BUTTON_POSITION_Y_PREROTATION = 145;
    readonly int DECK_MENU_TOP_BUTTON_POSITION_Y = 49;

    // 表示するデッキ編集メニューのタイプ
    DeckMenuType           _deckMenuType;
    /// <summary>
    /// Asset names returned by InitCommonEffect, released together in OnDestroy.
    /// </summary>
    List<string> _loadAssetList = new List<string>();

    private NtDeckPage mNtDeckPage;


    // デッキ編集メニューのタイプ
    enum DeckMenuType
    {
        /// <summary>
        /// Values double as array indices, so reordering them breaks _deckEditMenuTypeRoots and
        /// _firstTipsPositions.
        /// </summary>
        Default,                    // デフォルト
        WithDeckIntroduction,       // デッキ紹介あり
        CrossoverWithDeckIntroduction,       // クロスオーバー＆デッキ紹介あり
    }

    /// <summary>
    /// Card indices passed to CardAnimation.OnClicked.
    /// </summary>
    private const int CARD_INDEX_DECK = 0;
    private const int CARD_INDEX_CARD_LIST = 1;

    public override void Initialize(MyPageMenu parent)
    {
        base.Initialize(parent);

        foreach (var button in _deckUnlimitedButtons)
        {
            button.onClick.Add(new EventDelegate(OnPushDeckEditUnlimited));
        }
        
        foreach (var button in _deckRotationButtons)
        {
            button.onClick.Add(new EventDelegate(OnPushDeckEditRotation));
        }

        foreach (var button in _deckIntroductionButtons)
        {
            button.onClick.Add(new EventDelegate(OnPushDeckIntroduction));
        }

        _deckCrossoverButton.onClick.Add(new EventDelegate(OnClickDeckEditCrossover));

        SaveDefaultPosition(_deckEditMenuRoot);
    }

    public override void Show(bool skipCardAnimation = false)
    {
        base.Show(skipCardAnimation);
        // Hidden on every Show; only ShowDeckMenu makes the menu root active again.
        _deckEditMenuRoot.SetActive(false);

        // デッキ編集メニューのタイプを取得する
        _deckMenuType = GetDeckMenuType();
        // 取得したタイプごとに、表示を切り替える
        SetupDeckMenuType();

        switch(Wizard.Prerelease.Status)
        {
            case Wizard.Prerelease.eStatus.NONE:
                break;
            case Wizard.Prerelease.eStatus.PRE_ROTATION:
                break;
            case Wizard.Prerelease.eStatus.DISPLAY_DECK_ONLY:
                break;
        }

        // デッキメニューが一段下がる関係で、ローテーションボタンも合わせて下げる
        if(_deckMenuType == DeckMenuType.Default)
        {
            // Any status other than NONE counts, e.g. DISPLAY_DECK_ONLY also shows the
            // pre-rotation button and moves rotation buttons to y 145.
            var is_prerotation = Wizard.Prerelease.Status != Wizard.Prerelease.eStatus.NONE;
            _deckPreRotationButton.gameObject.SetActive( is_prerotation );
            var pos_y = (is_prerotation ? DECK_MENU_TOP_BUTTON_POSITION_Y_PREROTATION : DECK_MENU_TOP_BUTTON_POSITION_Y);
            foreach(var button in _deckRotationButtons)
            {
                var temp = button.transform.localPosition;
                button.transform.localPosition = new Vector3(temp.x, pos_y, temp.z);
            }
        }
        
        // Deactivating the item raises OnDisable, which stops the tap effect and restores the top
        // bar buttons before the scene change.
        gameObject.SetActive(false);
        
        // NtDeckPageに遷移させる。
        {
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.NtDeckPage);
        }
    }

    private void OnDisable()
    {
        if(_firstTipsEffect != null)
        {
            _firstTipsEffect.Stop();
        }
        if(_tipsCrystalChanged)
        {
            TopBar.BuyCrystalButton.isEnabled = true;
            TopBar.BuyRupyButton.isEnabled = true;
            _tipsCrystalChanged = false;
        }
    }

    void OnPushDeckButton()
    {
        // Ignores presses while a card animation is running.
        if (IsCardMoving)
        {
            return;
        }
        Parent.SetDefaultBackButtonHandler();

        CardAnimation.OnClicked(CARD_INDEX_DECK);
        ShowDeckMenu();

        // The user flag selects which tutorial applies: the after-format tips with tap guidance,
        // or only the before-format tips.
        if(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.FIRST_TIPS_AFTER_ROTATION_USER_FLAG))
        {
            // ローテ後チュートリアルが開かれていなければ
            // 使用投入後チュートリアルの開始
            if(Wizard.FirstTips.IsFirstTipsOpen(Wizard.FirstTips.TipsType.DeckAfterFormatUser))
            {
                var tipsType = Wizard.FirstTips.TipsType.DeckAfterFormatUser;
                var tipsDialog = UIManager.GetInstance().CheckFirstTips(tipsType);
                if(null != tipsDialog)
                {
                    // Back key is kept from changing the tips dialog while the tutorial is active.
                    tipsDialog.IsEnableBackKeyChange = false;
                }
                TopBar.BuyCrystalButton.isEnabled = false;
                TopBar.BuyRupyButton.isEnabled = false;
                _tipsCrystalChanged = true;

                // The coroutine waits for this tips dialog to close before showing the follow-up
                // dialog.
                StartCoroutine(FirstTipsCoroutine(tipsType));
                // Marks the before-format tips as finished so the else branch will not open them
                // later.
                Wizard.FirstTips.SaveFinishFirstTips(Wizard.FirstTips.TipsType.DeckBeforeFormatUser);

                // Greys out every option except rotation, so the tutorial leads only to the
                // rotation deck list.
                SetDeckTutorialMode(true);
            }
        }
        else
        {
            if(Wizard.FirstTips.IsFirstTipsOpen(Wizard.FirstTips.TipsType.DeckBeforeFormatUser))
            {
                UIManager.GetInstance().CheckFirstTips(Wizard.FirstTips.TipsType.DeckBeforeFormatUser);
            }
        }
    }

    /// <summary>
    /// Starts loading the tutorial effect data, whose callback sets asyncOperation, then waits
    /// until the tips are closed and loading has finished; both must hold, so the order of the two
    /// loops does not matter. It then shows an OK dialog whose close spawns the tap effect at the
    /// position matching the current menu type.
    /// </summary>
    private IEnumerator FirstTipsCoroutine(Wizard.FirstTips.TipsType type)
    {
        var asyncOperation = false;

        _loadAssetList.AddRange(GameMgr.GetIns().GetEffectMgr().InitCommonEffect("Json/EffectTutorialData", regist: true, play: false, cache: false, func: () =>
        {
            asyncOperation = true;
        }));

        while(Wizard.FirstTips.IsFirstTipsOpen(type))
        {
            yield return null;
        }
        while(!asyncOperation)
        {
            yield return null;
        }

        var dialog = UIManager.GetInstance().CreateDialogClose(false);
        {
            dialog.SetTitleLabel(Wizard.Data.SystemText.Get("Dia_Home_001_Title"));
            dialog.SetText(Wizard.Data.SystemText.Get("FirstTips_0035"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialog.SetPanelDepth(3000);
            dialog.OnClose = () =>
            {
                var pos = _firstTipsPositions[(int)_deckMenuType].TransformPoint(0, 0, 0);
                _firstTipsEffect = GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, pos, MyPageItemSoroPlay.EFFECT_ROTATION, -1);
                _firstTipsEffect.Play(pos, MyPageItemSoroPlay.EFFECT_ROTATION);
                // Parenting makes the effect follow that position's transform.
                _firstTipsEffect.transform.parent = _firstTipsPositions[(int)_deckMenuType];
            };
        }
    }

    /// <summary>
    /// チュートリアルモード表示を設定
    /// </summary>
    /// <param name="isTutorial"> チュートリアルモードか </param>
    private void SetDeckTutorialMode(bool isTutorial)
    {
        // Footer buttons lose their enabled colour while in tutorial mode and get it back when it
        // ends.
        var footer = UIManager.GetInstance()._Footer;
        for (int i = 0; i < footer._underButtons.Length; i++)
        {
            footer.SetButtonEnableColorChange(i, !isTutorial);
        }

        foreach (var button in _deckUnlimitedButtons)
        {
            UIManager.SetObjectToGrey(button.gameObject, isTutorial, null, true);
        }

        foreach (UIButton button in _deckIntroductionButtons)
        {
            var obj = button.gameObject;
            UIManager.SetObjectToGrey(obj, isTutorial, null, true);
        }

        UIManager.SetObjectToGrey(_deckCrossoverButton.gameObject, isTutorial, null, true);

        // Back button is disabled during the tutorial and enabled again when it ends.
        TopBar.SetBackButtonEnable(!isTutorial);
    }

    /// <summary>
    /// デッキ編集メニューの表示を切り替える
    /// </summary>
    private void SetupDeckMenuType()
    {
        // Walks all three enum values, leaving only the root for _deckMenuType active and every
        // other root hidden.
        foreach (DeckMenuType type in Enum.GetValues(typeof(DeckMenuType)))
        {
            GameObject typeRoot = _deckEditMenuTypeRoots[(int)type];
            if (typeRoot == null)
            {
                continue;
            }
            typeRoot.SetActive(type == _deckMenuType);
        }
    }

    /// <summary>
    /// デッキ編集メニューのタイプを取得する
    /// </summary>
    private DeckMenuType GetDeckMenuType()
    {

        // プレ開催中の場合、表示が変わる。
        if(Wizard.Prerelease.Status != Wizard.Prerelease.eStatus.NONE)
        {
            return DeckMenuType.Default;
        }

        // クロスオーバーデッキが登録されていたら、
        // クロスオーバーデッキ選択＆デッキ紹介付きを表示する
        var deckGroupList = Wizard.DeckListUtility.DeckGroupDataBaseClone();
        // The crossover check comes before the banner check, so a saved crossover deck yields
        // CrossoverWithDeckIntroduction whatever the banners contain.
        if (deckGroupList.Any(deckgroup => deckgroup.DeckFormat == Wizard.Format.Crossover))
        {
            return DeckMenuType.CrossoverWithDeckIntroduction;
        }

        // バナーリストが以下の条件を満たす場合のみデッキ紹介付きを表示する
        // - 「デッキ紹介ローテーション」用の情報が存在する OR 「デッキ紹介アンリ」用の情報が存在する
        bool hasDeckIntroductionData = Wizard.Data.MyPage.data._bannerList.Any(info =>
            info.Click == "deck_intro_rotation" || info.Click == "deck_intro_unlimited");
        if (hasDeckIntroductionData)
        {
            return DeckMenuType.WithDeckIntroduction;
        }

        // それ以外の場合はデッキ編集選択のみ表示する
        return DeckMenuType.Default;
    }

    void OnPushCardListButton()
    {

        // Same animation guard as OnPushDeckButton.
        if (IsCardMoving)
        {
            return;
        }

        // カードリストにアニメーション再生
        CardAnimation.OnClicked(CARD_INDEX_CARD_LIST);

        // カードリストに遷移する
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.CardAllList);
    }

    /// <summary>
    /// デッキ編集メニュー表示
    /// </summary>
    void ShowDeckMenu()
    {
        // フッターをカードリストアイコンに変わっているので、常に選択に戻す。
        IsEnableFooterCurrentMenu = true;
        // Back button behaviour is set up so the user can leave the open menu.
        Parent.SetBackButtonEnable();

        // Clearing the deck card's handlers stops it from reopening the menu while the menu is
        // shown.
        _deckButton.onClick.Clear();

        // タイトル変更
        TopBar.SetTitleLabel(Wizard.Data.SystemText.Get("MyPage_0014"));

        // Deck card slides left and the card-list card fades out, clearing room for the menu that
        // enters from the right.
        MoveCardPanelLeftPosition(_deckButton.gameObject);
        FadeOutCardPanelAndNonActive(_cardListButton.GetComponent<MyPageCardPanel>());

        // ここからがデッキ編集メニューを表示の処理
        _deckEditMenuRoot.SetActive(true);
        AppearAnimationFromRight(_deckEditMenuRoot);
    }

    void OnPushDeckEditUnlimited()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        // Scene change to the deck list filtered to the Unlimited format.
        Wizard.DeckListUI.ChangeSceneToDeckList(Wizard.Format.Unlimited);
    }
    
    void OnPushDeckEditRotation()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        Wizard.DeckListUI.ChangeSceneToDeckList(Wizard.Format.Rotation);

        // Removes the tutorial tap effect once the user follows it to the rotation deck list.
        if(_firstTipsEffect != null)
        {
            Destroy(_firstTipsEffect.gameObject);        
        }
    }

    void OnClickDeckEditPreRotation()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        // Opens the deck list for the PreRotation format.
        Wizard.DeckListUI.ChangeSceneToDeckList(Wizard.Format.PreRotation);
    }

    void OnClickDeckEditCrossover()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        // Opens the deck list for the Crossover format.
        Wizard.DeckListUI.ChangeSceneToDeckList(Wizard.Format.Crossover);
    }

    void OnPushDeckIntroduction()
    {
        // The introduction always opens in Rotation format with -1 and false, whichever copy of
        // the button was pressed.
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        // ローテで表示するものはローテで統一
        DeckIntroduction.Create(
            _deckIntroductionPrefab,
            gameObject,
            -1,
            Wizard.Format.Rotation,
            false);
    }

    /// <summary>
    /// Opens the menu directly, without OnPushDeckButton's animation guard or tutorial checks.
    /// </summary>
    public void GoToCardDeck()
    {
        ShowDeckMenu();
    }

    void OnDestroy()
    {
        // Releases the assets only if the tutorial loaded some.
        if (_loadAssetList.Count > 0)
        {
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadAssetList);
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Takes the card panel list from mNtDeckPage, then sets the float position of card 0 to -178
    /// with 4 as the last argument.
    /// </summary>
    void ReseConstructAni()
    {
        _cardPanelList = mNtDeckPage._cardPanelList;
        CardAnimation.SetCardFloatPos(0, -178f, 4);
    }
}
