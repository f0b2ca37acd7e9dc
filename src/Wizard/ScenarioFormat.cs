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
    }
}
