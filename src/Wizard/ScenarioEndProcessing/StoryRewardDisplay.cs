/*
 * Decides whether to show the reward screen after a non-tutorial story and plays it when needed.
 * Stories with a battle show the no-result animation only after a skipped battle result in a
 * second half. Stories without a battle show the no-battle animation unless the player retired or
 * failed. In both cases the screen appears only if a story reward or a mission reward exists.
 */
using System.Collections;
using Wizard.Story;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// 報酬獲得画面表示
    /// </summary>
    public class StoryRewardDisplay : EndProcessingBase
    {
        public override IEnumerator ExecuteCoroutine(EndProcessingParameter param)
        {
            var storyInfo = param.StoryInfo;
            
            // チュートリアルは除外
            if (storyInfo.IsTutorialCategory)
            {
                yield break;
            }

            if (storyInfo.ExistsBattle)
            {
                // The choice depends on whether the chapter contains a battle at all, not on
                // whether this half fought one.
                yield return DisplayCoroutine_ExistsBattle(param);
            }
            else
            {
                yield return DisplayCoroutine_NoBattle(param);
            }
        }

        /// <summary>
        /// 報酬獲得画面表示（この章には戦闘が存在する場合)
        /// </summary>
        IEnumerator DisplayCoroutine_ExistsBattle(EndProcessingParameter param)
        {
            var storyInfo = param.StoryInfo;
            
            // 戦闘結果画面をスキップした後半の戦闘以外は除外
            if (!(param.IsSkippedBattleResult && storyInfo.IsDoBattle && storyInfo.IsSecondHalf))
            {
                yield break;
            }
            
            // ストーリー報酬かミッション報酬が存在するなら報酬表示
            if (HasStoryReward(storyInfo) || HasMissionReward())
            {
                // The decide sound plays before the animation agent runs, and the coroutine waits
                // until RunUI finishes.
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
                yield return new NoResultStoryResultAnimationAgent().RunUI(new BattleResultUIController(), null, true, true);
            }
        }

        /// <summary>
        /// 報酬獲得画面表示（この章には戦闘が存在しない場合)
        /// </summary>
        IEnumerator DisplayCoroutine_NoBattle(EndProcessingParameter param)
        {
            // リタイアしたか、失敗した場合は除外
            if (param.ScenarioEndType == ScenarioEndType.Retired || param.ScenarioResult == ScenarioResultType.Failure)
            {
                yield break;
            }
            
            // ストーリー報酬かミッション報酬が存在するなら報酬表示
            if (HasStoryReward(param.StoryInfo) || HasMissionReward())
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
                yield return new NoBattleStoryResultAnimationAgent().RunUI(new BattleResultUIController(), null, true, false);
            }
        }

        /// <summary>
        /// ストーリー報酬が存在するか
        /// </summary>
        static bool HasStoryReward(SelectedStoryInfo storyInfo)
        {
            // A chapter that is already Cleared gives no story reward again, even when its Rewards
            // array is not empty.
            return storyInfo.ClearStatus != StoryChapterData.ChapterClearStatus.Cleared && storyInfo.Rewards.Length != 0;
        }

        static bool HasMissionReward()
        {
            // True when the finish data lists at least one achieved mission reward.
            return Data.StoryFinish.data.AchievedInfo._rewards.Count > 0;
        }
    }
}
