/*
 * Drives a deck detail panel. Init stores the deck, its list UI and an optional convention deck
 * list, fills in the name, leader skin, sleeve, cost curve, class level and win statistics, and
 * wires the buttons. Each edit to the name, skin or sleeve opens an input or selection dialog and
 * sends a network task, picking the convention variant when a convention deck list is present. On
 * success it saves the deck as last edited, reloads the deck list if one was given, and refreshes
 * the view both at once and again from the reload callback. Loaded asset paths are kept in lists
 * so Final and OnDestroy can release them.
 */
using Cute;
using Zenvalor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.DeckCardEdit;
using Wizard.UI.Dialog.ImageSelection;

namespace Wizard
{
    /// <summary>
    /// デッキ詳細（EL版タブの詳細）
    /// </summary>
    public class NtDeckDetailDialog : MonoBehaviour
    {
        [SerializeField]
        private UILabel _deckNameLabel;

        [SerializeField]
        private UIButton _deckNameEditButton;

        [SerializeField]
        private UIButton _deckCodeCreateButton;

        [SerializeField]
        private UITexture _skinTexture;

        [SerializeField]
        private ClassInfoParts _skinInfo;

        [SerializeField]
        private UIButton _skinChangeButton;

        /// <summary>
        /// Every texture in this array gets the same sleeve in UpdateSleeveTexture.
        /// </summary>
        [SerializeField]
        private UITexture[] _sleeveTextureList;

        [SerializeField]
        private UIButton _sleeveChangeButton;

        /// <summary>
        /// Set up in Init with the format's card master id, then refreshed with the deck's card
        /// ids.
        /// </summary>
        [SerializeField]
        private CostCurveUI _costCurve;

        /// <summary>
        /// Added as a child and filled with items by CreateSkinSelectionMain.
        /// </summary>
        [SerializeField]
        private ImageSelection _skinSelectionPrefab;

        [SerializeField]
        private FilteringSleeveSelection _sleeveSelectPrefab;

        /// <summary>
        /// Cloned afresh each time CreateSleeveSelectionDialog runs.
        /// </summary>
        [SerializeField]
        private NtSleeveSelection _sleeveSelectOriginal;

        /// <summary>
        /// Cloned into SkinSelectList each time the skin dialog opens.
        /// </summary>
        [SerializeField]
        private NtSkinSelectList _skinSelectOriginal;

        /// <summary>
        /// Marks "random skin" as the current or selected skin id. It is compared against the
        /// selection list's CurSkinID and written to CurUseSkinID after a random update.
        /// </summary>
        public static int NT_SKIN_SELECTED_RANDOM_KEY = -1;

        /// <summary>
        /// Holds the most recently opened skin list. The success handlers update it only while it
        /// is non-null.
        /// </summary>
        private NtSkinSelectList SkinSelectList;

        [SerializeField]
        private UIButton _deckShareButton;

        /// <summary>
        /// Instantiated once per share to any channel other than the friend channel, to build the
        /// shared image.
        /// </summary>
        [SerializeField]
        private NtShareDeckUI m_ShareDeckUIPrefab;

        /// <summary>
        /// Shown only while the deck's skin is random; UpdateSkin sets this.
        /// </summary>
        [SerializeField]
        private UISprite _skinRandomIcon;

        private const int DECKNAME_EDIT_DIALOG_DEPTH = 400;

        private const int DECKCODE_COPY_DIALOG_DEPTH = 400;

        private const int SKIN_SELECTION_DIALOG_DEPTH = 400;

        private const int SLEEVE_SELECTION_DIALOG_DEPTH = 400;

        private const int SKIN_RANDOM_SELECT_DIALOG_DEPTH = 600;

        /// <summary>
        /// Key of the random entry added in CreateSkinSelectionMain; the default entry uses key
        /// "0".
        /// </summary>
        private const string SKIN_SELECTED_RANDOM_KEY = "skin_random";

        /// <summary>
        /// May be null. The success handlers then skip the deck list reload and refresh only from
        /// the local deck.
        /// </summary>
        private DeckListUI _deckListUI = null;

        private DeckData _deck = null;

        private ImageSelection _skinSelection = null;

        /// <summary>
        /// Skin id whose base texture is loaded. UpdateSkin skips reloading when the new id matches
        /// it. Because it starts at 0, the first call loads any non-zero skin.
        /// </summary>
        private int _currentSkinId = 0;

        /// <summary>
        /// Path of the loaded base skin asset. It is released when the skin changes and in Final.
        /// </summary>
        private string _currentSkinPath = null;

        /// <summary>
        /// When non-null, name, skin and sleeve changes use the convention update tasks instead of
        /// the normal ones.
        /// </summary>
        private ConventionDeckList _conventionDeckList;

        private List<ClassCharacterMasterData> _usableSkinList = null;

        /// <summary>
        /// Thumbnail paths recorded by CreateSkinSelectionMain and released together in Final.
        /// </summary>
        private List<string> _loadSkinPathList = new List<string>();

        /// <summary>
        /// Sleeve texture paths already loaded. LoadSleeveTexture skips them, and OnDestroy
        /// releases them.
        /// </summary>
        private List<string> _loadedSleeveTexturePath = new List<string>();

        /// <summary>
        /// Holds the class level icon path. UpdateCharLevel releases and replaces it, and OnDestroy
        /// releases it again.
        /// </summary>
        private List<string> m_ntLoadedTexturePath = new List<string>();

        [SerializeField]
        private UIButton m_helpButton;

        //統計
        [SerializeField]
        private UIButton m_statisticsButton;

        /// <summary>
        /// Index 0 shows total wins/matches, 1 the total win rate, 2 ranked wins/matches and 3 the
        /// ranked win rate.
        /// </summary>
        [SerializeField]
        private UILabel[] m_statisticsLabels;

        [SerializeField]
        private UITexture m_rankIconTexture;

        [SerializeField]
        private UITexture m_charIconTexture;

        [SerializeField]
        private UIProgressBar m_gaugeBar;

        [SerializeField]
        private UILabel m_gaugeLabel;

        [SerializeField]
        private UILabel m_classLvLabel;

        [SerializeField]
        private UIButton m_delectButton;

