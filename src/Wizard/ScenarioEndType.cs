namespace Wizard
{
    /// <summary>How a scenario ended: played to its end, retired by the player, or ended by the game.</summary>
    public enum ScenarioEndType
    {
        Normal,
        Retired,
        Forced,
    }
}
