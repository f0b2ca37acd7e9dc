namespace Tutorial
{
    /// <summary>A portrait on the left with the step's text.</summary>
    public class NtToturialLeftPortart : NtToturialRootItem
    {
    }
}