        [SerializeField]
        private UIButton m_editButton;

        [SerializeField]
        private UIButton m_viewerButton;

        [SerializeField]
        private UIButton m_allStatisticsButton;

        [SerializeField]
        private UILabel m_winRateLabel;

        /// <summary>
        /// Shown while the statistics panel is hidden, and the other way round; see
        /// OnClickStatisticsButton.
        /// </summary>
        [SerializeField]
        private UIPanel m_deckInfoPanel;

        [SerializeField]
        private UIPanel m_statisticsPanel;

        /// <summary>
        /// Skins in this list have their texture placed lower in UpdateSkin: y of -70 instead of
        /// -36.
        /// </summary>
        private List<int> m_tallSkinIds = new List<int>
        {
            105,
            107,
        };

        public DeckData Deck
        {
            get
            {
                return this._deck;
            }
        }

        /// <summary>
        /// ダイアログ初期化
        /// </summary>
        public void Init(DeckListUI deckListUI, DeckData deck, ConventionDeckList conventionDeckList)
        {
            // These fields must be set before the Update calls below, since all of them read
            // _deck.
            this._deckListUI = deckListUI;
            this._deck = deck;
            this._conventionDeckList = conventionDeckList;

            this.UpdateDeckName();
            this.UpdateSkin();
            this.UpdateSleeveTexture();

            //コスト分布
            var fm = FormatBehaviorManager.Create(deck.Format, conventionDeckList);
            _costCurve.Initialize(fm.CardMasterId);
            _costCurve.Refresh(this._deck.GetCardIdList().ToArray());

            //デッキコード作成ボタン
            bool completed_deck = this._deck.GetDeckIsComplete();
            // An incomplete deck greys out both code creation and sharing. Visibility of the share
            // button is decided separately at the end of Init.
            UIManager.SetObjectToGrey(this._deckCodeCreateButton.gameObject, !completed_deck, null, true);

            //デッキ共有
            UIManager.SetObjectToGrey(this._deckShareButton.gameObject, !completed_deck, null, true);

            //UI触りに行くイベント系処理
            UIEventListener.Get(this._deckNameEditButton.gameObject).onClick = this.OnClickDeckNameEditButton;
            UIEventListener.Get(this._deckCodeCreateButton.gameObject).onClick = this.OnClickDeckCodeCreateButton;
            UIEventListener.Get(this._deckShareButton.gameObject).onClick = this.OnClickDeckShareButton;
            UIEventListener.Get(this._skinChangeButton.gameObject).onClick = this.OnClickSkinChangeButton;
            UIEventListener.Get(this._sleeveChangeButton.gameObject).onClick = this.OnClickSleeveChangeButton;

            //スリーブ画像ロード
            List<long> list_sleeve = new List<long>() { Cute.Toolbox.ResourcesManager.GetExistingSleeveId(this._deck.GetDeckSleeveID()) };
            this.LoadSleeveTexture(list_sleeve);

            //統計
            UIEventListener.Get(this.m_helpButton.gameObject).onClick = this.OnClickHelpButton;
            UIEventListener.Get(this.m_statisticsButton.gameObject).onClick = this.OnClickStatisticsButton;
            UIEventListener.Get(this.m_allStatisticsButton.gameObject).onClick = this.OnClickAllStatisticsButton;

            // These fill the statistics labels and class level; UpdateStatistics also hides the
            // statistics panel.
            this.UpdateCharLevel();
            this.UpdateStatistics();

            // Init always ends on the deck info panel, with the statistics panel hidden.
            this.m_deckInfoPanel.gameObject.SetActive(true);
            this.m_statisticsPanel.gameObject.SetActive(false);

            //デッキシェア条件
            MonoUtils.SetActive(this._deckShareButton, OpenFlagMgr.IsEnabled(OpenFlagType.FRIEND_MSG_CARD_SHARE_FLAG));
        }

        /// <summary>
        /// デッキ更新
        /// </summary>
        /// <param name="deck"></param>
        public void SetDeck(DeckData deck)
        {
            // Only swaps the reference and redraws nothing. Callers must refresh the view
            // afterwards; UpdateDeckName is the only public refresher.
            this._deck = deck;
        }

