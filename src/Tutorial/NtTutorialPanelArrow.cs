namespace Tutorial
{
    /// <summary>An arrow pointing at the guided control.</summary>
    public class NtTutorialPanelArrow : NtToturialRootItem
    {
    }
}
