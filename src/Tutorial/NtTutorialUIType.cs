namespace Tutorial
{
    /// <summary>
    /// The UI a guidance step shows (ui type column of the tutorial CSV); each names the part the
    /// step creates.
    /// </summary>
    public enum NtTutorialUIType
    {
        None = 0,
        PanelArrow = 1,
        HighLight = 2,
        LeftPortrait = 3,
        LeftPortrait2 = 4,
    }
}
