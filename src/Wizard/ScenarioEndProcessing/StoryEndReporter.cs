/*
 * Sends the story-finished report to the server, except for tutorial stories and for second halves
 * that contain a battle. A retire or a failure is reported as a failure. A success is reported
 * only when the story has no battle, or when its battle was skipped and this is the second half.
 * Any other ending, such as a successful first half that leads into a battle, sends nothing. The
 * coroutine waits for the request, so steps after it in the controller's list start only once the
 * report has succeeded.
 */
using System.Collections;
using static Cute.Toolbox;
using Wizard.Story;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// 章クリア報告
    /// </summary>
    public class StoryEndReporter : EndProcessingBase
    {
        public override IEnumerator ExecuteCoroutine(EndProcessingParameter param)
        {
            var storyInfo = param.StoryInfo;
            
            // チュートリアルは除外
            if (storyInfo.IsTutorialCategory)
            {
                yield break;
            }
            
            // 戦闘を行う後半の場合はクリア報告しない
            if (storyInfo.IsDoBattle && storyInfo.IsSecondHalf)
            {
                yield break;
            }

            // リタイアしたか、結果が失敗
            if (param.ScenarioEndType == ScenarioEndType.Retired || param.ScenarioResult == ScenarioResultType.Failure)
            {
                // Retired is checked first, so a retire is reported as a failure even when
                // ScenarioResult says Success.
                yield return ReportCoroutine(storyInfo, ScenarioResultType.Failure);
            }
            // リタイアせずかつ、戦闘がないか戦闘スキップもした
            else if (!storyInfo.ExistsBattle || (storyInfo.IsSkipBattle && storyInfo.IsSecondHalf))
            {
                yield return ReportCoroutine(storyInfo, ScenarioResultType.Success);
            }
        }

        /// <summary>
        /// クリア報告
        /// </summary>
        /// <param name="storyInfo">選択された章の情報</param>
        /// <param name="result">シナリオの結果</param>
        IEnumerator ReportCoroutine(SelectedStoryInfo storyInfo, ScenarioResultType result)
        {
            // ストーリーの結果を報告する
            bool isSuccess = result == ScenarioResultType.Success;

            Cute.BaseTask task = GetReportTask(storyInfo, isSuccess);

            // Connect starts the request, and the loop below then polls it every frame. The
            // coroutine returns only after IsResultSuccess becomes true; until then it keeps the
            // whole post-scenario chain waiting.
            yield return NetworkManager.Connect(task);
            
            while (!task.IsResultSuccess)
            {
                yield return null;
            }
        }
        
        /// <summary>
        /// クリア報告を行うタスクを取得
        /// </summary>
        static Cute.BaseTask GetReportTask(SelectedStoryInfo storyInfo, bool isSuccess)
        {
            // 全章クリアか、章クリアかにより呼ぶプロトコルを変える
            if (storyInfo.SubChapterId == StoryChapterData.SUB_CHAPTER_ALL)
            {
                // SUB_CHAPTER_ALL picks the report for all sub-chapters at once. Any other
                // sub-chapter ID sends the single-chapter report.
                return GetAllSubChaptersReportTask(storyInfo, isSuccess);
            }
            return GetChapterReportTask(storyInfo, isSuccess);
        }

        /// <summary>
        /// 章クリア結果報告タスクを取得
        /// </summary>
        static StoryFinishTask GetChapterReportTask(SelectedStoryInfo storyInfo, bool isSuccess)
        {
            var task = new StoryFinishTask(storyInfo);
            // The single-chapter report always uses the no-battle parameters, because battle
            // results never arrive through this path.
            task.SetParameterNoBattle(isSuccess);
            return task;
        }
        
        /// <summary>
        /// 全章クリア結果報告タスクを取得
        /// </summary>
        static StoryAllFinishTask GetAllSubChaptersReportTask(SelectedStoryInfo storyInfo, bool isSuccess)
        {
            // For this report the success flag goes straight into the constructor instead of a
            // separate setter.
            return new StoryAllFinishTask(storyInfo, isSuccess);
        }
    }
}
