/*
 * Carries the cleared chapter ID and the optional next chapter ID. ChapterSelectionView builds it
 * only when it detects a fresh clear, and a null next ID means no released next chapter was found.
 */
namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// チャプタークリア時の演出に必要な情報
    /// </summary>
    public class ClearAnimationInfo
    {
        /// <summary>
        /// stoy_chapter_m.xlsに記載してあるチャプターID
        /// </summary>
        public int ClearedChapterId { get; }
        
        /// <summary>
        /// stoy_chapter_m.xlsに記載してあるチャプターID
        /// </summary>
        /// <remarks>
        /// 次のチャプターがストーリーに存在しない場合は null
        /// </remarks>
        public int? NextChapterId { get; }
        
        public ClearAnimationInfo(int clearedChapterId, int? nextChapterId)
        {
            ClearedChapterId = clearedChapterId;
            NextChapterId = nextChapterId;
        }
    }
}
