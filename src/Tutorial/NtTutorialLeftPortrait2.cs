namespace Tutorial
{
    /// <summary>The second style of left portrait.</summary>
    public class NtTutorialLeftPortrait2 : NtToturialRootItem
    {
    }
}
