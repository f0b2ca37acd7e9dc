namespace Tutorial
{
    /// <summary>Delay type of a guidance step.</summary>
    public enum NtTutorialItemType
    {
        None,
    }
}
