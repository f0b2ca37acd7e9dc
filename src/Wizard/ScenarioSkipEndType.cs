namespace Wizard
{
    /// <summary>
    /// Where a skip stops: nowhere (None), at the last command, at a choice or at an end mark.
    /// </summary>
    public enum ScenarioSkipEndType
    {
        None,
        Last,
        Choices,
        EndMark,
    }
}
