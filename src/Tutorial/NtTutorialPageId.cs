namespace Tutorial
{
    /// <summary>
    /// The screen a guidance record belongs to (page_type_id of the tutorial CSV); 0 is no page.
    /// </summary>
    public enum NtTutorialPageId
    {
        None = 0,
        BattlePage = 1,
        StoryMainPage = 2,
        GachaPage = 3,
        CopyDialongConfirm = 4,
    }
}
