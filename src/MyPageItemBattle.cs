/*
 * Drives the battle page of My Page: three card panels for free, rank and room match that, when
 * tapped, slide aside and reveal a format-select or room-action submenu, using the base item's
 * saved positions, fades and appear animations. Free and rank match set the global format and
 * battle type, fetch the deck list over the network and open a deck-select dialog. Room match
 * offers create, join and watch buttons gated by server maintenance codes, plus offline
 * competition buttons shown behind an open flag. Room creation and joining share JoinRoom and the
 * static JoinRoomSub, which raise a stop flag for the My Page refresh task and keep the last
 * RoomConnectController in a static property. Initialize must run first so that default positions
 * exist; Show later restores them and rebinds the card buttons through ShowCardPanelMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard.RoomMatch;
using Tutorial;
using Wizard;

public class MyPageItemBattle : MyPageItem
{
    #region Declaration

    //free match.
    private const int FREE_MATCH_TOP_BUTTON_Y_NORMAL = 57;

    /// <summary>
    /// Local y given to the free match Rotation button in Show: 163 when the pre-release or
    /// crossover free match button is also shown, 57 otherwise.
    /// </summary>
    private const int FREE_MATCH_TOP_BUTTON_Y_PRE_ROTATION = 163;

    //card index.
    private const int CARD_INDEX_FREE_MATCH = 0;

    /// <summary>
    /// Card indices passed to CardAnimation.OnClicked, one for each of the three card panels.
    /// </summary>
    private const int CARD_INDEX_RANK_MATCH = 1;

    private const int CARD_INDEX_ROOM_MATCH = 2;

    /// <summary>
    /// The top-level card buttons; their onClick lists are rebuilt in ShowCardPanelMenu and cleared
    /// again when their submenu opens, so a card that has already been opened does nothing when
    /// tapped a second time.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _freeMatchButton;

    //Rank match.Include 「option reward」
    [UnityEngine.SerializeField]
    private UIButton _rankMatchButton;

    //Various UI

    [UnityEngine.SerializeField]
    private MyPageCardPanel _freeMatchCardPanel;

    //Rank card
    [UnityEngine.SerializeField]
    public MyPageCardPanel _rankMatchCardPanel;

    //For Match Campaign info
    [UnityEngine.SerializeField]
    private MyPageBattleCampaign _battleCampaignClass;

    /// <summary>
    /// The room match card panel is faded out by the free and rank match submenus; its tap handler
    /// lives on _roomMatchButton.
    /// </summary>
    [UnityEngine.SerializeField]
    private MyPageCardPanel _roomMatchCardPanel;

    [UnityEngine.SerializeField]
    private UIButton _roomMatchButton;

    //Rank Icon
    [UnityEngine.SerializeField]
    private UITexture _rankIcon;

    //For Invite

    [UnityEngine.SerializeField]
    private GameObject _inviteIconCardPanel;

    //button room match

    [UnityEngine.SerializeField]
    private UIButton _roomCreateButton;

    /// <summary>
    /// Join and watch sit beside create in _roomActionRoot; their positions are rewritten in
    /// SetRoomActionButtonGameObjectActive depending on whether the offline buttons are shown.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _roomJoinButton;

    [UnityEngine.SerializeField]
    private UIButton _roomWatchButton;

    /// <summary>
    /// Shown on the join button only while the parent menu reports that a room invite can be used.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _roomInviteIconOnJoinButton;

    /// <summary>
    /// Its depth is the base depth for every room action maintenance plate in
    /// RefreshRoomActionButtonMaintenancePlate.
    /// </summary>
    [UnityEngine.SerializeField]
    private UILabel _roomWatchLabel;

    //For room match rule selecter

    [UnityEngine.SerializeField]
    private UIButton _roomCreateNormalBattleButton;

    /// <summary>
    /// Normal and 2Pick rule buttons shown inside _roomCreateTypeRoot after the create button is
    /// pressed.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _roomCreate2PickBattleButton;

    [UnityEngine.SerializeField]
    private UILabel _roomCreateNormalLabel;

    /// <summary>
    /// Remaining-time label for the non-possession card campaign, filled in
    /// RefreshRoomTypeSelectBattleButton.
    /// </summary>
    [UnityEngine.SerializeField]
    private UILabel _roomCreateNormalCampaignEndTime;

    //div roots

    [UnityEngine.SerializeField]
    private GameObject _roomActionRoot;

    /// <summary>
    /// Submenu roots that slide in from the right; each one is hidden again by ShowCardPanelMenu.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _roomCreateTypeRoot;

    /// <summary>
    /// The room card object slid to the left position when room match opens, rather than
    /// _roomMatchCardPanel itself.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _cardPanelRoomMatch;

    [UnityEngine.SerializeField]
    private GameObject _roomInviteMenuRoot;

    /// <summary>
    /// Buttons of the invite submenu shown when join is pressed while an invite exists.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _roomIdInputButtonInInvite;

    [UnityEngine.SerializeField]
    private UIButton _roomInviteReceiveButton;

    /// <summary>
    /// Prefab instantiated for each invite list request; it needs a RoomInviteReceiveDialog
    /// component.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _inviteReceveDialog;

    //format root and buttun

    //rank match
    [UnityEngine.SerializeField]
    private GameObject _formatSelectRootRankMatch;

    /// <summary>
    /// Grid whose cell height and y position come from the rank layout table in SetupRankMatch.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIGrid _rankMatchGrid;

    /// <summary>
    /// Prefab handed to the reward dialog box builder in OnClickWinReward.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _winRewardDialogBoxPrefab;

    //free match
    [UnityEngine.SerializeField]
    private GameObject _formatSelectRootFreeMatch;

    /// <summary>
    /// Free match format buttons; each label's depth plus one sets where that button's maintenance
    /// plate is placed in depth.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _rotationButtonFreeMatch;

    [UnityEngine.SerializeField]
    private UILabel _rotationButtonFreeMatchLabel;

    [UnityEngine.SerializeField]
    private UIButton _unlimitedButtonFreeMatch;

    [UnityEngine.SerializeField]
    private UILabel _unlimitedButtonFreeMatchLabel;

    //room macth

    [UnityEngine.SerializeField]
    private GameObject _roomCampaignRoot;

    /// <summary>
    /// Child of the campaign root that holds the end time; hidden for the non-possession campaign,
    /// which shows no end time.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _roomCampaignTimeRoot;

    [UnityEngine.SerializeField]
    private UILabel _roomCampaignEndTime;

    //free match pre release

    [UnityEngine.SerializeField]
    private GameObject _freeMatchPreReleaseApeal;

    /// <summary>
    /// Pre-release and crossover free match buttons are shown in Show only while their period or
    /// flag is active.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIButton _preReleaseFreeMatchButton;

    [UnityEngine.SerializeField]
    private UILabel _preReleaseFreeMatchLabel;

    [UnityEngine.SerializeField]
    private UIButton _crossoverFreeMatchButton;

    [UnityEngine.SerializeField]
    private UILabel _crossoverFreeMatchLabel;

    /// <summary>
    /// Prefab for the single card detail view used by the win reward dialog.
    /// </summary>
    [UnityEngine.SerializeField]
    private CardDetailUI _cardDetailPrefab;

    /// <summary>
    /// Enabled only while the win reward dialog is open; its onClose callback disables it again.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _rewardDetailCamera;

    /// <summary>
    /// Created once in InitializeCardDetail and reused on every later Initialize.
    /// </summary>
    private CardDetailUI _cardDetail;

    /// <summary>
    /// Sprite and label shown in the room campaign area only when the offline flag is set.
    /// </summary>
    [UnityEngine.SerializeField]
    private UISprite _ntBoxSprite;

    [UnityEngine.SerializeField]
    private UILabel _ntInfoLabel;

    //Card panel plate
    private CardPanelMaintenancePlate _roomWatchMaintenancePlate;

    /// <summary>
    /// Each plate field holds whatever MyPageItem.SetMaintenanceVisible returned for its button and
    /// is passed back on the next call, so an existing plate is handed back rather than lost
    /// between refreshes.
    /// </summary>
    private CardPanelMaintenancePlate _roomCreateMaintenancePlate;

    private CardPanelMaintenancePlate _roomJoinMaintenancePlate;

    private CardPanelMaintenancePlate _roomCreateNormalMaintenancePlate;

    private CardPanelMaintenancePlate _roomCreate2PickMaintenancePlate;

    private CardPanelMaintenancePlate _freeRotationMaintenancePlate;

    private CardPanelMaintenancePlate _freeUnlimitedMaintenancePlate;

    private CardPanelMaintenancePlate _freePreReleaseMaintenancePlate;

    private CardPanelMaintenancePlate _rankRotationMaintenancePlate;

    private CardPanelMaintenancePlate _rankUnlimitedMaintenancePlate;

    private CardPanelMaintenancePlate _freeCrossoverMaintenancePlate;

    private CardPanelMaintenancePlate _rankCrossoverMaintenancePlate;

    //room rule select
    private Wizard.RoomMatch.RoomRuleSetting _roomCreateSetting;

    /// <summary>
    /// Both rule settings are rebuilt every time the create button is pressed, so a choice in one
    /// create flow never carries into the next.
    /// </summary>
    private Wizard.RoomMatch.RoomRuleSetting _roomCreateSetting2Pick;

    //room input
    private IDInput _roomInput;

    //task
    private bool _isStopSendMyPageRefreshTask;

    #endregion

    //Testing oc
    [UnityEngine.SerializeField]
    private GameObject _offlineCreateButton;

    /// <summary>
    /// Offline competition buttons are plain GameObjects; their UIButton is fetched with
    /// GetComponent whenever it is enabled or disabled.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _offlineJoinButton;

    [UnityEngine.SerializeField]
    private GameObject _offlineFriendIcon;

    [UnityEngine.SerializeField]
    private UILabel _offlineFriendInviteNum;

    [UnityEngine.SerializeField]
    private GameObject _offlineWatchButton;

    /// <summary>
    /// Prefab for the offline join dialog content; it is instantiated fresh on every press of the
    /// offline join button.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject OCFastCompetitionCreate;

    [UnityEngine.SerializeField]
    private GameObject OCFastCompetitionJoin;

    /// <summary>
    /// Friend invite icon, switched together with _inviteIconCardPanel from the parent's room
    /// invite state.
    /// </summary>
    [UnityEngine.SerializeField]
    private GameObject _inviteFriendIcon;

    /// <summary>
    /// Description text under the rank card; it is replaced when an activity image is set, and its
    /// static text component is turned off so it does not overwrite the new text.
    /// </summary>
    [UnityEngine.SerializeField]
    private UILabel txtMatchRankDescription;

    //Improve.Most use data update in MyPage initialize.
    public override void OnMyPageInfoReceive()
    {
        // Base handling runs first, then the rank texture and icon group are refreshed from the
        // newly received rank data.
        base.OnMyPageInfoReceive();

        //Update user rank label/texture.
        Wizard.Format format (Wizard.Format a, Wizard.Format b) => PlayerStaticData.UserRank(a) <= PlayerStaticData.UserRank(b) ? b :a;

        // Picks the format whose user rank is higher, with ties going to the second argument; for
        // example Rotation rank 5 and Unlimited rank 5 gives Unlimited, while Rotation 7 and
        // Unlimited 5 gives Rotation.
        Wizard.Format f = format(Wizard.Format.Rotation, Wizard.Format.Unlimited);
        PlayerStaticData.LoadUserRankTexture(f);
        // The chosen rank texture is loaded first so it can be attached to the large rank icon.
        PlayerStaticData.AttachUserRankTexture(_rankIcon, PlayerStaticData.RankTexSize.L);

        // Reloads the per-format rank icon asset group only if its path list has changed.
        InitializeRankIcon();

        // Room invite state sets the card panel icon first; a pending offline invite below can
        // turn it on again.
        _inviteIconCardPanel.SetActive(Parent.IsEnableRoomInvite);

        var ocInviteDataCount = OCFastCompetitionManager.GetInstance().oc_inivite_data_count;
        // A positive offline invite count forces the invite icon on even when no room invite
        // exists.
        if (ocInviteDataCount > 0)
        {
            _offlineFriendIcon.SetActive(true);
            _inviteIconCardPanel.SetActive(true);
            // Counts above nine show "!" instead of a number, so 12 shows "!" and 3 shows "3".
            _offlineFriendInviteNum.text = ocInviteDataCount > 9 ? "!" : ocInviteDataCount.ToString();
            // Return skips the hide below; the offline icon is hidden only when the count is zero
            // or less.
            return;
        }
        _offlineFriendIcon.SetActive(false);
    }

    //Improved.Not use Start, Use Initialize.
    public override void Initialize(MyPageMenu parent)
    {
        // Default positions of every object that later slides or fades are recorded here, so the
        // RestoreDefaultPosition calls in Show and the submenus have a value to go back to.
        base.Initialize(parent);

        GameObject[] gameObjectList = new GameObject[]
        {
            _roomCreateButton.gameObject,
            _roomJoinButton.gameObject,
            _roomWatchButton.gameObject,
            _roomCreateNormalBattleButton.gameObject,
            _roomCreate2PickBattleButton.gameObject,
            _roomCreateTypeRoot,
            _roomInviteMenuRoot,
            _formatSelectRootRankMatch,
            _formatSelectRootFreeMatch,
            _roomActionRoot,
            _offlineCreateButton,
            _offlineJoinButton,
            _offlineWatchButton
        };
        foreach(GameObject gameObject in gameObjectList)
        {
            SaveDefaultPosition(gameObject);
        }

        // The card detail for reward previews is prepared once, before any reward dialog can open.
        InitializeCardDetail();
    }

    //Card detail.
    private void InitializeCardDetail()
    {
        // The reward camera is switched off on every call, even when the card detail already
        // exists.
        _rewardDetailCamera.SetActive(false);

        // A second Initialize keeps the existing instance instead of creating another.
        if (_cardDetail != null)
        {
            return;
        }

        // NameToLayer gives the index of the "Detail" layer, which Initialize receives as its
        // first argument.
        var cameraCullMask = LayerMask.NameToLayer("Detail");

        // Create card detail instance.
        _cardDetail = Object.Instantiate(_cardDetailPrefab);
        // Parented under this item with zero offset and unit scale, and kept inactive until the
        // reward dialog needs it.
        _cardDetail.transform.parent = this.transform;
        _cardDetail.transform.localPosition = Vector3.zero;
        _cardDetail.transform.localScale = Vector3.one;
        _cardDetail.gameObject.SetActive(false);
        _cardDetail.Initialize(cameraCullMask, CardMaster.CardMasterId.Default, null);
        // Flavor text, voice and evolution buttons are turned off for this view.
        _cardDetail.IsShowFlavorTextButton = false;
        _cardDetail.IsShowVoiceButton = false;
        _cardDetail.IsShowEvolutionButton = false;
    }

    /// <summary>
    /// Builds the list of four asset paths the rank UI needs, then loads them as one group only if
    /// the list differs from the one already loaded; otherwise it only reapplies textures from the
    /// loaded group.
    /// </summary>
    private void InitializeRankIcon()
    {
        //Asset loading memory reduce.
        var newRankPathList = new List<string>();

        // Rank numbers are formatted with two digits, so rank 7 becomes "07" and rank 12 stays
        // "12", before being turned into a large rank icon path.
        newRankPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(PlayerStaticData.UserRank(Wizard.Format.Rotation).ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, false));

        newRankPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(PlayerStaticData.UserRank(Wizard.Format.Unlimited).ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, false));

        newRankPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(PlayerStaticData.UserRank(Wizard.Format.Crossover).ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, false));

        // The fourth path is either the activity image for the rank card or, when none is set, the
        // rank card panel's own file path, which matches the choice made in UpdateRankIcon.
        string rankBattleImgPng = NtActivityManager.GetInstance().MypageRankBattleImg;
        if (!string.IsNullOrEmpty(rankBattleImgPng))
        {
            newRankPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(rankBattleImgPng, Cute.ResourcesManager.AssetLoadPathType.CardMenu, false));
        }
        else
        {
            string defaultRankIconPng = _rankMatchCardPanel.FilePath;
            newRankPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(defaultRankIconPng, Cute.ResourcesManager.AssetLoadPathType.CardMenu, false));
        }
        

        // LoadCheckRankIcon compares the new list with the current one element by element.
        if (LoadCheckRankIcon(newRankPathList) == true)
        {
            // The old list object is kept so its assets can be released after the new group has
            // loaded; releasing it first could leave the icons without textures while loading.
            var oldFilePath = _rankIconPathList;
            _rankIconPathList = newRankPathList;
            Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupSync(_rankIconPathList, () =>
            {
                UpdateRankIcon();
                // On the first load, or after OnClose has cleared the list, there is nothing to
                // release.
                if (oldFilePath.Count > 0)
                {
                    Cute.Toolbox.ResourcesManager.RemoveAssetGroup(oldFilePath);
                }
            }, true);
        }
        else
        {
            UpdateRankIcon();
        }
    }

    /// <summary>
    /// Applies textures from the loaded rank group to the three rank-match format icons and to the
    /// rank card panel, and switches the rank description between activity text and its static
    /// text.
    /// </summary>
    private void UpdateRankIcon()
    {
        //Rotation icon.
        int rotationRank = PlayerStaticData.UserRank(Wizard.Format.Rotation);
        string rotationFilePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(rotationRank.ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, true);
        var rotationTexture = Cute.Toolbox.ResourcesManager.LoadObject(rotationFilePath, true, false) as Texture;

        //Unlimited icon.
        int unlimittedRank = PlayerStaticData.UserRank(Wizard.Format.Unlimited);
        string unlimittedFilePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(unlimittedRank.ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, true);
        var unlimittedTexture = Cute.Toolbox.ResourcesManager.LoadObject(unlimittedFilePath, true, false) as Texture;

        //crossover icon
        int crossoverRank = PlayerStaticData.UserRank(Wizard.Format.Crossover);
        string crossoverFilePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(crossoverRank.ToString("00"), Cute.ResourcesManager.AssetLoadPathType.RankIcon_L, true);
        var crossoverTexture = Cute.Toolbox.ResourcesManager.LoadObject(crossoverFilePath, true, false) as Texture;

        // Each layout texture is assigned only when it is set in the inspector.
        var rankMatchLayouts = _rankMatchLayouts;
        if (rankMatchLayouts.RotationRankTexture != null)
        {
            rankMatchLayouts.RotationRankTexture.mainTexture = rotationTexture;
        }

        if (rankMatchLayouts.UnlimitedRankTexture != null)
        {
            rankMatchLayouts.UnlimitedRankTexture.mainTexture = unlimittedTexture;
        }

        if (rankMatchLayouts.CrossoverRankTexture != null)
        {
            rankMatchLayouts.CrossoverRankTexture.mainTexture = crossoverTexture;
        }

        NtActivityManager instance = NtActivityManager.GetInstance();
        string rankBattleImgPng = instance.MypageRankBattleImg;
        // With an activity image set, the card panel texture and the description both come from
        // the activity data; otherwise the default image is used and the static text component is
        // turned back on.
        if (!string.IsNullOrEmpty(rankBattleImgPng))
        {
            if (_rankMatchCardPanel.Texture != null)
            {
                _rankMatchCardPanel.Texture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath(rankBattleImgPng, Cute.ResourcesManager.AssetLoadPathType.CardMenu, true), true, false) as UnityEngine.Texture;
            }
            StaticTextForUILabel textStatic = txtMatchRankDescription.GetComponent<StaticTextForUILabel>();
            if (textStatic != null)
            {
                textStatic.enabled = false;
            }

            txtMatchRankDescription.text = instance.MypageRankBattleDes;
        }
        else
        {
            string defaultRankIconPng = _rankMatchCardPanel.FilePath;
            if (_rankMatchCardPanel.Texture != null)
            {
                string filePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(defaultRankIconPng, Cute.ResourcesManager.AssetLoadPathType.CardMenu, true);
                _rankMatchCardPanel.Texture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(filePath, true, false) as Texture;
            }

            StaticTextForUILabel textStatic = txtMatchRankDescription.GetComponent<StaticTextForUILabel>();
            if (textStatic != null)
            {
                textStatic.enabled = true;
            }
        }
    }

    /// <summary>
    /// Releases the rank icon group and empties the path list, so the next InitializeRankIcon sees
    /// a count of zero against four and loads the group again.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_rankIconPathList);
        _rankIconPathList.Clear();
    }

    /// <summary>
    /// Returns true when the lists differ in count or in any element at the same index; two lists
    /// with the same four paths in the same order return false and no reload happens.
    /// </summary>
    private bool LoadCheckRankIcon(List<string> newList)
    {
        //Count.
        if (_rankIconPathList.Count != newList.Count)
        {
            return true;
        }

        //Each file path.
        var dataCount = newList.Count;
        for (int i = 0; i < dataCount; i++)
        {
            if (_rankIconPathList[i] != newList[i])
            {
                return true;
            }
        }

        //No need update.
        return false;
    }


    //Show
    public override void Show(bool skipCardAnimation = false)
    {
        //Memo:Restore default position to cardpanel.(event drag cardpanel)
        RestoreCardPanelPosition();

        //Restore default position to battle button.
        RestoreDefaultPosition(_roomCreateNormalBattleButton.gameObject);
        // Restores submenu positions before base.Show so that layouts left mid-animation by a
        // previous visit start from their saved defaults.
        RestoreDefaultPosition(_roomCreate2PickBattleButton.gameObject);
        RestoreDefaultPosition(_roomCreateTypeRoot);

        // Campaign info is rebuilt on every Show, since campaign periods and the offline flag can
        // change between visits.
        UpdateCampaignInfo();

        //Super show!!!! > refresh item
        base.Show(skipCardAnimation);

        //Check battle tutorial and check battle tutorial BeforeUser
        if (Wizard.FirstTips.IsFirstTipsOpen(Wizard.FirstTips.TipsType.Battle))
        {
            // When the Battle tip is still open it is shown and the BattleBeforeFormatUser tip is
            // marked finished, so only one of the two tips appears in a single Show.
            UIManager.GetInstance().CheckFirstTips(Wizard.FirstTips.TipsType.Battle, null);
            Wizard.FirstTips.SaveFinishFirstTips(Wizard.FirstTips.TipsType.BattleBeforeFormatUser);
        }
        else if (Wizard.FirstTips.IsFirstTipsOpen(Wizard.FirstTips.TipsType.BattleBeforeFormatUser))
        {
            UIManager.GetInstance().CheckFirstTips(Wizard.FirstTips.TipsType.BattleBeforeFormatUser, null);
        }

        // Update free match pre release.
        _freeMatchPreReleaseApeal.SetActive(Wizard.Prerelease.Instance.IsEnableFreeMatch);
        // The pre-release appeal banner and its button follow the same flag.
        _preReleaseFreeMatchButton.gameObject.SetActive(Wizard.Prerelease.Instance.IsEnableFreeMatch);

        // Update free match crossover.
        _crossoverFreeMatchButton.gameObject.SetActive(Wizard.Data.Crossover.IsWithinFreeMatchPeriod);

        // Update free match y.
        int freeMatchTopButtonY = Wizard.Prerelease.Instance.IsEnableFreeMatch || Wizard.Data.Crossover.IsWithinFreeMatchPeriod ?
                                  FREE_MATCH_TOP_BUTTON_Y_PRE_ROTATION : FREE_MATCH_TOP_BUTTON_Y_NORMAL;
        // Moves the Rotation button up or down so it fits with the extra free match buttons;
        // FREE_MATCH_TOP_BUTTON_Y_PRE_ROTATION applies when either extra button is visible.
        Wizard.UIUtil.SetLocalPositionY(_rotationButtonFreeMatch.transform, freeMatchTopButtonY);

        //Tutorial check
        NtTutorialMgr.Instance.OpenTutorialByPageId(NtTutorialPageId.BattlePage, this);
        // Returns the page to its three-card top menu, playing the card appear animation unless
        // skipped.
        ShowCardPanelMenu(skipCardAnimation);
    }

    /// <summary>
    /// Picks one campaign notice for the room card, in priority order: the offline flag, the
    /// lottery campaign period, then room rule formats Hof, Windfall, 2Pick Cube and 2Pick Chaos,
    /// then the non-possession card campaign; with none of these the campaign root is hidden.
    /// </summary>
    private void UpdateCampaignInfo()
    {
        //Offline event notice.
        bool offlineFlag = Data.MyPage.data.IsOfflineFlag;
        if(offlineFlag)
        {
            // With the offline flag set, the end time label is hidden and the activity box and
            // info label show a fixed text and sprite, then the method returns without checking
            // any other campaign.
            _roomCampaignEndTime.gameObject.SetActive(!offlineFlag);
            _ntBoxSprite.gameObject.SetActive(offlineFlag);
            _ntInfoLabel.gameObject.SetActive(offlineFlag);
            _ntInfoLabel.text = Data.SystemText.Get("Nt_Activity_022");
            _ntBoxSprite.spriteName = "box_campaign_99";
            _roomCampaignRoot.gameObject.SetActive(true);
            return;
        }

        _roomCampaignEndTime.gameObject.SetActive(!offlineFlag);
        _ntBoxSprite.gameObject.SetActive(offlineFlag);
        _ntInfoLabel.gameObject.SetActive(offlineFlag);

        // The lottery end time is converted to local time in the long time-date format and put
        // into the MyPage_0048 text.
        if(Data.MyPage.data._lotteryData.IsCampaignTimeNow())
        {
            _roomCampaignRoot.gameObject.SetActive(true);

            string showCampaignEndTime = Wizard.ConvertTime.ToLocal(Data.MyPage.data._lotteryData.NtGetEndTime(), Wizard.ConvertTime.FORMAT.TIME_DATE_LONG).ToString();
            _roomCampaignEndTime.text = Data.SystemText.Get("MyPage_0048", new[] { showCampaignEndTime });
        }
        else
        {
            _roomCampaignTimeRoot.SetActive(true);
            if(Data.MyPageNotifications.data.RoomRule.NormalRuleFormatList.Contains(Format.Hof))
            {
                _roomCampaignRoot.gameObject.SetActive(true);
                // Each rule format's end time is read from the end-time dictionary under the same
                // key whose presence was just checked in the list.
                _roomCampaignEndTime.text = Data.SystemText.Get("MyPage_0048", new[] { Data.MyPageNotifications.data.RoomRule.NormalRuleFormatEndTime[Format.Hof] });
            }
            else if (Data.MyPageNotifications.data.RoomRule.NormalRuleFormatList.Contains(Format.Windfall))
            {
                _roomCampaignRoot.gameObject.SetActive(true);
                _roomCampaignEndTime.text = Data.SystemText.Get("MyPage_0048", new[] { Data.MyPageNotifications.data.RoomRule.NormalRuleFormatEndTime[Format.Windfall] });
            }
            else if (Data.MyPageNotifications.data.RoomRule.TwoPickRuleFormatList.Contains(TwoPickFormat.Cube))
            {
                _roomCampaignRoot.gameObject.SetActive(true);
                _roomCampaignEndTime.text = Data.SystemText.Get("MyPage_0048", new[] { Data.MyPageNotifications.data.RoomRule.TwoPickRuleFormatEndTime[TwoPickFormat.Cube] });
            }
            else if (Data.MyPageNotifications.data.RoomRule.TwoPickRuleFormatList.Contains(TwoPickFormat.Chaos))
            {
                _roomCampaignRoot.gameObject.SetActive(true);
                _roomCampaignEndTime.text = Data.SystemText.Get("MyPage_0048", new[] { Data.MyPageNotifications.data.RoomRule.TwoPickRuleFormatEndTime[TwoPickFormat.Chaos] });
            }
            else if (Data.MyPage.data.IsRoomNonPossessionCardCampaign())//NON POSSESSION CAMPAIGN
            {
                // The non-possession campaign shows the root without an end time, because its time
                // root is switched off.
                _roomCampaignRoot.gameObject.SetActive(true);
                _roomCampaignTimeRoot.SetActive(false);
            }
            else
            {
                _roomCampaignRoot.gameObject.SetActive(false);
            }
        } 
    }

    /// <summary>
    /// Hides every submenu root, shows the free and rank cards, and rebinds the three card buttons;
    /// clearing before each Add keeps repeated calls from stacking duplicate handlers.
    /// </summary>
    private void ShowCardPanelMenu(bool skipCardAnimation = false)
    {
        if (!skipCardAnimation)
        {
            // With skipCardAnimation set the cards appear in place, as in the Goto methods that
            // jump straight into a submenu.
            StartCardPanelAppearAnimation();
        }
        SetNotRoomCardPanelVisible(true);
        _roomActionRoot.SetActive(false);
        _roomCreateTypeRoot.SetActive(false);
        _roomInviteMenuRoot.SetActive(false);
        _formatSelectRootRankMatch.SetActive(false);
        _formatSelectRootFreeMatch.SetActive(false);

        _freeMatchButton.onClick.Clear();
        _freeMatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            OnPushFreeMatch();//change to free match.
        }));

        _rankMatchButton.onClick.Clear();
        _rankMatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            OnPushRankMatch();//change to rank match.
        }));

        _roomMatchButton.onClick.Clear();
        _roomMatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            OnPushRoomMatch();//change to room match.
        }));

        //Invite icons.
        _inviteIconCardPanel.SetActive(Parent.IsEnableRoomInvite);
        // The room invite state is applied first; a positive offline invite count below then
        // forces only the card panel icon on.
        _inviteFriendIcon.SetActive(Parent.IsEnableRoomInvite);

        //Testing oc
        var ocInviteDataCount = OCFastCompetitionManager.GetInstance().oc_inivite_data_count;
        if (ocInviteDataCount > 0)
        {
            // This runs as a coroutine on this component, so it stops if the item's GameObject is
            // deactivated.
            _inviteIconCardPanel.SetActive(true);
        }

        //Update campain info
        StartCoroutine(_battleCampaignClass.Init());
    }

    #region Free match

    /// <summary>
    /// Taps during a card move are ignored so a second submenu cannot open while the first is still
    /// animating.
    /// </summary>
    private void OnPushFreeMatch()
    {
        if (IsCardMoving == true)
        {
            return;
        }

        //change layout
        ShowFreeMatchFormatSelect(isPlaySe: true);
    }

    /// <summary>
    /// Opens the free match format list: the shared part selects the card, shows the root and sets
    /// the top bar, then the format buttons are bound and the other two cards fade out.
    /// </summary>
    public void ShowFreeMatchFormatSelect(bool isPlaySe)
    {
        //common part
        FormatSelectCommon(Data.SystemText.Get("MyPage_0010"), CARD_INDEX_FREE_MATCH, _freeMatchButton,
                           _formatSelectRootFreeMatch, isPlaySe);

        //Setup normal button
        SetupFreeMatch();

        //free match deck select.for card animation.
        MoveCardPanelLeftPosition(_freeMatchCardPanel.gameObject);
        FadeOutCardPanelAndNonActive(_roomMatchCardPanel);
        FadeOutCardPanelAndNonActive(_rankMatchCardPanel);
    }

    private void OnClickFormatFreeMatch(Format type)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        // Both free match and rank match format buttons end in ShowMatchDeckSelect; only the
        // battle type differs.
        ShowMatchDeckSelect(type, DataMgr.BattleType.FreeBattle);
    }

    #endregion Free match

    #region Rank match option reward

    private void OnPushRankMatch()
    {
        if (IsCardMoving == true)
        {
            return;
        }

        //change for layout (with or not reward)
        ShowRankMatchFormatSelect(isPlaySe: true);
    }

    /// <summary>
    /// Same order as the free match flow, but the rank layout is chosen from crossover and
    /// reward-campaign state before the free and room cards fade out.
    /// </summary>
    public void ShowRankMatchFormatSelect(bool isPlaySe)
    {
        //common
        FormatSelectCommon(Data.SystemText.Get("MyPage_0011"), CARD_INDEX_RANK_MATCH, _rankMatchButton,
                           _formatSelectRootRankMatch, isPlaySe);

        //select layouts of reward button.
        SetupRankMatch();

        //rank match deck select.for card animation.
        MoveCardPanelLeftPosition(_rankMatchCardPanel.gameObject);
        FadeOutCardPanelAndNonActive(_freeMatchCardPanel);
        FadeOutCardPanelAndNonActive(_roomMatchCardPanel);
    }

    /// <summary>
    /// Crossover rank period and an active win campaign together choose one of four layouts; for
    /// example a crossover period with a win campaign gives CrossoverWithReward.
    /// </summary>
    private RankMatchLayoutType GetRankMatchLayoutType()
    {
        if (Data.Crossover.IsWithinRankMatchPeriod)
        {
            return Data.MyPageNotifications.data.CampaignBattleWin.IsInSessionCampaign ?
                RankMatchLayoutType.CrossoverWithReward : RankMatchLayoutType.Crossover;
        }
        else
        {
            return Data.MyPageNotifications.data.CampaignBattleWin.IsInSessionCampaign ?
                RankMatchLayoutType.DefaultWithReward : RankMatchLayoutType.Default;
        }
    }

    //Common part of format select.
    private void FormatSelectCommon(string topBarTitle, int cardIndex, UIButton cardButton, GameObject formatSelectRoot, bool isPlaySe)
    {
        // Clearing the card's own onClick after it has opened makes further taps on it do nothing
        // until ShowCardPanelMenu binds it again.
        CardAnimation.OnClicked(cardIndex, isPlaySe);

        formatSelectRoot.SetActive(true);
        // The root is put back at its saved position before the appear animation, so a partly
        // finished earlier tween does not shift where it starts.
        RestoreDefaultPosition(formatSelectRoot);
        AppearAnimationFromRight(formatSelectRoot);

        cardButton.onClick.Clear();

        // The back button is enabled with the default handler, which returns from the submenu.
        Parent.SetBackButtonEnable();
        Parent.SetDefaultBackButtonHandler();

        IsEnableFooterCurrentMenu = true;
        this.TopBar.SetTitleLabel(topBarTitle);
    }

    //Free match format buttons.
    private void SetupFreeMatch()
    {
        //Maintenance plate
        bool isRotationMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.FREEBATTLE_ROTATION);
        // Each free match format has its own maintenance code; a listed code shows a plate on that
        // button.
        bool isUnlimitedMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.FREEBATTLE_UNLIMITED);
        bool isPreRotationMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.FREEBATTLE_PREROTATION);
        bool isCrossoverMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.FREEBATTLE_CROSSOVER);

        // Plate depth is one above the button label's depth.
        _freeRotationMaintenancePlate = MyPageItem.SetMaintenanceVisible(isRotationMaintenance, _rotationButtonFreeMatch, _freeRotationMaintenancePlate, _rotationButtonFreeMatchLabel.depth + 1);
        _freeUnlimitedMaintenancePlate = MyPageItem.SetMaintenanceVisible(isUnlimitedMaintenance, _unlimitedButtonFreeMatch, _freeUnlimitedMaintenancePlate, _unlimitedButtonFreeMatchLabel.depth + 1);
        _freePreReleaseMaintenancePlate = MyPageItem.SetMaintenanceVisible(isPreRotationMaintenance, _preReleaseFreeMatchButton, _freePreReleaseMaintenancePlate, _preReleaseFreeMatchLabel.depth + 1);
        _freeCrossoverMaintenancePlate = MyPageItem.SetMaintenanceVisible(isCrossoverMaintenance, _crossoverFreeMatchButton, _freeCrossoverMaintenancePlate, _crossoverFreeMatchLabel.depth + 1);

        //Event
        _rotationButtonFreeMatch.onClick.Clear();
        // All four handlers are cleared before binding so repeated Show calls keep exactly one
        // handler per button.
        _unlimitedButtonFreeMatch.onClick.Clear();
        _preReleaseFreeMatchButton.onClick.Clear();
        _crossoverFreeMatchButton.onClick.Clear();

        _rotationButtonFreeMatch.onClick.Add(new EventDelegate(delegate ()
        {
            OnClickFormatFreeMatch(Format.Rotation);
        }));

        _unlimitedButtonFreeMatch.onClick.Add(new EventDelegate(delegate ()
        {
            OnClickFormatFreeMatch(Format.Unlimited);
        }));

        _preReleaseFreeMatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            OnClickFormatFreeMatch(Format.PreRotation);
        }));

        _crossoverFreeMatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            OnClickFormatFreeMatch(Format.Crossover);
        }));
    }

    //Rank match format buttons and layout.
    private void SetupRankMatch()
    {
        // The layout table gives the grid y, the cell height, whether the reward and crossover
        // buttons are shown, and the reward button position.
        RankMatchLayoutType layoutType = GetRankMatchLayoutType();
        FormatSelectLayout layout = RANK_FORMAT_SELECT_LAYOUT[layoutType];

        //Maintenance plate
        bool isRotationMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.RANKBATTLE_ROTATION);
        bool isUnlimitedMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.RANKBATTLE_UNLIMITED);
        bool isCrossoverMaintenance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.RANKBATTLE_CROSSOVER);

        // Rank plates use each layout label's depth plus one, like the free match plates.
        _rankRotationMaintenancePlate = MyPageItem.SetMaintenanceVisible(isRotationMaintenance, _rankMatchLayouts.RotationButton, _rankRotationMaintenancePlate, _rankMatchLayouts.RotationLabel.depth + 1);
        _rankUnlimitedMaintenancePlate = MyPageItem.SetMaintenanceVisible(isUnlimitedMaintenance, _rankMatchLayouts.UnlimitedButton, _rankUnlimitedMaintenancePlate, _rankMatchLayouts.UnlimitedLabel.depth + 1);
        _rankCrossoverMaintenancePlate = MyPageItem.SetMaintenanceVisible(isCrossoverMaintenance, _rankMatchLayouts.CrossoverButton, _rankCrossoverMaintenancePlate, _rankMatchLayouts.CrossoverLabel.depth + 1);

        //Layout
        _rankMatchLayouts.CrossoverButton.gameObject.SetActive(layout.IsEnableCrossOver);
        _rankMatchLayouts.WinRewardButton.gameObject.SetActive(layout.IsEnableRewardButton);
        // Hidden layouts give Vector3.zero here, which does not matter because the button is
        // inactive.
        _rankMatchLayouts.WinRewardButton.transform.localPosition = layout.RewardPosition;

        // Cell height is set before the grid's y move and Reposition, so the buttons are laid out
        // with the new spacing; for the Crossover layout the grid moves to y 163 with 146 between
        // cells.
        _rankMatchGrid.cellHeight = layout.Interval;
        Vector3 gridPosition = _rankMatchGrid.transform.localPosition;
        _rankMatchGrid.transform.localPosition = new Vector3(gridPosition.x, layout.GridY, gridPosition.z);
        _rankMatchGrid.Reposition();

        //Event
        _rankMatchLayouts.ClearButtonOnClickEvent();
        _rankMatchLayouts.SetButtonOnClickEvent(_rankMatchLayouts.RotationButton, () => OnClickFormatRankMatch(Format.Rotation));
        _rankMatchLayouts.SetButtonOnClickEvent(_rankMatchLayouts.UnlimitedButton, () => OnClickFormatRankMatch(Format.Unlimited));
        _rankMatchLayouts.SetButtonOnClickEvent(_rankMatchLayouts.CrossoverButton, () => OnClickFormatRankMatch(Format.Crossover));
        _rankMatchLayouts.SetButtonOnClickEvent(_rankMatchLayouts.WinRewardButton, OnClickWinReward);
    }

    /// <summary>
    /// Immutable values of one rank match layout, built only in the RANK_FORMAT_SELECT_LAYOUT
    /// table.
    /// </summary>
    private struct FormatSelectLayout
    {
        public FormatSelectLayout(int gridY, int interval, bool enableRewardButton, bool enableCrossOver, Vector3 rewardPosition)
        {
            GridY = gridY;
            Interval = interval;
            IsEnableRewardButton = enableRewardButton;
            IsEnableCrossOver = enableCrossOver;
            RewardPosition = rewardPosition;
        }

        public int GridY { get; private set; }

        public int Interval { get; private set; }

        public bool IsEnableRewardButton { get; private set; }

        public bool IsEnableCrossOver { get; private set; }

        public Vector3 RewardPosition { get; private set; }
    }

    /// <summary>
    /// The four rank match layouts, made from two choices: crossover period or not, and win-reward
    /// campaign or not.
    /// </summary>
    private enum RankMatchLayoutType
    {
        Default,
        DefaultWithReward,
        Crossover,
        CrossoverWithReward,
    }

    /// <summary>
    /// One entry for each RankMatchLayoutType value, so the indexer in SetupRankMatch finds a
    /// layout for any value GetRankMatchLayoutType returns.
    /// </summary>
    private static readonly Dictionary<RankMatchLayoutType, FormatSelectLayout> RANK_FORMAT_SELECT_LAYOUT = new Dictionary<RankMatchLayoutType, FormatSelectLayout>()
    {
        { RankMatchLayoutType.Default, new FormatSelectLayout(57, 150, false, false, Vector3.zero) },
        { RankMatchLayoutType.DefaultWithReward, new FormatSelectLayout(106, 150, true, false, new Vector3(381f, -141f, 0f)) },
        { RankMatchLayoutType.Crossover, new FormatSelectLayout(163, 146, false, true, Vector3.zero) },
        { RankMatchLayoutType.CrossoverWithReward, new FormatSelectLayout(162, 131, true, true, new Vector3(381f, -190f, 0f)) },
    };

    private readonly Vector3 RANK_ROTATION_POSITION_WITH_REWARD = new Vector3(215f, 106f, 0f);

    private readonly Vector3 RANK_UNLIMITED_POSITION_WITH_REWARD = new Vector3(215f, -44f, 0f);

    /// <summary>
    /// Serialized so its buttons, labels and textures are assigned in the inspector; any of them
    /// may be left unset, which its helper methods skip.
    /// </summary>
    [System.Serializable]
    private class RankMatchLayout
    {
        public UIButton RotationButton;

        public UILabel RotationLabel;

        public UITexture RotationRankTexture;

        public UIButton UnlimitedButton;

        public UILabel UnlimitedLabel;

        public UITexture UnlimitedRankTexture;

        public UIButton CrossoverButton;

        public UILabel CrossoverLabel;

        public UITexture CrossoverRankTexture;

        public UIButton WinRewardButton;

        /// <summary>
        /// Clears onClick for each of the four buttons, skipping unassigned ones.
        /// </summary>
        public void ClearButtonOnClickEvent()
        {
            void ClearButtonOnClickEventCore(UIButton button)
            {
                if (button == null)
                {
                    return;
                }

                button.onClick.Clear();
            }

            ClearButtonOnClickEventCore(RotationButton);
            ClearButtonOnClickEventCore(UnlimitedButton);
            ClearButtonOnClickEventCore(CrossoverButton);
            ClearButtonOnClickEventCore(WinRewardButton);
        }

        /// <summary>
        /// Wraps the Action in an EventDelegate and adds it; an unassigned button is skipped, so
        /// binding the crossover button is harmless when it is not set.
        /// </summary>
        public void SetButtonOnClickEvent(UIButton button, System.Action onClick)
        {
            if (button == null)
            {
                return;
            }

            button.onClick.Add(new EventDelegate(delegate()
            {
                onClick();
            }));
        }
    }

    /// <summary>
    /// Holds the rank-match format buttons and icons; created here so the field is never null even
    /// before serialization fills it.
    /// </summary>
    [UnityEngine.SerializeField]
    private RankMatchLayout _rankMatchLayouts = new RankMatchLayout();

    /// <summary>
    /// Paths of the rank icon asset group now loaded; empty at start and after OnClose.
    /// </summary>
    private List<string> _rankIconPathList = new List<string>();

    /// <summary>
    /// Plays the decide sound, then hands off with the rank battle type.
    /// </summary>
    private void OnClickFormatRankMatch(Format format)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        ShowMatchDeckSelect(format, DataMgr.BattleType.RankBattle);
    }

    /// <summary>
    /// Sleeve and emblem names come from their master tables; every other goods type uses the
    /// generic goods name lookup.
    /// </summary>
    private static string GetRewardDialogName(Wizard.CampaignRewardInfo info)
    {
        string name;
        switch (info.Type)
        {
            case Wizard.UserGoods.Type.Sleeve:
                name = Wizard.Data.Master.SleeveMgr.Get(info.GoodsId).sleeve_name;
                break;

            case Wizard.UserGoods.Type.Emblem:
                name = Wizard.Data.Master.EmblemMgr.Get(info.GoodsId)._name;
                break;

            default:
                name = Wizard.UserGoods.getUserGoodsName(info.Type, info.GoodsId);
                break;
        }

        return name;
    }

    /// <summary>
    /// Turns each winner reward entry into a dialog row holding exactly one reward with its type,
    /// count and goods id, plus whether it was received; an empty source list gives an empty
    /// result.
    /// </summary>
    private List<Wizard.PurchaseRewardInfo> GetWinnarRewardDialogData()
    {
        List<Wizard.PurchaseRewardInfo> rewardInfoList = new List<Wizard.PurchaseRewardInfo>();
        
        for (int i = 0; i < Parent.WinnerRewardInfoCopy.Count; ++i)
        {
            Wizard.CampaignRewardInfo crRewardInfo = Parent.WinnerRewardInfoCopy[i];
            Wizard.PurchaseRewardInfo prRewardInfo = new Wizard.PurchaseRewardInfo();
            prRewardInfo.PurchaseNthText = GetRewardDialogName(crRewardInfo);
            prRewardInfo.IsGet = crRewardInfo.IsReceived;
            Wizard.ShopCommonRewardInfo rewardInfo = new Wizard.ShopCommonRewardInfo();
            rewardInfo.Type = (int) crRewardInfo.Type;
            rewardInfo.Num = crRewardInfo.GoodsCount;
            rewardInfo.UserGoodsId = crRewardInfo.GoodsId;
            prRewardInfo.RewardInfoList.Add(rewardInfo);
            rewardInfoList.Add(prRewardInfo);
        }
        return rewardInfoList;
    }

    //option ui.
    private void OnClickWinReward()
    {
        // Shows the win reward dialog with the card detail view for previews; the detail camera
        // stays on only while that dialog is open.
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        // Show Reward detail
        _rewardDetailCamera.SetActive(true);

        // Dialog rows are built from the parent's winner reward copy, and the count box from the
        // current battle-win campaign.
        var rewardInfoList = GetWinnarRewardDialogData();

        GameObject infoBox = Wizard.MyPageRewardDialogBoxCount.Create(_winRewardDialogBoxPrefab, Data.MyPageNotifications.data.CampaignBattleWin);

        DialogBase rewardDialog = Wizard.PurchaseRewardDialog.Create(rewardInfoList, _cardDetail, true, Wizard.PurchaseRewardDialog.Layout.TITLE_BOTTOM, infoBox, Data.SystemText.Get("Mission_0025"), false);

        rewardDialog.SetTitleLabel(Wizard.Data.SystemText.Get("MyPage_0081"));
        // Turning the camera off on close pairs with turning it on above.
        rewardDialog.OnClose = delegate ()
        {
            _rewardDetailCamera.SetActive(false);
        };

        // The dialog is moved to the "Loading" layer.
        rewardDialog.SetLayer("Loading");
    }

    #endregion

    #region Battle Deck CommonPartFreeAndRankMatch

    /// <summary>
    /// Stores the chosen format and battle type globally before any network work, so the deck
    /// dialog title and later confirmation read the same values.
    /// </summary>
    public void ShowMatchDeckSelect(Format format, DataMgr.BattleType battleType)
    {
        Wizard.Data.CurrentFormat = format;
        GameMgr.GetIns().GetDataMgr().m_BattleType = battleType;

        var deckInfoTask = new Wizard.DeckInfoTask(false);
        deckInfoTask.SetParameter(format);

        // The coroutine is run on the UI manager rather than on this item, so it is not stopped if
        // this item's GameObject is deactivated while the request is in flight.
        IEnumerator MyPageMenuCoroutine()
        {
            // After the deck list arrives, a single-format deck dialog opens with new-deck
            // creation hidden; choosing a deck opens the free and rank match confirmation dialog.
            yield return Cute.Toolbox.NetworkManager.Connect(deckInfoTask, result =>
            {
                Wizard.DeckSelectUIDialog.Create(Wizard.DeckSelectUIDialog.GetTitleByBattleType(
                                    GameMgr.GetIns().GetDataMgr().m_BattleType),
                                    deckInfoTask.DeckGroupListData,
                                    defaultFormat: format,
                                    formatChangeUIType: Wizard.DeckSelectUIDialog.eFormatChangeUIType.SingleFormat,
                                    isVisibleCreateNew: false,
                                    isDefaultDeckSetHide_: true,
                                    OnSelectDeck: (dialog, deckData) =>
                {
                    Wizard.FreeAndRankMatchDeckSelectConfirmDialog.Create(dialog, deckData, false);
                });
            });
        }

        UIManager.GetInstance().StartCoroutine(MyPageMenuCoroutine());
    }

    #endregion Battle Deck CommonPartFreeAndRankMatch

    #region Room battle

    /// <summary>
    /// Opens the room action submenu, first ignoring taps while cards are moving, then selecting
    /// the room card with sound and sliding it left.
    /// </summary>
    private void OnPushRoomMatch()
    {
        if (IsCardMoving == true)
        {
            return;
        }

        Parent.SetBackButtonEnable();
        Parent.SetDefaultBackButtonHandler();

        int cardIndx = CARD_INDEX_ROOM_MATCH;
        CardAnimation.OnClicked(cardIndx, true);

        ShowRoomActionMenu(cutCardPanelAnimation: false);

        //Slide left to room card panel.
        MoveCardPanelLeftPosition(_cardPanelRoomMatch);
    }

    /// <summary>
    /// Shows or hides only the free and rank cards; the room card is never switched here.
    /// </summary>
    private void SetNotRoomCardPanelVisible(bool visible)
    {
        _freeMatchCardPanel.gameObject.SetActive(visible);
        _rankMatchCardPanel.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Fades the free and rank cards, then deactivates them.
    /// </summary>
    private void FadeOutNotRoomCardPanel()
    {
        FadeOutCardPanelAndNonActive(_freeMatchCardPanel);
        FadeOutCardPanelAndNonActive(_rankMatchCardPanel);
    }

    /// <summary>
    /// Switches interaction for all six room action buttons without changing whether they are
    /// visible.
    /// </summary>
    private void SetRoomActionButtonEnable(bool isEnabled)
    {
        _roomCreateButton.isEnabled = isEnabled;
        _roomJoinButton.isEnabled = isEnabled;
        _roomWatchButton.isEnabled = isEnabled;
        _offlineCreateButton.GetComponent<UIButton>().isEnabled = isEnabled;
        _offlineJoinButton.GetComponent<UIButton>().isEnabled = isEnabled;
        _offlineWatchButton.GetComponent<UIButton>().isEnabled = isEnabled;
    }

    /// <summary>
    /// When activated, the offline buttons follow OC_FLAG and the three room buttons move to one of
    /// two layouts; those positions are then saved as defaults, so later RestoreDefaultPosition
    /// calls go back to the layout that is current now.
    /// </summary>
    private void SetRoomActionButtonGameObjectActive(bool isActive)
    {
        _roomCreateButton.gameObject.SetActive(isActive);
        _roomJoinButton.gameObject.SetActive(isActive);
        _roomWatchButton.gameObject.SetActive(isActive);
        if(isActive)
        {
            // OC_FLAG decides whether the offline competition buttons appear next to the room
            // buttons.
            bool isRound = Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_FLAG);
            _offlineCreateButton.SetActive(isRound);
            _offlineJoinButton.SetActive(isRound);
            _offlineWatchButton.SetActive(isRound);

            if(isRound)
            {
                // With offline buttons shown, create moves to y 153, and join and watch share
                // (216, 59).
                _roomCreateButton.transform.localPosition = new Vector3(216f, 153f, 0);
                _roomJoinButton.transform.localPosition = new Vector3(216f, 59f, 0);
                _roomWatchButton.transform.localPosition = new Vector3(216f, 59f, 0);

                // When OC_CREATE_ROOM_FLAG is on, the offline create button is disabled and
                // relabeled; otherwise it is enabled with its normal label.
                var offlineCreateButton = _offlineCreateButton.GetComponent<UIButton>();
                var offlineCreateLabel = _offlineCreateButton.GetComponentInChildren<UILabel>();
                if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_CREATE_ROOM_FLAG))
                {
                    offlineCreateButton.enabled = false;
                    offlineCreateButton.SetState(UIButtonColor.State.Disabled, true);
                    offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_130");
                }
                else
                {
                    offlineCreateButton.enabled = true;
                    offlineCreateButton.SetState(UIButtonColor.State.Normal, true);
                    offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_001");
                }
            }
            else
            {
                _roomCreateButton.transform.localPosition = new Vector3(216f, 50f, 0);
                _roomJoinButton.transform.localPosition = new Vector3(80f, -44f, 0);
                _roomWatchButton.transform.localPosition = new Vector3(350f, -44f, 0);
            }
            
            // Saving right after the positions are set makes this layout the default for the
            // restores in ShowRoomActionMenu.
            SaveDefaultPosition(_roomCreateButton.gameObject);
            SaveDefaultPosition(_roomJoinButton.gameObject);
            SaveDefaultPosition(_roomWatchButton.gameObject);
        }
        else
        {
            _offlineCreateButton.SetActive(isActive);
            _offlineJoinButton.SetActive(isActive);
            _offlineWatchButton.SetActive(isActive);
        }
    }

    /// <summary>
    /// Builds the room action submenu: hides or fades the other cards, activates and resets the
    /// room buttons, binds their handlers, sets the title, slides the root in and applies
    /// maintenance plates.
    /// </summary>
    private void ShowRoomActionMenu(bool cutCardPanelAnimation)
    {
        IsEnableFooterCurrentMenu = true;

        // Without animation the other cards are hidden at once, as when returning from the create
        // submenu or after a failed invite join.
        if (cutCardPanelAnimation)
        {
            SetNotRoomCardPanelVisible(false);
        }
        else
        {
            FadeOutNotRoomCardPanel();
        }
        // Clearing the room card handler makes a second tap on the open card do nothing.
        _roomMatchButton.onClick.Clear();

        //init root display
        _roomActionRoot.gameObject.SetActive(true);

        //All player are activate
        SetRoomActionButtonGameObjectActive(true);
        // Layout must be set before the position restores below, since
        // SetRoomActionButtonGameObjectActive saves the defaults they return to.
        SetRoomActionButtonEnable(true); 

        //Position to default
        RestoreDefaultPosition(_roomCreateButton.gameObject);
        // Positions and alpha are reset because the create and join flows fade these buttons out
        // and leave their tweens behind.
        RestoreDefaultPosition(_roomJoinButton.gameObject);
        RestoreDefaultPosition(_roomWatchButton.gameObject);
        RestoreDefaultPosition(_roomActionRoot);

        //Alpha reset
        ResetAlphaAndRemoveTween(_roomCreateButton.gameObject.GetComponent<UISprite>());
        ResetAlphaAndRemoveTween(_roomJoinButton.gameObject.GetComponent<UISprite>());
        ResetAlphaAndRemoveTween(_roomWatchButton.gameObject.GetComponent<UISprite>());

        //Roundtestinglater all player position reset
        RestoreDefaultPosition(_offlineCreateButton);
        // Offline buttons get the same position and alpha reset even when OC_FLAG keeps them
        // hidden.
        RestoreDefaultPosition(_offlineJoinButton);
        RestoreDefaultPosition(_offlineWatchButton);

        //Later alpha step all player reset alpha data
        ResetAlphaAndRemoveTween(_offlineCreateButton.GetComponent<UISprite>());
        // The offline buttons also carry a sprite that takes the alpha reset.
        ResetAlphaAndRemoveTween(_offlineJoinButton.GetComponent<UISprite>());
        ResetAlphaAndRemoveTween(_offlineWatchButton.GetComponent<UISprite>());


        //notification 
        _roomInviteIconOnJoinButton.gameObject.SetActive(Parent.IsEnableRoomInvite);

        //Event
        _roomCreateButton.onClick.Clear();
        // Create disables all room buttons at once so a second tap cannot start another create
        // flow during the fade.
        _roomCreateButton.onClick.Add(new EventDelegate(delegate ()
        {
            SetRoomActionButtonEnable(false);
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            OnPushRoomCreateButton(isFadeOut: true);
        }));

        _roomJoinButton.onClick.Clear();
        // With an invite available, join opens the invite submenu instead of the room id dialog.
        _roomJoinButton.onClick.Add(new EventDelegate(delegate ()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // The invite check is made at tap time, so an invite that arrives after the menu opens
            // is still seen.
            if (Parent.IsEnableRoomInvite)
            {
                SetRoomActionButtonEnable(false);
                FadeOutRoomActionButton(isFadeOut: true);
                ShowRoomJoinMenuExistInvite();
            }
            else
            {
                //Show room id input dialog.
                StartRoomIDInput(isWatch: false);
            }

        }));

        _roomWatchButton.onClick.Clear();
        _roomWatchButton.onClick.Add(new EventDelegate(delegate ()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            //Show room id. input dialog.
            StartRoomIDInput(isWatch: true);
        }));

        // Captured by the offline handlers below; they are assigned with "=", which replaces any
        // earlier handler, so they do not stack over repeated calls.
        SystemText systemText = Data.SystemText;
        //Testing oc
        UIEventListener.Get(_offlineCreateButton).onClick = delegate (GameObject go)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // When OC_CREATE_ROOM_FLAG is on, the tap opens an information dialog whose blue
            // button opens a web view at the URL from the Nt_Url_027 text; otherwise it changes
            // scene to offline create.
            if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_CREATE_ROOM_FLAG))
            {
                DialogBase dialog    = UIManager.GetInstance().CreateDialogClose(isNotCloseWindowButton_: false);
                dialog.SetSize(DialogBase.Size.M);
                dialog.SetTitleLabel(systemText.Get("Nt_Offline_124"));
                dialog.SetText(systemText.Get("Nt_Offline_125"));
                dialog.AddButton(DialogBase.ButtonType.Blue, true, systemText.Get("Nt_Offline_126"));
                dialog.SetButtonDelegate(delegate ()
                {
                    GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
                    UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(systemText.Get("Nt_Url_027"));
                });
            }
            else
            {
                //Create offline screen
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.OCFastCompetitionCreate);
            }
        };

        //Create offline window
        UIEventListener.Get(_offlineJoinButton).onClick = delegate(GameObject go)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // A new join panel is instantiated on each tap and placed inside a decision-button
            // dialog.
            var obj = Object.Instantiate(OCFastCompetitionJoin);
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(isNotCloseWindowButton_: false);
            dialog.SetSize(DialogBase.Size.M);
            dialog.SetTitleLabel(systemText.Get("Nt_Offline_005"));
            dialog.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
            dialog.SetObj(obj);
        };

        //Offline screen
        UIEventListener.Get(_offlineWatchButton).onClick = delegate (GameObject go)
        {
            // Offline watch changes scene directly, with no dialog.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.OCFastCompetitionWatch);
        };

        // The title is set before the appear animation and the maintenance plate refresh.
        this.TopBar.SetTitleLabel(Data.SystemText.Get("RoomBattle_0001"));

        //Move animation.
        AppearAnimationFromRight(_roomActionRoot);

        //Battle maintenance plate
        RefreshRoomActionButtonMaintenancePlate();
    }

    #region Room battle -> Dialog 

    //Start room
    private void OnPushRoomCreateButton(bool isFadeOut)
    {
        // Fresh settings every time; only the 2Pick one has its battle type set to RoomTwoPick.
        _roomCreateSetting = new Wizard.RoomMatch.RoomRuleSetting();
        _roomCreateSetting2Pick = new Wizard.RoomMatch.RoomRuleSetting();
        _roomCreateSetting2Pick.BattleParameterInstance.BattleType = NetworkDefine.ServerBattleType.RoomTwoPick;
        // With Rotation room maintenance, a default Rotation deck format is switched to Unlimited
        // before the rule dialog opens.
        if (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_ROTATION))
        {
            if (_roomCreateSetting.BattleParameterInstance.DeckFormat == Format.Rotation)
            {
                _roomCreateSetting.BattleParameterInstance.DeckFormat = Format.Unlimited;
            }
        }

        //battle check
        RefreshRoomTypeSelectBattleButton();

        //button re valid
        _roomCreateButton.isEnabled = false;
        // All six buttons are disabled again here, on top of the disable in the create handler,
        // before the fade.
        _roomJoinButton.isEnabled = false;
        _roomWatchButton.isEnabled = false;
        _offlineCreateButton.GetComponent<UIButton>().isEnabled = false;
        _offlineJoinButton.GetComponent<UIButton>().isEnabled = false;
        _offlineWatchButton.GetComponent<UIButton>().isEnabled = false;

        //disp
        FadeOutRoomActionButton(isFadeOut);

        //select screen
        RestoreDefaultPosition(_roomCreateTypeRoot);
        // The type-select root is restored to its default, shown and slid in; both rule buttons
        // are forced active after that.
        _roomCreateTypeRoot.SetActive(true);
        AppearAnimationFromRight(_roomCreateTypeRoot);
        _roomCreateNormalBattleButton.gameObject.SetActive(true);
        _roomCreate2PickBattleButton.gameObject.SetActive(true);

        //reverse select screen event
        List<EventDelegate> tempBackButtonEvent = new List<EventDelegate>(this.TopBar.BackButton.onClick);
        // A copy of the current back button handlers is saved so the back handler set here can put
        // them back after returning from the rule type screen.
        this.TopBar.SetBackButtonEvent(topBarBackMenu: null, singleSceneBack: UIManager.ViewScene.None, selectSceneBack: new EventDelegate(delegate () {
            RemoveITween(_roomCreateTypeRoot);
            BackOnRoomCreateMenu(tempBackButtonEvent);
        }));
    }

    //Disp
    private void FadeOutRoomActionButton(bool isFadeOut)
    {
        // Buttons are activated before fading so the fade starts from visible objects; with fading
        // off they are just hidden.
        if (isFadeOut)
        {
            //disp
            SetRoomActionButtonGameObjectActive(true);
            FadeUtility.FadeOutObjectAndNonActive(_roomCreateButton.gameObject);
            FadeUtility.FadeOutObjectAndNonActive(_roomJoinButton.gameObject);
            FadeUtility.FadeOutObjectAndNonActive(_roomWatchButton.gameObject);

            //Testing oc
            if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_FLAG))
            {
                FadeUtility.FadeOutObjectAndNonActive(_offlineCreateButton);
                FadeUtility.FadeOutObjectAndNonActive(_offlineJoinButton);
                FadeUtility.FadeOutObjectAndNonActive(_offlineWatchButton);

                //OC
                var offlineCreateButton = _offlineCreateButton.GetComponent<UIButton>();
                var offlineCreateLabel = _offlineCreateButton.GetComponentInChildren<UILabel>();
                if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_CREATE_ROOM_FLAG))
                {
                    offlineCreateButton.enabled = false;
                    offlineCreateButton.SetState(UIButtonColor.State.Disabled, true);
                    offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_130");
                }
                else
                {
                    offlineCreateButton.enabled = true;
                    offlineCreateButton.SetState(UIButtonColor.State.Normal, true);
                    offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_001");
                }
            }
        }
        else
        {
            SetRoomActionButtonGameObjectActive(false);
        }
    }

    //back from battle type select screen
    private void BackOnRoomCreateMenu(List<EventDelegate> tempBackButtonEvent)
    {
        // Returns from the rule type screen to the room action menu: buttons are reactivated with
        // alpha reset, the menu is rebuilt without card animation, plates are refreshed, the rule
        // buttons fade out and the saved back handlers return.
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        _roomCreateButton.gameObject.SetActive(true);
        var roomCreateButtonSprite = _roomCreateButton.GetComponent<UISprite>();
        ResetAlphaAndRemoveTween(roomCreateButtonSprite);

        _roomJoinButton.gameObject.SetActive(true);
        ResetAlphaAndRemoveTween(_roomJoinButton.GetComponent<UISprite>());

        //select screen 
        ShowRoomActionMenu(cutCardPanelAnimation: true);

        _roomWatchButton.gameObject.SetActive(true);
        ResetAlphaAndRemoveTween(_roomWatchButton.GetComponent<UISprite>());

        //round
        bool isRound = Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_FLAG);
        // OC_FLAG decides whether the offline buttons come back, and their alpha is reset in
        // either case.
        _offlineCreateButton.SetActive(isRound);
        ResetAlphaAndRemoveTween(_offlineCreateButton.GetComponent<UISprite>());
        _offlineJoinButton.SetActive(isRound);
        ResetAlphaAndRemoveTween(_offlineJoinButton.GetComponent<UISprite>());
        _offlineWatchButton.SetActive(isRound);
        ResetAlphaAndRemoveTween(_offlineWatchButton.GetComponent<UISprite>());
        if (isRound)
        {
            var offlineCreateButton = _offlineCreateButton.GetComponent<UIButton>();
            var offlineCreateLabel = _offlineCreateButton.GetComponentInChildren<UILabel>();
            if (Zenvalor.OpenFlagMgr.IsEnabled(Zenvalor.OpenFlagType.OC_CREATE_ROOM_FLAG))
            {
                offlineCreateButton.enabled = false;
                offlineCreateButton.SetState(UIButtonColor.State.Disabled, true);
                offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_130");
            }
            else
            {
                offlineCreateButton.enabled = true;
                offlineCreateButton.SetState(UIButtonColor.State.Normal, true);
                offlineCreateLabel.text = Data.SystemText.Get("Nt_Offline_001");
            }
        }

        // Refreshing plates after the rebuild applies maintenance to the buttons this method
        // reactivated.
        RefreshRoomActionButtonMaintenancePlate();

        //battle select fade out
        MyPageItem.FadeOutObject(NGUITools.AddMissingComponent<UITweenAlpha>(_roomCreateNormalBattleButton.gameObject),
                                 () =>
                                 {
                                     _roomCreateNormalBattleButton.gameObject.SetActive(false);
                                     roomCreateButtonSprite.panel.Refresh();
                                 });

        MyPageItem.FadeOutObject(NGUITools.AddMissingComponent<UITweenAlpha>(_roomCreate2PickBattleButton.gameObject),
                                 () =>
                                 {
                                     _roomCreate2PickBattleButton.gameObject.SetActive(false);
                                     roomCreateButtonSprite.panel.Refresh();
                                 });

        // Putting back the saved list undoes the handler replacement made in
        // OnPushRoomCreateButton.
        this.TopBar.BackButton.onClick = tempBackButtonEvent;
    }

    //Maintenance plate
    private void RefreshRoomActionButtonMaintenancePlate()
    {
        // With no full room maintenance, create and join lose their plates and all six buttons are
        // enabled; with full maintenance, plates are shown and button state is left as it was.
        bool isRoomAllMaintainance = Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_ALL_MAINTENANCE);
        if (!isRoomAllMaintainance)
        {
            _roomCreateMaintenancePlate = MyPageItem.SetMaintenanceVisible(false, _roomCreateButton, _roomCreateMaintenancePlate, _roomWatchLabel.depth + 0);
            _roomJoinMaintenancePlate = MyPageItem.SetMaintenanceVisible(false, _roomJoinButton, _roomJoinMaintenancePlate, _roomWatchLabel.depth + 0);
            _roomCreateButton.isEnabled = true;
            _roomJoinButton.isEnabled = true;
            _roomWatchButton.isEnabled = true;
            _offlineCreateButton.GetComponent<UIButton>().isEnabled = true;
            _offlineJoinButton.GetComponent<UIButton>().isEnabled = true;
            _offlineWatchButton.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            _roomCreateMaintenancePlate = MyPageItem.SetMaintenanceVisible(true, _roomCreateButton, _roomCreateMaintenancePlate, _roomWatchLabel.depth + 0);
            _roomJoinMaintenancePlate = MyPageItem.SetMaintenanceVisible(true, _roomJoinButton, _roomJoinMaintenancePlate, _roomWatchLabel.depth + 0);
        }

        // Watch gets a plate if either watching maintenance or full room maintenance is listed.
        bool isRoomWatchingMaintainance = false;
        if (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_WATCHING_MAINTENANCE) ||
            Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_ALL_MAINTENANCE))
        {
            isRoomWatchingMaintainance = true;
        }

        // Room plates use the watch label's depth unchanged, unlike the +1 used for format
        // buttons.
        _roomWatchMaintenancePlate = MyPageItem.SetMaintenanceVisible(isRoomWatchingMaintainance, _roomWatchButton, _roomWatchMaintenancePlate, _roomWatchLabel.depth + 0);
    }

    //rule information
    private void RefreshRoomTypeSelectBattleButton()
    {
        //common options
        _roomCreateNormalBattleButton.gameObject.SetActive(true);
        // Alpha is reset before the appear animation because BackOnRoomCreateMenu leaves this
        // button faded out.
        ResetAlphaAndRemoveTween(_roomCreateNormalBattleButton.GetComponent<UISprite>());
        AppearAnimationFromRight(_roomCreateNormalBattleButton.gameObject);
        _roomCreateNormalBattleButton.onClick.Clear();
        _roomCreateNormalBattleButton.onClick.Add(new EventDelegate(delegate()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            OnClickRoomCreateNormalRule();
        }));

        //common campaign
        if (Data.MyPage.data.IsRoomNonPossessionCardCampaign())
        {
            // Remaining time is shown in the largest unit that fits; a value of zero or less hides
            // the label but still writes the minute text.
            int timeSec = Data.MyPage.data.GetRoomNonPossessionCardCampaignRemainTimeSec();
            _roomCreateNormalCampaignEndTime.gameObject.SetActive(timeSec > 0);

            Wizard.SystemText systemText = Wizard.Data.SystemText;
            // Under one hour, minutes are rounded up: 1800 seconds gives 31 and 59 seconds gives
            // 1; under a day whole hours are used, so 7200 gives 2; otherwise whole days, so 90000
            // gives 1.
            if (timeSec < 3600)
            {
                int min = timeSec / 60 + 1;
                _roomCreateNormalCampaignEndTime.text = systemText.Get("MyPage_0064", new[] { min.ToString() });
            }
            else if(timeSec < 86400)
            {
                int hour = timeSec / 3600;
                _roomCreateNormalCampaignEndTime.text = systemText.Get("MyPage_0063", new[] { hour.ToString() });
            }
            else
            {
                int day = timeSec / 86400;
                _roomCreateNormalCampaignEndTime.text = systemText.Get("MyPage_0062", new[] { day.ToString() });
            }
        }
        else
        {
            _roomCreateNormalCampaignEndTime.gameObject.SetActive(false);
        }


        //rule normal.
        bool isRoomBattleMaintainance = false;
        // Normal and 2Pick rules have separate maintenance codes, and each button gets its own
        // plate.
        if (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_BATTLE_MAINTENANCE))
        {
            isRoomBattleMaintainance = true;
        }

        _roomCreateNormalMaintenancePlate = MyPageItem.SetMaintenanceVisible(isRoomBattleMaintainance, _roomCreateNormalBattleButton, _roomCreateNormalMaintenancePlate, _roomCreateNormalLabel.depth+1);

        //rule 2 pick.
        _roomCreate2PickBattleButton.gameObject.SetActive(true);
        // The 2Pick button is reset and rebound like the normal one, but is not given its own
        // appear animation.
        ResetAlphaAndRemoveTween(_roomCreate2PickBattleButton.GetComponent<UISprite>());
        _roomCreate2PickBattleButton.onClick.Clear();
        _roomCreate2PickBattleButton.onClick.Add(new EventDelegate(delegate ()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            OnClickRoomCreateTwoPick();
        }));

        bool isRoomTwopickMaintainance = false;
        if (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.ROOM_TWOPICK_MAINTENANCE))
        {
            isRoomTwopickMaintainance = true;
        }

        _roomCreate2PickMaintenancePlate = MyPageItem.SetMaintenanceVisible(isRoomTwopickMaintainance, _roomCreate2PickBattleButton, _roomCreate2PickMaintenancePlate, _roomCreateNormalLabel.depth+1);
    }
    #endregion

    #region Room normal and 2pick

    //normal rule
    private void OnClickRoomCreateNormalRule()
    {
        // The last-used deck format and rule are restored from player prefs before the rule dialog
        // is built from these settings.
        _roomCreateSetting.BattleParameterInstance.DeckFormat = (Format)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.ROOM_MATCH_FORMAT);
        _roomCreateSetting.BattleParameterInstance.Rule = Wizard.RoomMatch.RoomRuleSelectDialog.GetLastRule(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE, _roomCreateSetting.BattleParameterInstance.Rule);

        // OnDecide is set right after Create; the dialog calls it only when the player confirms a
        // rule.
        Wizard.RoomMatch.RoomRuleSelectDialog.Create(_roomCreateSetting, out Wizard.RoomMatch.RoomRuleSelectDialog dialog, isNormalFormat_2Pick: false, isWatch: false);
        _roomCreateSetting.OnDecide = OnSelectRoomCreateNormalRule;
    }

    //2pick rule
    private void OnClickRoomCreateTwoPick()
    {
        // 2Pick restores the last rule and 2Pick format, falling back to TwoPickFormat.Normal.
        _roomCreateSetting2Pick.BattleParameterInstance.Rule = Wizard.RoomMatch.RoomRuleSelectDialog.GetLastRule(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE_2PICK, _roomCreateSetting2Pick.BattleParameterInstance.Rule);
        _roomCreateSetting2Pick.BattleParameterInstance.TwoPickFormat = Wizard.RoomMatch.RoomRuleSelectDialog.GetLastTwoPickFormat(PlayerPrefsWrapper.LAST_ROOM_MATCH_FORMAT_2PICK, TwoPickFormat.Normal);

        Wizard.RoomMatch.RoomRuleSelectDialog.Create(_roomCreateSetting2Pick, out Wizard.RoomMatch.RoomRuleSelectDialog dialog, isNormalFormat_2Pick: true, isWatch: false);
        _roomCreateSetting2Pick.OnDecide = OnSelectRoomCreateRule2Pick;
    }

    //method
    private void OnSelectRoomCreateNormalRule()
    {
        // Opens a room as owner with the chosen battle parameters, copying the friend and guild
        // watch permissions.
        RoomConnectController.InitializeParameter joinParam = new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.OWNER,
            _roomCreateSetting.BattleParameterInstance, "");
        joinParam.IsPermitFriendWatch = _roomCreateSetting.EnableFriendWatch;
        joinParam.IsPermitGuildWatch = _roomCreateSetting.EnableGuildWatch;
        StartCoroutine(JoinRoom(joinParam, false));
    }

    /// <summary>
    /// Same owner join as the other handlers, but the settings come from the caller instead of this
    /// item's fields.
    /// </summary>
    public void OnSelectRoomCreateRule(Wizard.RoomMatch.RoomRuleSetting rrs)
    {
        RoomConnectController.InitializeParameter joinParam = new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.OWNER,
            rrs.BattleParameterInstance, "");
        joinParam.IsPermitFriendWatch = rrs.EnableFriendWatch;
        joinParam.IsPermitGuildWatch = rrs.EnableGuildWatch;
        StartCoroutine(JoinRoom(joinParam, false));
    }

    private void OnSelectRoomCreateRule2Pick()
    {
        // The 2Pick variant reads from the 2Pick settings object.
        RoomConnectController.InitializeParameter joinParam = new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.OWNER,
            _roomCreateSetting2Pick.BattleParameterInstance, "");
        joinParam.IsPermitFriendWatch = _roomCreateSetting2Pick.EnableFriendWatch;
        joinParam.IsPermitGuildWatch = _roomCreateSetting2Pick.EnableGuildWatch;
        StartCoroutine(JoinRoom(joinParam, false));
    }

    #endregion

    /// <summary>
    /// Slides in the invite submenu and binds its room-id input and invite list buttons, clearing
    /// old handlers first.
    /// </summary>
    private void ShowRoomJoinMenuExistInvite()
    {
        RestoreDefaultPosition(_roomInviteMenuRoot);
        _roomInviteMenuRoot.SetActive(true);
        AppearAnimationFromRight(_roomInviteMenuRoot);

        _roomIdInputButtonInInvite.onClick.Clear();
        _roomIdInputButtonInInvite.onClick.Add(new EventDelegate(delegate ()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            StartRoomIDInput(isWatch: false);
        }));

        //change dialog
        _roomInviteReceiveButton.onClick.Clear();
        _roomInviteReceiveButton.onClick.Add(new EventDelegate(delegate ()
        {
            //Get invite list, then show invite dialog.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // Error popups for the invite list request are suppressed.
            var task = new Wizard.InviteGetListTask();
            task.SetParameter();
            task.SkipAllCuteResultCodeCheckErrorPopup();
            // CreateInviteFriendDialog ignores the result code and always builds the invite
            // dialog, assigns the parent menu and fills its friend list.
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, CreateInviteFriendDialog, null));
        }));
    }

    //method
    protected void CreateInviteFriendDialog(Cute.NetworkTask.ResultCode inResultCode)
    {
        //Get component
        var dialog = UnityEngine.Object.Instantiate(_inviteReceveDialog).GetComponent<RoomInviteReceiveDialog>();
        //set parent menu
        dialog.MyPageClass = Parent;
        //friend list display
        dialog.SetFriendList();
    }

    /// <summary>
    /// Builds the room-id dialog with decision and QR code join buttons; watch mode joins as
    /// visitor and otherwise as challenger, and an optional convention adds turn selection data.
    /// </summary>
    public void StartRoomIDInput(bool isWatch, ConventionInfo conventionInfo = null)
    {
        //text process
        SystemText systemText = Wizard.Data.SystemText;

        // The dialog is extra large and titled from the RoomBattle_0006 text.
        var dialog = UIManager.GetInstance().CreateDialogClose(isNotCloseWindowButton_: false);
        dialog.SetSize(DialogBase.Size.XL);
        dialog.SetTitleLabel(systemText.Get("RoomBattle_0006"));

        //Decide and QR code join buttons
        dialog.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn_QRCodeJoin);

        //Button icons
        dialog.SetButtonIcon(new DialogBase.NTButtonIconType[] { DialogBase.NTButtonIconType.None, DialogBase.NTButtonIconType.QRCode });

        //position
        dialog.NTSetButtonPos(new int[] { -264, -8, 8, 264 });

        //Keep dialog open on second button
        dialog.isNotCloseWindowButton2 = true;

        //QR code button callback
        dialog.onPushButton2 = () =>
        {
            // The QR button leaves the dialog open and stores the watch mode for the QR manager
            // before the scanner starts.
            Zenvalor.QRCodeMgr.RoomBattleIsWatch = isWatch;
            NtUniSdk.Unity3d.SdkU3d.ntScannerQRCode("");
        };

        //Dialog close
        dialog.OnClose = () =>
        {
            // Closing the dialog resets the stored watch mode so a later scan does not join as
            // visitor.
            Zenvalor.QRCodeMgr.RoomBattleIsWatch = false;
        };

        //ok push button
        dialog.onPushButton1 = delegate ()
        {
            // Only the position mode and the typed room id come from the caller; the battle
            // parameter is fixed to the free battle type, Format.Max, no 2Pick format and no rule.
            RoomConnectController.PositionMode positionMode = isWatch ? RoomConnectController.PositionMode.VISITOR : RoomConnectController.PositionMode.CHALLENGER;
            RoomConnectController.InitializeParameter joinParam = new RoomConnectController.InitializeParameter(
                positionMode,
                new Wizard.BattleParameter(Wizard.NetworkDefine.ServerBattleType.Free, Format.Max, TwoPickFormat.None, RoomConnectController.BattleRule.None, false), _roomInput.InputID);

            // Convention info, when given, sets whether turn order can be chosen and is passed
            // along with the join.
            if (conventionInfo != null)
            {
                joinParam.IsEnableTurnSelect = conventionInfo.IsSelectableTurn;
                joinParam.ConventionInfo = conventionInfo;
            }

            // Run on the parent menu, so the join keeps going even if this item's GameObject is
            // deactivated.
            Parent.StartCoroutine(JoinRoom(joinParam, false));
        };

        // The input is created after the delegates, but the OK handler reads _roomInput only when
        // pressed, by which time it points to this instance.
        _roomInput = IDInput.Create(dialog.gameObject);
        _roomInput.CurrentDialogBase = dialog;
        _roomInput.InitInputID(5);
    }

    /// <summary>
    /// Disables the back button and stops the My Page refresh task for the whole connection, then
    /// puts both back; the back state restored is the input manager's back-key flag read before
    /// disabling.
    /// </summary>
    public IEnumerator JoinRoom(RoomConnectController.InitializeParameter param, bool isInvite)
    {

        //Disable the back button while connecting.
        bool oldBackKeyEnable = GameMgr.GetIns().GetInputMgr().isBackKeyEnable;
        // The back key state is read before it is turned off, so the old value can be restored
        // afterward.
        TopBar.SetBackButtonEnable(false);

        // IsStopSendMyPageRefreshTask reports true while this flag is set.
        _isStopSendMyPageRefreshTask = true;

        //Join common and error processes
        yield return JoinRoomSub(param, isInvite, JoinRoomFaildCallBack, null);

        // The flag and back button are restored only after JoinRoomSub finishes, whether it
        // succeeded or failed.
        _isStopSendMyPageRefreshTask = false;

        this.TopBar.SetBackButtonEnable(oldBackKeyEnable);
    }

    /// <summary>
    /// On a failed invite join, when at most one invite was received and the error is not about
    /// deck count, invite icons are cleared and the room action menu is shown again without the
    /// invite submenu.
    /// </summary>
    private void JoinRoomFaildCallBack(bool isInvite, RoomConnectController room)
    {
        if (isInvite == true && Wizard.Data.Load.data._receiveInviteCount <= 1 && !room.IsEnterErrorDeckCount)
        {
            this.ClearInviteIcon();

            this.ShowRoomActionMenu(true);
            this._roomInviteMenuRoot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the loading indicator, sets the battle type to room battle, connects through a new
    /// RoomConnectController, then either changes to the Room scene or calls failCall; the loading
    /// indicator is closed in both cases.
    /// </summary>
    public static IEnumerator JoinRoomSub(RoomConnectController.InitializeParameter param, bool isInvite, System.Action<bool,RoomConnectController> failCall = null, System.Action finishChangeRoomView = null)
    {
        //Because room.list image load have.So in potential time showloading.(connect finish time off)
        UIManager.GetInstance().createInSceneCenterLoading();

        // Battle type is set before connecting so code reading it during the connection sees room
        // battle.
        GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.RoomBattle;

        // The controller is kept in the static property for later use, such as the node error
        // check in IsStopSendMyPageRefreshTask.
        RoomConnectControllerInstance = new RoomConnectController(param);
        // The connection runs on the UI manager's coroutine and this method waits for it to
        // finish.
        yield return UIManager.GetInstance().StartCoroutine(RoomConnectControllerInstance.StartConnect(""));

        //Room change screen
        if (RoomConnectControllerInstance.ConnectRoomResultType == RoomConnectController.ResultType.OK)
        {
            //Hide the footer invite icon when no offline invites remain.
            if (OCFastCompetitionManager.GetInstance().oc_inivite_data_count <= 0)
            {
                // The footer invite icon is hidden only when no offline invites are pending.
                UIManager.GetInstance()._Footer.InviteIconDisp(false);
            }

            UIManager.ChangeViewSceneParam changeViewParam = new UIManager.ChangeViewSceneParam();
            // Menu index 2 matches CARD_INDEX_ROOM_MATCH, so the room match menu is the one opened
            // on return.
            changeViewParam.MyPageMenuIndex = 2;
            changeViewParam.OnFinishChangeView = finishChangeRoomView;

            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Room, changeViewParam);
        }
        else
        {
            // failCall may be null, as when a caller passes none; a failure then only closes the
            // loading indicator.
            if (failCall != null)
            {
                failCall(isInvite, RoomConnectControllerInstance);
            }
        }

        // Closed after both branches, so a failed connection does not leave the loading indicator
        // on screen.
        UIManager.GetInstance().closeInSceneCenterLoading();
    }

    /// <summary>
    /// Last controller created by JoinRoomSub; null until the first join attempt.
    /// </summary>
    public static RoomConnectController RoomConnectControllerInstance { get; private set; }

    /// <summary>
    /// Clears invite state only while the current scene is My Page, including the received invite
    /// count.
    /// </summary>
    private void ClearInviteIcon()
    {
        // Outside My Page nothing is changed.
        if (UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.MyPage)
        {
            //Hide the footer invite icon when no offline invites remain.
            if (OCFastCompetitionManager.GetInstance().oc_inivite_data_count <= 0)
            {
                UIManager.GetInstance()._Footer.InviteIconDisp(false);
                _inviteFriendIcon.SetActive(false);
            }

            _inviteIconCardPanel.SetActive(false);
            _roomInviteIconOnJoinButton.SetActive(false);

            //Clear the room invite list.
            Parent.RoomInviteClear();

            //Reset the received invite count.
            Wizard.Data.Load.data._receiveInviteCount = 0;
        }
    }

    /// <summary>
    /// Jumps straight into the room action menu: top menu and card positions are restored, the room
    /// card slides left, the menu appears without card fades and the card move animation is
    /// skipped.
    /// </summary>
    public void GoToRoomMatch()
    {
        //Show card panels and restore their position.
        ShowCardPanelMenu(false);
        RestoreCardPanelPosition();

        //Move available menu which can show it action.
        MoveCardPanelLeftPosition(_cardPanelRoomMatch);
        ShowRoomActionMenu(cutCardPanelAnimation: true);
        CardAnimation.SkipMoveAnimation();
    }
    #endregion

    #region Other

    /// <summary>
    /// Is stop processing to send area info update task.
    /// </summary>
    public bool IsStopSendMyPageRefreshTask()
    {
        // True while a join is in progress, or while the last room controller is showing a node
        // error dialog.
        return (_isStopSendMyPageRefreshTask ||
            (RoomConnectControllerInstance != null && RoomConnectControllerInstance.IsExistNodeErrorDialog()));
    }

    /// <summary>
    /// Goto free match.
    /// </summary>
    public void GotoFreeMactch()
    {
        //Delay which stop update and stop card tween animation.
        ShowCardPanelMenu(true);
        // Stops and skips card movement before OnPushFreeMatch, which returns early while
        // IsCardMoving is true.
        CardAnimation.StopMove();
        RestoreCardPanelPosition();

        //Citation omit tween.
        CardAnimation.SkipMoveAnimation();

        //Move directory menu.
        OnPushFreeMatch();
    }

    /// <summary>
    /// Goto rank match.
    /// </summary>
    public void GotoRankMactch()
    {
        //Delay update and stop card tween animation.
        ShowCardPanelMenu(true);
        // Same order as the free match jump, ending in the rank match submenu.
        CardAnimation.StopMove();
        RestoreCardPanelPosition();

        //Cancel tween.
        CardAnimation.SkipMoveAnimation();

        //Move directory menu.
        OnPushRankMatch();
    }

    /// <summary>
    /// Refresh invite status UI.
    /// </summary>
    public void RefreshInviteStatus()
    {
        // Reapplies the room invite state to both invite icons; an offline invite does not force
        // them on here.
        _inviteIconCardPanel.SetActive(Parent.IsEnableRoomInvite);
        _inviteFriendIcon.SetActive(Parent.IsEnableRoomInvite);
    }

    #endregion
}
