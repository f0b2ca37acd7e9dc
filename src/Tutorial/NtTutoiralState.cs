namespace Tutorial
{
    /// <summary>State of a guidance step as reported to the server.</summary>
    public enum NtTutoiralState
    {
        None,
        Finished,
    }
}
