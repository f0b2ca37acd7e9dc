namespace Wizard
{
    /// <summary>
    /// Value kinds of the scenario script's arguments.
    /// </summary>
    public static class ScenarioFormat
    {
        /// <summary>表示フラグ (0 非表示, 1 表示).</summary>
        public enum SHOW
        {
            OFF,
            ON,
        }

        /// <summary>立ち絵のレイヤー (話し手が前, 同じグループの他は後ろ).</summary>
        public enum CHARA_LAYER
        {
            FRONT,
            BACK,
        }

        /// <summary>UI表示モード.</summary>
        public enum DISP_UI_TYPE
        {
            通常,
            非表示,
            アニメーション,
            動画,
        }
    }
}
