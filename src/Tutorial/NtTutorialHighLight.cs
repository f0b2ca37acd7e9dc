namespace Tutorial
{
    /// <summary>A highlight around the guided control.</summary>
    public class NtTutorialHighLight : NtToturialRootItem
    {
    }
}
