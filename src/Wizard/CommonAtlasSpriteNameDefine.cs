/*
 * Holds sprite names for lookup in the shared atlas: small format icons, result orbs, carousel
 * page markers, small blue and green buttons, and pill tabs. Because these are const strings, C#
 * bakes their values into each calling assembly at compile time. Renaming a sprite in the atlas
 * therefore means updating the matching constant and rebuilding every user.
 */
namespace Wizard
{
    public static class CommonAtlasSpriteNameDefine
    {
        public const string TWOPICK_TICKET_ICON = "icon_2pick_s";
        public const string ROTATION_SMALL_ICON = "icon_rotation_s";
        public const string UNLIMITED_SMALL_ICON = "icon_unlimited_s";
        public const string SEALED_SMALL_ICON = "icon_sealed_s";
        public const string TWOPICK_SMALL_ICON = "icon_2pick";
        public const string PRE_ROTATION_SMALL_ICON = "icon_prerotation_s"; //プレローテ
        public const string CROSSOVER_SMALL_ICON = "icon_crossover_s";

        public const string ORB_EMPTY = "orb_empty";
        public const string ORB_WIN = "orb_win";
        public const string ORB_LOSE = "orb_lose";
        public const string PAGE_OFF_ICON = "carousel_marker_off";
        public const string PAGE_ON_ICON = "carousel_marker_on";
        /// <summary>
        /// Button and tab names come in off/on pairs that differ only in their suffix, one pair per
        /// visual state.
        /// </summary>
        public const string COMMON_SMALL_BLUE_BUTTON_OFF = "btn_common_02_s_off";
        public const string COMMON_SMALL_BLUE_BUTTON_ON = "btn_common_02_s_on";
        public const string COMMON_SMALL_GREEN_BUTTON_OFF = "btn_common_03_s_off";
        public const string COMMON_SMALL_GREEN_BUTTON_ON = "btn_common_03_s_on";

        public const string PILL_TAB_LEFT_ON = "pilltab_02_left_on";
        public const string PILL_TAB_LEFT_OFF = "pilltab_02_left_off";
 
        public const string PILL_TAB_RIGHT_ON = "pilltab_02_right_on";
        public const string PILL_TAB_RIGHT_OFF = "pilltab_02_right_off";
    }

}
