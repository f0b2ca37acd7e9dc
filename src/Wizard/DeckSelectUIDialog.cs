/*
 * Builds a deck-selection dialog whose deck list can be filtered by format, and swaps the shown
 * list when a format tab is clicked. The static Create first settles the starting format, using
 * saved preferences, the Other category, or the first group holding a deck with cards. It converts
 * that format to a FormatChangeUI category, runs the private constructor, and only then attaches
 * the format tabs, because the tabs' click handler uses the _deckSelectUI and _deckGroupListData
 * the constructor sets. Formats and categories are translated through one static table, where the
 * Other category stands for several formats whose deck groups are joined into one list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Cute;

namespace Wizard
{
    public class DeckSelectUIDialog
    {
        public DialogBase Dialog { get; private set; }

        /// <summary>
        /// Chooses which format tabs appear: SingleFormat builds none, and each other value decides
        /// the category passed to FormatChangeUI.Create as the last tab category in
        /// CreateFormatChangeUI.
        /// </summary>
        public enum eFormatChangeUIType
        {
            SingleFormat,
            NormalFormatOnly,
            WithPrerotation,
            WithCrossover,
            UseOtherCategory,
        };

        private const string PATH_DECK_LIST_PREFAB = "UI/DeckList/DeckSelectUI/DeckSelectUI";
        private DeckSelectUIDialogTitle _deckSelectDialogTitleUI;
        private DeckGroupListData _deckGroupListData;
        private bool _isVisibleCreateNew;
        private DeckSelectUI _deckSelectUI;

        /// <summary>
        /// Offset of the format tabs relative to the dialog's title label; the Vector3 converts
        /// implicitly to a Vector2, dropping its zero z.
        /// </summary>
        private static readonly Vector2 FORMAT_CHANGE_UI_POSITION = new Vector3(-508, 10);

        // FormatCategoryOtherに属するformatのリスト
        private static readonly Format[] OTHER_CATEGORY_FORMATS = { Format.Crossover, Format.PreRotation, Format.Max };

        /// <summary>
        /// formatCategoryからformatへの対応表
        /// </summary>
        private static readonly Dictionary<FormatChangeUI.FormatCategory, Format> FORMAT_CATEGORY_TO_FORMAT
            = new Dictionary<FormatChangeUI.FormatCategory, Format>()
            {
                { FormatChangeUI.FormatCategory.Rotation, Format.Rotation },
                { FormatChangeUI.FormatCategory.Unlimited, Format.Unlimited },
                { FormatChangeUI.FormatCategory.PreRotation, Format.PreRotation },
                { FormatChangeUI.FormatCategory.Crossover, Format.Crossover },
                { FormatChangeUI.FormatCategory.Other, Format.Max },
                { FormatChangeUI.FormatCategory.Hof, Format.Hof },
                { FormatChangeUI.FormatCategory.Windfall, Format.Windfall }
            };

        /// <summary>
        /// デッキセレクトUI(DialogBase)を生成
        /// </summary>
        public static DeckSelectUIDialog Create(string dialogTitle, DeckGroupListData deckGroupListData, Format defaultFormat, eFormatChangeUIType formatChangeUIType, bool isVisibleCreateNew, Action<DialogBase, DeckData> OnSelectDeck, DeckSelectUI.InitOptions initOptions = null, bool isCopyState = false, bool isDefaultDeckSetHide_ = false)
        {
            // The default decks are left out of the list when hidden.
            if (isDefaultDeckSetHide_)
            {
                // A new DeckGroupListData is built from the filtered groups and the local variable
                // is reassigned, so the object the caller passed in is not modified by this step.
                deckGroupListData = new DeckGroupListData(deckGroupListData.DeckGroupList.Where(x => x.AttributeType != DeckAttributeType.DefaultDeck).ToList());
            }

            // フォーマットは、直近の使用フォーマットを使う
            if (defaultFormat == Format.All)
            {
                // Format.All acts as no preference here: the last used format saved in preferences
                // is read back and cast to Format.
                defaultFormat = (Format)PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT);
            }

            // 「その他」ボタンを表示している場合、「その他」に属するフォーマットでのバトルだった場合に限り「その他」を選択(表示)する
            if (formatChangeUIType == eFormatChangeUIType.UseOtherCategory && IsIncludeInOtherCategory(defaultFormat))
            {
                // Format.Max is the value the Other category maps to in FORMAT_CATEGORY_TO_FORMAT.
                // It stays selected when the last battle used a trial or defence deck, or when
                // none of the Other formats has decks.
                defaultFormat = Format.Max;

                // ただし、前回バトルで体験/防御デッキを選択していた場合はその限りではない(最優先で選択状態にする)
                bool isLastBattleTrial = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.LAST_BATTLE_IS_TRIALDECK);
                bool isLastBattleDef = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.LAST_BATTLE_IS_DEFDECK);
                if (!isLastBattleTrial && !isLastBattleDef)
                {
                    // Picks the first Other format, in the order Crossover, PreRotation, Max, that
                    // has decks. For example, if the last format was Crossover but only
                    // PreRotation decks exist, defaultFormat becomes PreRotation.
                    foreach (var format in OTHER_CATEGORY_FORMATS)
                    {
                        if (deckGroupListData.IsExistDeckListByFormat(format))
                        {
                            defaultFormat = format;
                            break;
                        }
                    }
                }
            }

            // もし、対戦中のデッキタイプでデッキが存在しない場合、空じゃないデッキがある最初のタイプにデフォルト値にする
            if ((formatChangeUIType != eFormatChangeUIType.SingleFormat) && (!deckGroupListData.IsExistDeckListByFormat(defaultFormat)))
            {
                // Scans groups in list order for one with at least one deck that has cards. If
                // there is none, the format falls back to the Format enum's default value. This
                // runs after the Other step, so a Max choice with no decks is replaced here too.
                var firstAvailableDeckGroup = deckGroupListData.DeckGroupList
                    .FirstOrDefault(deckGroup => deckGroup.DeckDataList.Any(deck => !deck.IsNoCard()));
                defaultFormat = firstAvailableDeckGroup != null ? firstAvailableDeckGroup.DeckFormat : default(Format);
            }

            // formatからformatCategoryに変換
            var formatCategory = GetFormatCategoryByFormat(defaultFormat, formatChangeUIType == eFormatChangeUIType.UseOtherCategory);

            // CtorでUI作るのは、MVCでいうところのCVで作るのはちょっと違うかなと思ったので以下のように書いて回避
            // Dialogを作るには、デッキリストを渡してDialogを作る必要がある
            var instance = new DeckSelectUIDialog(dialogTitle, deckGroupListData, defaultFormat, formatCategory, formatChangeUIType, isVisibleCreateNew, OnSelectDeck, initOptions, isCopyState);
            // Must come after the constructor: the tab click handler OnClickChangeFormatBtn reads
            // _deckSelectUI and _deckGroupListData, which are set there.
            instance.CreateFormatChangeUI(formatCategory, formatChangeUIType); // formatChangeUIType == eFormatChangeUIType.SingleFormatのとき、以下の処理で何もしなくなる ボタンUIが表示されない
            return instance;
        }

        /// <summary>
        /// デッキセレクトUI(DialogBase)を生成
        /// </summary>
        private DeckSelectUIDialog(string dialogTitle, DeckGroupListData deckGroupListData, Format format, FormatChangeUI.FormatCategory formatCategory, eFormatChangeUIType formatChangeUIType, bool isVisibleCreateNew, Action<DialogBase, DeckData> OnSelectDeck, DeckSelectUI.InitOptions initOptions, bool isCopyState = false)
        {
            // Kept so that OnClickChangeFormatBtn rebuilds the view with the same create-new
            // setting used at first display.
            _isVisibleCreateNew = isVisibleCreateNew;
            _deckGroupListData = deckGroupListData;

            // The dialog is created hidden (SetActive(false) below) and only becomes visible in
            // the ready callback passed to Initialize.
            Dialog = UIManager.GetInstance().CreateDialogClose(isUsePositionForChildDialog: false);
            Dialog.SetTitleLabel(dialogTitle);
            Dialog.SetSize(DialogBase.Size.CardEditSize);
            Dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
            Dialog.SetActive(false);

            // The title UI is attached to the dialog here; its format badge is later refreshed by
            // the format-changed callback given to Initialize.
            _deckSelectDialogTitleUI = DeckSelectUIDialogTitle.Create(Dialog, dialogTitle, format);
            var list = GetDeckGroupList(formatCategory);
            // The deck list prefab is instantiated and kept inactive until the ready callback
            // turns it on.
            GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load(PATH_DECK_LIST_PREFAB)) as GameObject;
            _deckSelectUI = prefab.GetComponent<DeckSelectUI>();
            _deckSelectUI.gameObject.SetActive(false);
            // Initialize receives three callbacks in this order: deck selected (forwarded with the
            // dialog to OnSelectDeck), format changed (redraws the title badge), and ready (shows
            // the dialog and the list).
            _deckSelectUI.Initialize(list, format, isVisibleCreateNew,
                (DeckData deck) =>
                {
                    OnSelectDeck.Call(Dialog, deck);
                },
                (Format changeFormat) =>
                {
                    _deckSelectDialogTitleUI.UpdateFormatObj(changeFormat);
                },
                () =>
                {
                    Dialog.SetActive(true);   // for fix bug ( ダイアログが再生いけなくなってしまうバグ )
                    _deckSelectUI.gameObject.SetActive(true);
                }, initOptions, _deckSelectDialogTitleUI);
            Dialog.SetObj(_deckSelectUI.gameObject);
            _deckSelectUI.gameObject.GetComponent<UIPanel>().alpha = 1;
            // isCopyDialog is a static field on DeckSelectUI. The value set here is shared by
            // every instance until another dialog sets it again.
            DeckSelectUI.isCopyDialog = isCopyState;
        }

        /// <summary>
        /// 閉じるボタンが押されたとき以外で、このダイアログを閉じる(カードを選択したとき)
        /// </summary>
        public void Close()
        {
            if (Dialog != null)
            {
                Dialog.Close();
            }
        }

        /// <summary>
        /// バトルタイプに合ったタイトルを取得
        /// </summary>
        public static string GetTitleByBattleType(DataMgr.BattleType battleType)
        {
            // Battle types without their own text, including TwoPick, Story, Practice,
            // TwoPickBackdraft and any unlisted type, return an empty title.
            string title = string.Empty;
            switch (battleType)
            {
                case DataMgr.BattleType.FreeBattle:
                    title = Data.SystemText.Get("Battle_0005");
                    break;
                case DataMgr.BattleType.RankBattle:
                    title = Data.SystemText.Get("Battle_0006");
                    break;
                case DataMgr.BattleType.RoomBattle:
                case DataMgr.BattleType.RoomTwoPick:
                    title = Data.SystemText.Get("Battle_0007");
                    break;
                case DataMgr.BattleType.ColosseumNormal:
                case DataMgr.BattleType.ColosseumHof:
                    title = Data.SystemText.Get("Battle_0488");
                    break;
                case DataMgr.BattleType.TwoPick:
                case DataMgr.BattleType.Story:
                case DataMgr.BattleType.Practice:
                case DataMgr.BattleType.TwoPickBackdraft:
                default:
                    break;
            }
            return title;
        }

        /// <summary>
        /// デッキビューの表示を更新
        /// </summary>
        public void UpdateAllDeckUICurrentPage()
        {
            _deckSelectUI.UpdateAllDeckUICurrentPage();
        }

        /// <summary>
        /// 対戦不可能なデッキが存在することを示すテキストを表示
        /// </summary>
        public void ShowCautionText(string cautionText)
        {
            _deckSelectUI.ShowCautionText(cautionText);
        }

        /// <summary>
        /// パネルの深度を設定する
        /// </summary>
        public void SetPanelDepth(int depth)
        {
            Dialog.SetPanelDepth(depth);
            // The deck list panel is set one depth above the dialog so it draws over the dialog's
            // panel. For example, depth 10 gives the dialog 10 and the list 11.
            _deckSelectUI.GetComponent<UIPanel>().depth = depth + 1;
        }

        private void CreateFormatChangeUI(FormatChangeUI.FormatCategory defaultFormatCategory, eFormatChangeUIType formatChangeUIType)
        {
            // With SingleFormat no tabs are built, so the list stays on the format chosen in
            // Create.
            if (formatChangeUIType == eFormatChangeUIType.SingleFormat)
            {
                return;
            }

            // Invalid is the starting value and is what NormalFormatOnly passes as the last tab
            // category.
            FormatChangeUI.FormatCategory lastFormatCategory = FormatChangeUI.FormatCategory.Invalid;
            switch (formatChangeUIType)
            {
                case eFormatChangeUIType.NormalFormatOnly:
                    lastFormatCategory = FormatChangeUI.FormatCategory.Invalid;
                    break;
                case eFormatChangeUIType.UseOtherCategory:
                    lastFormatCategory = FormatChangeUI.FormatCategory.Other;
                    break;
                case eFormatChangeUIType.WithPrerotation:
                    lastFormatCategory = FormatChangeUI.FormatCategory.PreRotation;
                    break;
                case eFormatChangeUIType.WithCrossover:
                    lastFormatCategory = FormatChangeUI.FormatCategory.Crossover;
                    break;
            }

            // The tabs start on the category resolved in Create, and each click is reported to
            // OnClickChangeFormatBtn.
            var formatChangeUI = FormatChangeUI.Create(defaultFormatCategory, lastFormatCategory, OnClickChangeFormatBtn);
            Dialog.AttachObjToTitleLabel(formatChangeUI.gameObject, FORMAT_CHANGE_UI_POSITION);
        }

        /// <summary>
        /// フォーマット変更ボタンのクリックイベント
        /// </summary>
        private void OnClickChangeFormatBtn(FormatChangeUI.FormatCategory formatCategory)
        {
            // The list is hidden while UpdateDeckView rebuilds it and shown again from its
            // completion callback. Clicking Other passes Format.Max as the format.
            var format = GetFormatByFormatCategory(formatCategory);
            _deckSelectUI.gameObject.SetActive(false);
            var list = GetDeckGroupList(formatCategory);
            _deckSelectUI.UpdateDeckView(list, format, _isVisibleCreateNew, () => { _deckSelectUI.gameObject.SetActive(true); });
        }

        private List<DeckGroup> GetDeckGroupList(FormatChangeUI.FormatCategory formatCategory)
        {
            var list = new List<DeckGroup>();
            // Other joins the deck groups of Crossover, PreRotation and Max, in that order, into
            // one list; any other category reads the groups of its single mapped format.
            if (formatCategory == FormatChangeUI.FormatCategory.Other)
            {
                foreach (var format in OTHER_CATEGORY_FORMATS)
                {
                    list.AddRange(_deckGroupListData.SelectDeckGroupList(format));
                }
            }
            else
            {
                var format = GetFormatByFormatCategory(formatCategory);
                list.AddRange(_deckGroupListData.SelectDeckGroupList(format));
            }
            return list;
        }

        private static Format GetFormatByFormatCategory(FormatChangeUI.FormatCategory formatCategory)
        {
            // Throws KeyNotFoundException for any category not in the table, such as Invalid.
            return FORMAT_CATEGORY_TO_FORMAT[formatCategory];
        }

        private static FormatChangeUI.FormatCategory GetFormatCategoryByFormat(Format format, bool useOtherCategory)
        {
            // When the Other tab is in use, its member formats map to Other before the table
            // lookup. For example, Crossover gives Other instead of Crossover.
            if (useOtherCategory && IsIncludeInOtherCategory(format))
            {
                return FormatChangeUI.FormatCategory.Other;
            }

            FormatChangeUI.FormatCategory formatCategory = FormatChangeUI.FormatCategory.Invalid;
            // Reverse lookup by value. A format not among the table's values yields Invalid, and
            // Max yields Other even when useOtherCategory is false.
            foreach (KeyValuePair<FormatChangeUI.FormatCategory, Format> keyValue in FORMAT_CATEGORY_TO_FORMAT)
            {
                if (keyValue.Value == format)
                {
                    formatCategory = keyValue.Key;
                    break;
                }
            }
            return formatCategory;
        }

        private static bool IsIncludeInOtherCategory(Format format)
        {
            return OTHER_CATEGORY_FORMATS.Any(f => f == format);
        }
    }
}
