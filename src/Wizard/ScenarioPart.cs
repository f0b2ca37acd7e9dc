namespace Wizard
{
    /// <summary>
    /// シナリオの前半/後半. None until a part is chosen.
    /// </summary>
    public enum ScenarioPart
    {
        None,
        FirstHalf,
        SecondHalf,
    }
}