        /// <summary>
        /// デッキID取得
        /// </summary>
        /// <returns></returns>
        public int GetDeckId()
        {
            return this._deck.GetDeckID();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Final()
        {
            // Releases the base skin asset and the skin thumbnails. Sleeve and level icon textures
            // are released in OnDestroy instead.
            if (this._currentSkinPath != null)
            {
                Cute.Toolbox.ResourcesManager.RemoveAsset(this._currentSkinPath);
                this._currentSkinPath = null;
            }
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(this._loadSkinPathList);
            this._loadSkinPathList.Clear();
        }

        /// <summary>
        /// デッキ名編集ボタンを押下
        /// </summary>
        /// <param name="g"></param>
        public void OnClickDeckNameEditButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            string oldDeckName = this._deck.GetDeckName();
            SystemText systemText = Data.SystemText;

            // The 24 passed here matches the maximum length shown in labels[3].
            DialogBase dialog = InputDialog.Create(30, 24, UIInput.KeyboardType.Default);
            dialog.SetTitleLabel(systemText.Get("Card_0011"));
            // In this dialog, label 0 holds the input text, label 2 the caption and label 3 the
            // length hint.
            UILabel[] labels = dialog.InputAreaObjs.labels;
            dialog.onPushButton1 = delegate
            {
                string text = labels[0].text;
                
                // If the review check fails, the input is cleared and a notice dialog is shown.
                // Nothing is sent, and the input dialog's handler simply returns.
                if (!EnvSDK.instance.ReviewNickname(text, null, 8))
                {
                    //チェック
                    labels[0].text = string.Empty;

                    DialogBase dialogBase = UIManager.GetInstance().CreateDialogClose(false);
                    dialogBase.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                    dialogBase.SetTitleLabel(Data.SystemText.Get("Nt_ChangeName_001"));
                    dialogBase.SetText(Data.SystemText.Get("Nt_ChangeName_002"), false);
                    dialogBase.SetTextAlignment(NGUIText.Alignment.Center);
                    dialogBase.SetSize(DialogBase.Size.S);
                    dialogBase.SetPanelDepth(400, false);
                    return;
                }

                // An unchanged name sends no request and shows no success dialog.
                if (oldDeckName != text)
                {

                    // The convention task uses the deck's own id. The normal task below uses
                    // DeckCardEditUI.CurrentDeckId and the deck's format.
                    if (this._conventionDeckList != null)
                    {
                        DeckConventionNameUpdateTask deckConventionNameUpdateTask = new DeckConventionNameUpdateTask();
                        deckConventionNameUpdateTask.SetParameter(this._deck.GetDeckID(), text, this._conventionDeckList);
                        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckConventionNameUpdateTask, this.OnSuccessDeckNameUpdate, null, null, true, false, true, true));
                    }
                    else
                    {
                        int deck_id = DeckCardEditUI.CurrentDeckId;
                        DeckNameUpdateTask deckNameUpdateTask = new DeckNameUpdateTask();
                        deckNameUpdateTask.SetParameter(deck_id, text, this._deck.Format);
                        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckNameUpdateTask, this.OnSuccessDeckNameUpdate, null, null, true, false, true, true));
                    }
                }
            };
            dialog.SetPanelDepth(400, false);
            labels[0].text = oldDeckName;

            //デッキ名入力
            labels[2].text = systemText.Get("Card_0012");

            //最大24文字です
            labels[3].text = systemText.Get("Common_0401", new string[]
            {
                24.ToString()
            });
        }

        /// <summary>
        /// デッキ名更新成功
        /// </summary>
        /// <param name="code">通信結果コード</param>
        private void OnSuccessDeckNameUpdate(NetworkTask.ResultCode code)
        {
            // The result code is ignored. The success dialog comes first, then the deck is saved
            // as last edited, and then the name label is refreshed.
            SystemText text = Data.SystemText;

            DialogBase dialogBase = UIManager.GetInstance().CreateDialogClose(false);
            dialogBase.SetTitleLabel(text.Get("Dia_DeckEdit_003_Title"));
            //デッキ名を更新しました
            dialogBase.SetText(text.Get("Card_0014"), false);
            dialogBase.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dialogBase.SetPanelDepth(400, false);

            // 編集デッキを保存する
            this.SaveLastEditDeck();

            // The name is refreshed twice: from the reloaded deck when the list reload finishes,
            // and at once from _deck just below.
            if (this._deckListUI != null)
            {
                this._deckListUI.ReloadDeckList(true, delegate (DeckData _tempDeck)
                {
                    DeckCardEditUI.CurrentDeckName = _tempDeck.GetDeckName();
                    this.UpdateDeckName();
                });
            }

            DeckCardEditUI.CurrentDeckName = this._deck.GetDeckName();
            this.UpdateDeckName();
        }

        /// <summary>
        /// デッキ名を更新する
        /// </summary>
        public void UpdateDeckName()
        {
            this._deckNameLabel.text = this._deck.GetDeckName();
        }

        /// <summary>
        /// デッキシェアボタンを押下
        /// </summary>
        /// <param name="g"></param>
        private void OnClickDeckShareButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            //デッキシェア用QRコードを作成
            NgShareParams shareParams = new NgShareParams();
            // The QR payload is the deck's class id, deck type and card id array, in that order.
            shareParams.mQrType = Zenvalor.QRCodeMgr.QRType.DeckEdit;
            shareParams.isNeedToFriendBtn = true;

            // The class id and card id list are captured here for use in the channel callback
            // below.
            int clan = this._deck.GetDeckClassID();
            List<int> PlayerDataIds = this._deck.GetCardIdList();

            shareParams.qrCodeUrlParams = new object[]
            {
                clan,
                this._deck.GetDeckType(),
                PlayerDataIds.ToArray()
            };
            shareParams.mWaterPrint = ShareConst.ShareWaterPrint.None;
            shareParams.ShareConfigId = NgShareConfigTextId.CardList;
            // Runs for the channel the user picks. The friend channel sends a text share code, and
            // every other channel shares a rendered deck image.
            shareParams.mOnManualShareing = (ShareConst.ShareChannel channel) =>
            {

                if (channel != ShareConst.ShareChannel.NT_SHARE_TYPE_TOFRIEND)
                {
                    // The share UI is kept inactive while it loads, then passed as the replacement
                    // background object for the share.
                    NtShareDeckUI m_ShareDeckUI = Instantiate(m_ShareDeckUIPrefab);
                    m_ShareDeckUI.gameObject.SetActive(false);
                    // The skin shown in the image comes from the class's character data, not from
                    // the deck's chosen skin.
                    int skin_id = GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(clan, true).skin_id;

                    // Win rate is an integer percent that truncates: 7 wins in 12 matches gives
                    // 700/12 = 58. With no matches it is 0.
                    m_ShareDeckUI.Init(this._deck.GetDeckName(),
                    clan,
                    skin_id,
                    PlayerDataIds.ToArray(),
                    this._deck.GetTotalMatchCount() > 0 ? this._deck.GetTotalWin() * 100 / this._deck.GetTotalMatchCount() : 0,
                    this._deck.GetDeckType(),
                    40,
                    FormatBehaviorManager.Create(this._deck.Format, this._conventionDeckList).CardMasterId);

                    //加载好资源进行分享
                    m_ShareDeckUI.LoadResources(() =>
                    {
                        NgShareMgr.getInstance().ShareReplaceBgObj(
                       channel,
                       m_ShareDeckUI.gameObject,
                       shareParams
                       );
                    });
                }
                else
                {
                    //发送给mob好友
                    int[] cardId = _deck.GetCardIdList().ToArray();

                    // The long code is built from the class id and card ids.
                    string numberCode = NtDeckLongCode.ConvToLongCode(_deck.GetDeckClassID(), 1, cardId, 10);

                    //从prefab中加载
                    NtHandleFriendDialog fDialog = Instantiate(Cute.Toolbox.ResourcesManager.LoadObject<NtHandleFriendDialog>("UI/NtHandleFriendDialog", false, false));

                    DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
                    dialog.SetTitleLabel(Data.SystemText.Get("Nt_Friend_048"));
                    dialog.SetObj(fDialog.gameObject);
                    dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                    dialog.SetButtonText(Data.SystemText.Get("Common_0008"), null, null, null);
                    dialog.SetSize(DialogBase.Size.M);
                    // Depth 1000 puts this friend dialog above the depth-400 dialogs used
                    // elsewhere in this class.
                    dialog.SetPanelDepth(1000, false);

                    fDialog.Init();

                    // The share string is the integer format value, the long code and the deck
                    // name, joined by '#'.
                    fDialog.SetShareCardInfoString((int)_deck.Format + "#" + numberCode + "#" + _deck.GetDeckName());
                }
            };

            NgShareDialogMgr.getInstance().ShowShareDialog(shareParams);
        }

        /// <summary>
        /// デッキコード作成ボタンを押下
        /// </summary>
        /// <param name="g"></param>
        private void OnClickDeckCodeCreateButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            // This loading indicator is closed in LoadQRCodeTexture, after the code request
            // completes.
            UIManager.GetInstance().createInSceneCenterLoading(false, false, true, null);
            int[] DeckIdArray = this._deck.GetCardIdList().ToArray();
            int DeckClanID = this._deck.GetDeckClassID();
            int subClanId = this._deck.GetDeckSubClassID();
            // Deck type is 1, or 3 when the sub class id is anything other than 10. The same test
            // picks the request overload below.
            int deckType = 1;
            if (subClanId != 10)
            {
                deckType = 3;
            }

            // The parent dialog is closed first. For this reason the network request and QR
            // loading below are started on UIManager rather than on this component.
            transform.parent.GetComponent<DialogBase>().Close();
            string qrCodeId = Zenvalor.QRCodeMgr.GenerateFromDeckEdit(DeckClanID, deckType, DeckIdArray, (bool result, string filePath) =>
            {
                // On failure an empty path is stored, which makes LoadQRCodeTexture skip the image
                // and show the code alone.
                Data.GenerateDeckCode.deck_qr_path = result ? filePath : "";

                // The sub class id is read again here and sent only when it is not 10. Otherwise
                // the overload without a sub class is used.
                if (this._deck.GetDeckSubClassID() != 10)
                {
                    int deckSubClanId = this._deck.GetDeckSubClassID();
                    GenerateDeckCodeTask generateDeckCodeTask = new GenerateDeckCodeTask();
                    generateDeckCodeTask.SetParameter(DeckClanID, deckSubClanId, GenerateDeckCodeTask.SubmitDeckType.NORMAL, DeckIdArray, null);
                    UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(generateDeckCodeTask, new System.Action<NetworkTask.ResultCode>(OnGenerateDeckCode), new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed), new System.Action<int>(BaseTask.OnFailedErrorCode), false, false, true, true));
                }
                else
                {
                    GenerateDeckCodeTask generateDeckCodeTask = new GenerateDeckCodeTask();
                    generateDeckCodeTask.SetParameter(DeckClanID, GenerateDeckCodeTask.SubmitDeckType.NORMAL, DeckIdArray, null);
                    UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(generateDeckCodeTask, new System.Action<NetworkTask.ResultCode>(OnGenerateDeckCode), new System.Action<NetworkTask.ResultCode>(BaseTask.OnRequestFailed), new System.Action<int>(BaseTask.OnFailedErrorCode), false, false, true, true));
                }

            }, Zenvalor.QRCodeMgr.QRLogType.CreateDeck, subClanId);

            // The returned id is split on '=' and the second part kept. For "a=XYZ" that is "XYZ",
            // stored with the class ids and deck name on UIManager.
            if (!string.IsNullOrEmpty(qrCodeId))
            {
                UIManager.GetInstance().ntCopyClanId = DeckClanID;
                UIManager.GetInstance().ntCopySubClanId = _deck.GetDeckSubClassID();
                string[] ary = qrCodeId.Split(new char[] { '=' });
                UIManager.GetInstance().ntCopyQRCode = ary[1];
                UIManager.GetInstance().ntCopyDeckName = _deck.GetDeckName();
            }
        }

        /// <summary>
        /// デッキコード作成成功
        /// </summary>
        /// <param name="code">通信結果コード</param>
        private void OnSuccessCreateDeckCode(NetworkTask.ResultCode code)
        {
            // The code is read from the shared response data. The first button copies it to the
            // clipboard and confirms with a second dialog.
            string deckCode = Data.GenerateDeckCode.deck_code;

            SystemText text = Data.SystemText;

            DialogBase dialogBase = UIManager.GetInstance().CreateDialogClose(false);
            dialogBase.SetPanelDepth(400, false);

            dialogBase.SetTitleLabel(text.Get("Card_0120"));

            //デッキコード%s%を発行しました。コピーしてブラウザやメールなどに貼り付けて共有できます。
            dialogBase.SetText(text.Get("Card_0128", new string[]
            {
                deckCode
            }), false);

            dialogBase.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
            dialogBase.SetButtonText(text.Get("Card_0133"), text.Get("Common_0008"), null, null);
            dialogBase.onPushButton1 = delegate
            {
                //コードをコピー
                NativePluginWrapper.SetStringToClipboard(deckCode);
                //コピーしました。

                DialogBase dialog = UIManager.GetInstance().CreateConfirmationDialog(text.Get("Card_0132", new string[]
                {
                    deckCode
                }), "", null, "");
                dialog.SetPanelDepth(400, false);
            };
        }

        /// <summary>
        /// スキンチェンジボタンを押下
        /// </summary>
        /// <param name="g"></param>
        private void OnClickSkinChangeButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            this.OpenSkinSelectionDialog();
        }

        private void OpenSkinSelectionDialog()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            // Each open makes a new list instance, and the success handlers update whichever
            // instance SkinSelectList holds at that time.
            SkinSelectList = Instantiate(_skinSelectOriginal);
            // A random deck passes the sentinel so the list marks the random entry as current.
            // Otherwise it passes the raw skin id.
            int curSkinId = this._deck.IsSkinRandom ? NT_SKIN_SELECTED_RANDOM_KEY : this._deck.GetRawSkinId();

            UIManager.GetInstance().CreateDeckSkinSelect(this._deck, SkinSelectList, this._deck.GetDeckClassID(), curSkinId,
                () =>
            {

                // The confirm callback compares the selection with the deck's state and sends an
                // update only when they differ.
                int intSelectedKey = SkinSelectList.CurSkinID;

                if (intSelectedKey == NT_SKIN_SELECTED_RANDOM_KEY)
                {
                    // No request is sent if the deck is already random with the same list.
                    // SequenceEqual is order-sensitive, so [3,5] against [5,3] still sends one.
                    if (!(this._deck.IsSkinRandom && this._deck.SelectRandomSkinIdList.SequenceEqual(SkinSelectList.selectRandomSkinIdList)))
                    {
                        //ランダムスキン選択
                        DeckRandomLeaderSkinUpdateTask deckRandomLeaderSkinUpdateTask = new DeckRandomLeaderSkinUpdateTask();
                        deckRandomLeaderSkinUpdateTask.SetParameter(this._deck.Format, this._deck.GetDeckID(), SkinSelectList.selectRandomSkinIdList.ToArray());
                        // The result code is ignored. The skin id picked by the task and the
                        // selected list are passed on to OnSuccessChangeRandomSkin.
                        StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckRandomLeaderSkinUpdateTask, (resultcode) => OnSuccessChangeRandomSkin(deckRandomLeaderSkinUpdateTask.SelectedSkinId, SkinSelectList.selectRandomSkinIdList)));
                    }
                }
                else
                {
                    // A random deck counts as the sentinel, so choosing any fixed skin for it
                    // always differs and sends a request.
                    int cur_skin_id = this._deck.IsSkinRandom ? NT_SKIN_SELECTED_RANDOM_KEY : this._deck.GetRawSkinId();
                    if (cur_skin_id != intSelectedKey)
                    {
                        if (this._conventionDeckList != null)
                        {
                            DeckConventionLeaderSkinUpdateTask deckConventionLeaderSkinUpdateTask = new DeckConventionLeaderSkinUpdateTask();
                            deckConventionLeaderSkinUpdateTask.SetParameter(this._deck.GetDeckID(), intSelectedKey, this._conventionDeckList);
                            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckConventionLeaderSkinUpdateTask, (resultcode) => OnSuccessChangeSkin(resultcode, intSelectedKey)));
                        }
                        else
                        {
                            DeckLeaderSkinUpdateTask deckLeaderSkinUpdateTask = new DeckLeaderSkinUpdateTask();
                            deckLeaderSkinUpdateTask.SetParameter(this._deck.GetDeckID(), intSelectedKey, this._deck.Format);
                            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckLeaderSkinUpdateTask, (resultcode) => OnSuccessChangeSkin(resultcode, intSelectedKey)));
                        }
                    }
                }

            });
        }

        /// <summary>
        /// スキン選択メインを生成
        /// </summary>
        private void CreateSkinSelectionMain()
        {
            // Builds the image selection with a default entry, a random entry and then one entry
            // per owned skin.
            ResourcesManager resMgr = Cute.Toolbox.ResourcesManager;
            ResourcesManager.AssetLoadPathType assetLoadType = ResourcesManager.AssetLoadPathType.ClassCharaSkinThumbnail;
            SystemText text = Data.SystemText;

            this._skinSelection = NGUITools.AddChild(gameObject, this._skinSelectionPrefab.gameObject).GetComponent<ImageSelection>();
            this._skinSelection.gameObject.SetActive(false);
            this._skinSelection.Create(400);

            //デフォルトスキン（未所持）
            this._skinSelection.AddItem(0.ToString(), null, true, null, null, null, true, string.Empty, new string[]
            {
                text.Get("Profile_0017"),
                text.Get("Card_0182")
            }, null, null);

            this._skinSelection.AddItem(SKIN_SELECTED_RANDOM_KEY, null, true, null, null, null, true, string.Empty, new string[]
            {
                text.Get("Card_0256"),
                text.Get("Card_0257")
            }, null, () => { });

            //所持スキン
            int classId = this._deck.GetDeckClassID();
            // Keeps skins that are usable and acquired and that belong to this class or are marked
            // usable by all classes.
            this._usableSkinList = Data.Master.ClassCharacterList.Where(x => x.is_usable && x.IsAcquired && (x.class_id == classId || x.all)).ToList();
            for (int i = 0; i < this._usableSkinList.Count; i++)
            {
                ClassCharacterMasterData charaPrm = this._usableSkinList[i];
                // The path built with true goes to the item for display. The one built with false
                // is recorded so Final can release it.
                string path = resMgr.GetAssetTypePath(charaPrm.skin_id.ToString(), assetLoadType, true);
                // Each item reads and clears the new flag through the captured character record.
                this._skinSelection.AddItem(charaPrm.skin_id.ToString(), null, true, () => charaPrm.IsNew, null, path, false, charaPrm.chara_name, null, () => charaPrm.UnsetNew(), null);
                this._loadSkinPathList.Add(resMgr.GetAssetTypePath(charaPrm.skin_id.ToString(), assetLoadType, false));
            }
        }

        /// <summary>
        /// スキン変更成功
        /// </summary>
        /// <param name="code">通信結果コード</param>
        private void OnSuccessChangeSkin(NetworkTask.ResultCode code, int curUseSkinID)
        {
            // Sets the local deck to the fixed skin before refreshing, so UpdateSkin below sees
            // the new id. The result code is ignored.
            this.SaveLastEditDeck();
            _deck.IsSkinRandom = false;
            _deck.SetSkinId(curUseSkinID);

            // The reload callback refreshes the skin again and sets CurUseSkinID from the reloaded
            // state. SkinChangeUpdate therefore fires twice when a list UI exists.
            if (this._deckListUI != null)
            {
                //表示用に最新デッキに更新
                this._deckListUI.ReloadDeckList(true, delegate (DeckData _tempDeck)
                {
                    this.UpdateSkin();
                    if (SkinSelectList != null)
                    {
                        SkinSelectList.CurUseSkinID = _deck.GetRawSkinId();
                    }
                    EventDispatcher.TriggerEvent(EventName.SkinChangeUpdate);
                });
            }
            this.UpdateSkin();
            if (SkinSelectList != null)
            {
                SkinSelectList.CurUseSkinID = curUseSkinID;
            }
            EventDispatcher.TriggerEvent(EventName.SkinChangeUpdate);
        }

        /// <summary>
        /// スキン変更成功
        /// </summary>
        private void OnSuccessChangeRandomSkin(int skinId, List<int> skinRandomIdList)
        {


            // Stores the server-picked skin, the random flag and the chosen list on the local deck
            // before any refresh reads them.
            _deck.SetSkinId(skinId);
            _deck.IsSkinRandom = true;
            _deck.SelectRandomSkinIdList = skinRandomIdList;

            if (SkinSelectList != null)
            {
                SkinSelectList.setDeckData(_deck);
            }

            this.SaveLastEditDeck();

            // As in OnSuccessChangeSkin, the view is refreshed and the event fired once now and
            // once more after the reload.
            if (this._deckListUI != null)
            {
                //表示用に最新デッキに更新
                this._deckListUI.ReloadDeckList(true, delegate (DeckData _tempDeck)
                {
                    this.UpdateSkin();
                    if (SkinSelectList != null)
                    {
                        SkinSelectList.CurUseSkinID = NT_SKIN_SELECTED_RANDOM_KEY;
                    }

                    if (SkinSelectList != null)
                    {
                        SkinSelectList.setDeckData(_deck);
                    }
                    
                    EventDispatcher.TriggerEvent(EventName.SkinChangeUpdate);
                });
            }
            this.UpdateSkin();

            if (SkinSelectList != null)
            {
                SkinSelectList.CurUseSkinID = NT_SKIN_SELECTED_RANDOM_KEY;
            }
            EventDispatcher.TriggerEvent(EventName.SkinChangeUpdate);
        }

        /// <summary>
        /// スキンを更新
        /// </summary>
        private void UpdateSkin()
        {
            // Compares the deck's current skin with the loaded one to decide whether the texture
            // must change.
            int current_skin_id = this._currentSkinId;
            int new_skin_id = this._deck.GetSkinId(false);
            //ランダムスキンアイコンの表示
            this._skinRandomIcon.gameObject.SetActive(_deck.IsSkinRandom);

            // 男性/女性が選ばれていた場合は決め打ち 
            ClassCharacterMasterData prm = GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(new_skin_id);
            // For skins flagged all, class_id is set to the deck's class. This step and the random
            // icon update run even when the early return below skips the texture reload.
            if (prm.all)
            {
                prm.class_id = this._deck.GetDeckClassID();
            }

            if (new_skin_id == current_skin_id)
            {
                return;
            }

            // The previous base skin asset is released before its path is replaced, so only one
            // base skin stays loaded at a time.
            ResourcesManager resMgr = Cute.Toolbox.ResourcesManager;
            if (this._currentSkinPath != null)
            {
                resMgr.RemoveAsset(this._currentSkinPath);
            }
            ResourcesManager.AssetLoadPathType skinLoadType = ResourcesManager.AssetLoadPathType.ClassCharaBase;
            this._currentSkinId = new_skin_id;
            this._currentSkinPath = resMgr.GetAssetTypePath(new_skin_id.ToString(), skinLoadType, false);

            // ジョブ情報の更新
            this._skinInfo.InitBySkinId(new_skin_id, this._deck.GetDeckClassID());

            // スキンロード
            UIManager uiMgr = UIManager.GetInstance();
            if (uiMgr != null)
            {
                uiMgr.createInSceneCenterLoading(false, false, true, null);
            }
            // The texture is cleared so the previous skin is not shown while the new one loads.
            this._skinTexture.mainTexture = null;
            StartCoroutine(resMgr.LoadAssetGroupAsync(new List<string> { this._currentSkinPath }, () =>
            {
                if (uiMgr != null)
                {
                    uiMgr.closeInSceneCenterLoading(true, false);
                }
                bool bool_tall_skin = this.m_tallSkinIds.IndexOf(new_skin_id) != -1;

                // Tall skins sit at y -70 and all others at y -36, with the same x of -31.
                this._skinTexture.transform.localPosition = bool_tall_skin ? new Vector3(-31, -70, 0) : new Vector3(-31, -36, 0);

                this._skinTexture.mainTexture = resMgr.LoadObject(resMgr.GetAssetTypePath(new_skin_id.ToString(), skinLoadType, true)) as Texture;
            }, true));
        }

        /// <summary>
        /// スリーブ選択ボタンを押下
        /// </summary>
        /// <param name="obj">押下したボタンオブジェクト</param>
        private void OnClickSleeveChangeButton(GameObject obj)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            // This loading indicator is closed in CreateSleeveSelectionDialog.
            UIManager.GetInstance().createInSceneCenterLoading(false, false, true, null);

            //获取在asset bundle中存在的sleeve_id
            NtGlowSleeveListTask ntGlowSleeveListTask = new NtGlowSleeveListTask();
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(ntGlowSleeveListTask, (r) =>
            {

                // Loads every acquired sleeve, then opens the selection dialog half a second later
                // through Invoke.
                LoadSleeveTexture(Data.Master.SleeveMgr.GetAcquiredList().ConvertAll(data => data.sleeve_id), () =>
                {
                    //先delay一下再显示，否则老的列表可能还没消除
                    Invoke("CreateSleeveSelectionDialog", 0.5f);
                });


            }, null, null, true, false, true, true));
        }

        /// <summary>
        /// Loads only sleeve paths not already in the cache and records them on completion. For ids
        /// [5, 8] with 5 cached, only 8's path is loaded.
        /// </summary>
        private void LoadSleeveTexture(List<long> sleeveIDs, Action onFinish = null)
        {
            List<string> loadPathList = new List<string>();
            for (int i = 0; i < sleeveIDs.Count; ++i)
            {
                string path = Cute.Toolbox.ResourcesManager.GetAssetTypePath(sleeveIDs[i].ToString(), ResourcesManager.AssetLoadPathType.SleeveTexture, false);
                if (!_loadedSleeveTexturePath.Contains(path))
                {
                    loadPathList.Add(path);
                }
                Sleeve data = Data.Master.SleeveMgr.Get(sleeveIDs[i]);
                // Premium sleeves add extra paths through the card manager. These are added even
                // when the base path is already cached.
                if (data.IsPremiumSleeve)
                {

                    ToolboxGame.UIManager.getUIBase_CardManager().AddPremireSleevePath(ref loadPathList, data);
                }
            }

            // With nothing to load, onFinish runs at once without a coroutine.
            if (loadPathList.Count <= 0)
            {
                onFinish.Call();
                return;
            }
            StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(loadPathList, () =>
            {
                _loadedSleeveTexturePath.AddRange(loadPathList);
                onFinish.Call();

            }, true));
        }



        /// <summary>
        /// スリーブ選択ダイアログを生成
        /// </summary>
        private void CreateSleeveSelectionDialog()
        {
            UIManager.GetInstance().closeInSceneCenterLoading(true, true);
            // oldSleeveId is updated inside the callback after each change, so picking the same
            // sleeve again sends nothing.
            long oldSleeveId = Cute.Toolbox.ResourcesManager.GetExistingSleeveId(this._deck.GetDeckSleeveID());
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetSize(DialogBase.Size.L);
            dialog.SetTitleLabel(string.Empty);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);

            NtSleeveSelection sleeveSelect = Instantiate(_sleeveSelectOriginal);

            dialog.SetObj(sleeveSelect.gameObject);
            NGUITools.SetLayer(sleeveSelect.gameObject, dialog.gameObject.layer);
            // The callback sends the sleeve update, picking the convention task when a convention
            // list is present.
            sleeveSelect.Init(oldSleeveId, () =>
            {
                long sleeveId = sleeveSelect.nowSelectSleeveId;
                if (oldSleeveId == sleeveId)
                {
                    return;
                }

                int id = this._deck.GetDeckID();
                if (this._conventionDeckList != null)
                {
                    oldSleeveId = sleeveId;
                    DeckConventionUpdateSleeveTask deckConventionUpdateSleeveTask = new DeckConventionUpdateSleeveTask();
                    deckConventionUpdateSleeveTask.SetParameter(id, sleeveId, this._conventionDeckList);
                    base.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckConventionUpdateSleeveTask, this.OnSuccessChangeSleeve, null, null, true, false, true, true));
                }
                else
                {
                    oldSleeveId = sleeveId;
                    DeckUpdateSleeveTask deckUpdateSleeveTask = new DeckUpdateSleeveTask();
                    deckUpdateSleeveTask.SetParameter(id, sleeveId, this._deck.Format);
                    this.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(deckUpdateSleeveTask, new System.Action<NetworkTask.ResultCode>(OnSuccessChangeSleeve), null, null, true, false, true, true));
                }
            });

            // The depth is set before ResortDepth so the selection can reorder against it. The
            // layer is applied again after the resort.
            dialog.SetPanelDepth(400, false);

            sleeveSelect.ResortDepth(dialog);

            NGUITools.SetLayer(sleeveSelect.gameObject, dialog.gameObject.layer);
        }


        /// <summary>
        /// スリーブ変更成功
        /// </summary>
        /// <param name="code">通信結果コード</param>
        private void OnSuccessChangeSleeve(NetworkTask.ResultCode code)
        {
            // Flags the my page card display for a reload, saves the deck as last edited, and
            // refreshes the sleeve now and after the list reload.
            MyPageMenu.SetEnableReloadCard();
            this.SaveLastEditDeck();
            if (this._deckListUI != null)
            {
                this._deckListUI.ReloadDeckList(true, delegate (DeckData _tempDeck)
                {
                    this.UpdateSleeveTexture();
                });
            }
            this.UpdateSleeveTexture();
        }


        /// <summary>
        /// スリーブ画像を更新
        /// </summary>
        private void UpdateSleeveTexture()
        {
            // Uses the same GetExistingSleeveId lookup as Init, and applies one sleeve to every
            // texture in the list.
            Sleeve sleeveData = Data.Master.SleeveMgr.Get(Cute.Toolbox.ResourcesManager.GetExistingSleeveId(this._deck.GetDeckSleeveID()));
            for (int i = 0; i < this._sleeveTextureList.Length; ++i)
            {
                ToolboxGame.UIManager.getUIBase_CardManager().SetSleeveTexture(this._sleeveTextureList[i], sleeveData.sleeve_id);
            }
        }

        /// <summary>
        /// 最後に編集したデッキを保存する
        /// </summary>
        private void SaveLastEditDeck()
        {
            DeckListUtility.SaveLastSelectDeck(this._deck.GetDeckID(), false, false, this._deck.Format);
        }

        /// <summary>
        /// Releases the cached sleeve textures and the class level icon. Assets held for the skin
        /// are released in Final.
        /// </summary>
        private void OnDestroy()
        {
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedSleeveTexturePath);
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(m_ntLoadedTexturePath);
        }

        private void UpdateStatistics()
        {
            this.m_statisticsPanel.gameObject.SetActive(false);

            SystemText text = Data.SystemText;

            // With no matches, a fallback text replaces both figures. Rates use integer division,
            // so 2 wins of 3 shows "66%".
            this.m_statisticsLabels[0].text = this._deck.GetTotalMatchCount() > 0 ? this._deck.GetTotalWin().ToString() + "/" + this._deck.GetTotalMatchCount().ToString() : text.Get("Nt_DeckEdit_021");
            this.m_statisticsLabels[1].text = this._deck.GetTotalMatchCount() > 0 ? (this._deck.GetTotalWin() * 100 / this._deck.GetTotalMatchCount()).ToString() + "%" : text.Get("Nt_DeckEdit_021");

            this.m_statisticsLabels[2].text = this._deck.GetRankMatchCount() > 0 ? this._deck.GetRankWin().ToString() + "/" + this._deck.GetRankMatchCount().ToString() : text.Get("Nt_DeckEdit_021");
            this.m_statisticsLabels[3].text = this._deck.GetRankMatchCount() > 0 ? (this._deck.GetRankWin() * 100 / this._deck.GetRankMatchCount()).ToString() + "%" : text.Get("Nt_DeckEdit_021");

            // The summary label repeats the total win rate from label 1.
            this.m_winRateLabel.text = m_statisticsLabels[1].text;

            // The crossover format loads its rank icon through CrossoverLoadTextrue. Other formats
            // attach the rank texture directly.
            if (Data.CurrentFormat == Format.Crossover)
            {
                CrossoverLoadTextrue();
            }
            else
            {
                PlayerStaticData.AttachUserRankTexture(this.m_rankIconTexture, PlayerStaticData.RankTexSize.S);
            }

            // The all-statistics button is always hidden here, even though Init wires its handler.
            MonoUtils.SetActive(this.m_allStatisticsButton, false);
        }

        /// <summary>
        /// The crossover rank is formatted as two digits, so rank 7 becomes "07". The icon is
        /// loaded and then assigned to the rank texture.
        /// </summary>
        public void CrossoverLoadTextrue()
        {
            List<string> loadPath = new List<string>();
            loadPath.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(PlayerStaticData.UserRank(Format.Crossover).ToString("00"), ResourcesManager.AssetLoadPathType.RankIcon_S, false));

            Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupSync(loadPath, () =>
            {
                //ロード完了後処理
                var texture = Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath(PlayerStaticData.UserRank(Format.Crossover).ToString("00"), ResourcesManager.AssetLoadPathType.RankIcon_S, true)) as Texture;
                this.m_rankIconTexture.mainTexture = texture;
            });
        }

        /// <summary>
        /// Fills the level, the experience needed and the gauge ratio from the class's experience
        /// data.
        /// </summary>
        private void UpdateCharLevel()
        {
            CharacterExps exp = CharacterExps.GetClassCharacterExps(this._deck.GetDeckClassID());

            this.m_gaugeLabel.text = exp.ExpRequiredInLvUp.ToString();
            this.m_gaugeBar.value = exp.ExpRatioInCurrentLv;
            this.m_classLvLabel.text = exp.ClassLv.ToString();

            var resMgr = Cute.Toolbox.ResourcesManager;
            // The previous icon path is released before a new one-item list replaces it, so
            // repeated calls do not pile up loaded icons.
            resMgr.RemoveAssetGroup(m_ntLoadedTexturePath);
            m_ntLoadedTexturePath.Clear();
            this.m_ntLoadedTexturePath = new List<string>()
            {
                resMgr.GetAssetTypePath(this._deck.GetDeckClassID().ToString("00"), ResourcesManager.AssetLoadPathType.ClassCharaIconLevel, false)
            };
            StartCoroutine(resMgr.LoadAssetGroupAsync(m_ntLoadedTexturePath, () =>
            {

                // The class id is formatted as two digits in both the load path and the display
                // path.
                this.m_charIconTexture.mainTexture = resMgr.LoadObject<Texture>(resMgr.GetAssetTypePath(this._deck.GetDeckClassID().ToString("00"), ResourcesManager.AssetLoadPathType.ClassCharaIconLevel, true));
            }, true));
        }


        public void UpdateDialogButton(bool isEditableDeck, bool isDefaultDeck, Action editAction, Action delectAction, Action viewerAction)
        {
            // Edit and delete are greyed out when the deck is not editable or is a default deck.
            // The non-short-circuit | evaluates both operands.
            UIManager.SetObjectToGrey(this.m_editButton.gameObject, !isEditableDeck | isDefaultDeck, null, true);
            UIManager.SetObjectToGrey(this.m_delectButton.gameObject, !isEditableDeck | isDefaultDeck, null, true);

            // Edit and delete handlers are assigned only for editable decks. A default deck that
            // is editable gets handlers even though its buttons are greyed.
            if (isEditableDeck)
            {
                UIEventListener.Get(this.m_editButton.gameObject).onClick = (g) =>
                {
                    editAction.Call();
                };

                UIEventListener.Get(this.m_delectButton.gameObject).onClick = (g) =>
                {
                    delectAction.Call();
                };
            }

            // The viewer button is wired whatever the deck's state.
            UIEventListener.Get(this.m_viewerButton.gameObject).onClick = (g) =>
            {
                viewerAction.Call();
            };
        }

        private void OnClickHelpButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            // The help address is read from system text and opened in the web view.
            string assetTypePath = Data.SystemText.Get("Nt_Url_001");
            UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor((string)assetTypePath, "", null, null, 0, null);
        }

        private void OnClickStatisticsButton(GameObject g)
        {
            // flag is true when the statistics panel is not active. The click then plays the open
            // sound and swaps to the statistics panel, and the next click swaps back.
            bool flag = !this.m_statisticsPanel.isActiveAndEnabled;
            if (flag)
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_OPEN);
            }
            else
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_CLOSE);
            }
            this.m_deckInfoPanel.gameObject.SetActive(!flag);
            this.m_statisticsPanel.gameObject.SetActive(flag);
        }

        private void OnClickAllStatisticsButton(GameObject g)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
            UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(Data.SystemText.Get("Nt_Url_012"), null, null, null, 0, null);
        }

        /// <summary>
        /// The result code is ignored. QR loading runs on UIManager, since the dialog holding this
        /// component was closed when code creation began.
        /// </summary>
        private void OnGenerateDeckCode(NetworkTask.ResultCode error)
        {
            UIManager.GetInstance().StartCoroutine(LoadQRCodeTexture());
        }

        /// <summary>
        /// Reads the QR image from the stored local file path. An empty path or a load error leaves
        /// the texture null, and the dialog shows the code alone.
        /// </summary>
        private IEnumerator LoadQRCodeTexture()
        {
            Texture2D qr_code = null;

            // QRコードが生成されていたらそれも取る
            string qr_code_path = Data.GenerateDeckCode.deck_qr_path;
            if (!string.IsNullOrEmpty(qr_code_path))
            {
                // QRコードの取得（WWW使用）
                string url = "file:///" + qr_code_path;
                using (WWW www = new WWW(url))
                {
                    yield return www;

                    // エラーが無ければテクスチャを持っておく
                    if (www != null && string.IsNullOrEmpty(www.error))
                    {
                        qr_code = www.texture;
                    }
                }
            }

            // ロード終了
            UIManager.GetInstance().closeInSceneCenterLoading(true, false);

            // ダイアログ作成
            string deck_code = Data.GenerateDeckCode.deck_code;
            UIManager.GetInstance().CreateDeckQRCodeDialog(deck_code, qr_code);
        }
    }
}
