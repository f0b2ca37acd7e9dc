/*
 * Title bar for the deck selection dialog. It is built from a prefab and attached at the dialog's
 * title label, and that label is then hidden. It shows the dialog title plus a format badge (icon,
 * localized name and tinted decoration) for Rotation, PreRotation, Unlimited and Crossover, and
 * hides the badge for any other format. UpdateFormatObj redraws the badge whenever the dialog
 * reports a format change. The UITable is repositioned after every change so its layout follows
 * the new visibility and text.
 */
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// DeckSelectUIDialog用のタイトルUI
    /// </summary>
    public class DeckSelectUIDialogTitle : MonoBehaviour
    {
        /// <summary>
        /// Decoration tints for each format with a badge, chosen in UpdateFormatObj.
        /// </summary>
        private static readonly Color32 FORMAT_COLOR_ROTATION = new Color32(52, 125, 149, 255);
        private static readonly Color32 FORMAT_COLOR_UNLIMITED = new Color32(125, 60, 37, 255);
        private static readonly Color32 FORMAT_COLOR_PRE_ROTATION = new Color32(23, 111, 40, 255);
        private static readonly Color32 FORMAT_COLOR_CROSSOVER = new Color32(156, 55, 140, 255);

        private const string PATH_DECK_SELECT_UI_DIALOG_TITLE_PREFAB = "UI/DeckList/DeckSelectUI/DeckSelectUIDialogTitle";
        /// <summary>
        /// Sprite names written to _formatIcon for the matching format.
        /// </summary>
        private const string FORMAT_ICON_ROTATION = "icon_rotation_s";
        private const string FORMAT_ICON_UNLIMITED = "icon_unlimited_s";
        private const string FORMAT_ICON_PRE_ROTATION = "icon_prerotation_s";
        private const string FORMAT_ICON_CROSSOVER = "icon_crossover_s";

        /// <summary>
        /// These references are assigned on the prefab; Initialize uses them right after Create
        /// instantiates it.
        /// </summary>
        [SerializeField]
        GameObject _titleUIRoot;
        [SerializeField]
        UILabel _deckListTitleLabel;
        [SerializeField]
        UITable _formatTable;
        [SerializeField]
        UILabel _formatLabel;
        [SerializeField]
        UISprite _formatIcon;
        [SerializeField]
        UISprite _formatDecorationSprite;

        public static DeckSelectUIDialogTitle Create(DialogBase dialog, string titleText, Format defaultFormat)
        {
            GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load(PATH_DECK_SELECT_UI_DIALOG_TITLE_PREFAB)) as GameObject;
            var instance = prefab.GetComponent<DeckSelectUIDialogTitle>();
            instance.Initialize(dialog, titleText, defaultFormat);
            return instance;
        }

        private void Initialize(DialogBase dialog, string titleText, Format defaultFormat)
        {
            _deckListTitleLabel.text = titleText;
            // The custom title root is attached at the dialog's own title label, and that label is
            // then hidden so only this title shows.
            dialog.AttachObjToTitleLabel(_titleUIRoot, Vector3.zero);
            dialog.SetTitleLabelActive(false);
            // Draws the starting badge at once, so the title matches the format the list opens
            // with.
            UpdateFormatObj(defaultFormat);
        }

        public void UpdateFormatObj(Format format)
        {
            // Formats without a case, such as Hof, Windfall or Max, hide the icon, label and
            // decoration together.
            switch (format)
            {
                case Format.Rotation:
                    SetActiveFormatObjs(true);
                    _formatIcon.spriteName = FORMAT_ICON_ROTATION;
                    _formatLabel.text = Data.SystemText.Get("Common_0154");
                    _formatDecorationSprite.color = FORMAT_COLOR_ROTATION;
                    break;
                case Format.PreRotation:
                    SetActiveFormatObjs(true);
                    _formatIcon.spriteName = FORMAT_ICON_PRE_ROTATION;
                    _formatLabel.text = Data.SystemText.Get("Common_0163");
                    _formatDecorationSprite.color = FORMAT_COLOR_PRE_ROTATION;
                    break;
                case Format.Unlimited:
                    SetActiveFormatObjs(true);
                    _formatIcon.spriteName = FORMAT_ICON_UNLIMITED;
                    _formatLabel.text = Data.SystemText.Get("Common_0155");
                    _formatDecorationSprite.color = FORMAT_COLOR_UNLIMITED;
                    break;
                case Format.Crossover:
                    SetActiveFormatObjs(true);
                    _formatIcon.spriteName = FORMAT_ICON_CROSSOVER;
                    _formatLabel.text = Data.SystemText.Get("Common_0166");
                    _formatDecorationSprite.color = FORMAT_COLOR_CROSSOVER;
                    break;
                default:
                    SetActiveFormatObjs(false);
                    break;
            }
            // Runs after every case, including the hidden one, so the table re-lays out its
            // children after their visibility or text changed.
            _formatTable.Reposition();
        }

        private void SetActiveFormatObjs(bool isActive)
        {
            _formatIcon.gameObject.SetActive(isActive);
            _formatLabel.gameObject.SetActive(isActive);
            _formatDecorationSprite.gameObject.SetActive(isActive);
        }



        /// <summary>
        /// Switches the badge to text only: the icon and decoration are hidden, the label shows a
        /// fixed system text, and the title label is forced visible before the table is laid out
        /// again.
        /// </summary>
        public void SetRecommendDeckTitleInfo()
        {
            var systemText = Data.SystemText;
            _formatIcon.gameObject.SetActive(false);
            _formatDecorationSprite.gameObject.SetActive(false);
            _formatLabel.gameObject.SetActive(true);
            _formatLabel.text = systemText.Get("Nt_CardList_002");
            _deckListTitleLabel.gameObject.SetActive(true);
            _formatTable.Reposition();
        }
    }
}
