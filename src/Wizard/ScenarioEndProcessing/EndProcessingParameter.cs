/*
 * Read-only bundle of facts about how a scenario ended, built once and passed unchanged to each
 * post-scenario step. StoryEndReporter and StoryRewardDisplay both test ScenarioEndType for
 * Retired before they look at ScenarioResult.
 */
using Wizard.Story;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// 終了後処理に必要な情報
    /// </summary>
    public class EndProcessingParameter
    {
        /// <summary>
        /// 選択されたストーリーの情報
        /// </summary>
        public SelectedStoryInfo StoryInfo { get; }
        
        /// <summary>
        /// 戦闘結果画面をスキップしたか
        /// </summary>
        public bool IsSkippedBattleResult { get; }
        
        /// <summary>
        /// シナリオの終了種別
        /// </summary>
        public ScenarioEndType ScenarioEndType { get; }

        /// <summary>
        /// シナリオの結果（リタイアした場合は、この値に関係なく失敗扱いで処理する）
        /// </summary>
        public ScenarioResultType ScenarioResult { get; }

        /// <summary>
        /// Every value is fixed here, so a step cannot change what later steps in the chain see.
        /// </summary>
        public EndProcessingParameter(SelectedStoryInfo storyInfo, bool isSkippedBattleResult, ScenarioEndType scenarioEndType, ScenarioResultType scenarioResult)
        {
            StoryInfo             = storyInfo;
            IsSkippedBattleResult = isSkippedBattleResult;
            ScenarioEndType       = scenarioEndType;
            ScenarioResult        = scenarioResult;
        }
    }
}
