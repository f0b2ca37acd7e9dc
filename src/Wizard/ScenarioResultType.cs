namespace Wizard
{
    /// <summary>
    /// シナリオの結果. A choice gives its result as the integer value of this enum.
    /// </summary>
    public enum ScenarioResultType
    {
        Success,
        Failure,
        Lose,
        AplitalkScene01,
    }
}
