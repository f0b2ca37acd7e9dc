namespace Wizard.Story
{
    public enum StoryType
    {
        /// <summary>
        /// None comes first, so an unset StoryType is None.
        /// </summary>
        None, // 何もしない（いわゆるstoryTypeなし）
        MainStory, // メインクエスト
        LimitedStory, // ストーリイベント
        EventStory, // ワンダーイベント
    }
}
