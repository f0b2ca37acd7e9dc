// Stand-in for the game's battle engine (not the real engine): the story result screens' animations.
using System.Collections;
using Wizard;

/// <summary>
/// Shows a story's rewards on the result screen: the chapter's story rewards (when it was not
/// cleared before) and the mission rewards of the last finish report, then waits for the tap that
/// closes the screen. Nothing is animated.
/// </summary>
public abstract class StoryResultAnimationAgentBase
{
    public IEnumerator RunUI(BattleResultUIController controller, object param, bool isStory, bool isSkipBattleResult)
    {
        var storyInfo = Data.SelectedStoryInfo;
        if (storyInfo.ClearStatus != StoryChapterData.ChapterClearStatus.Cleared)
        {
            foreach (var reward in storyInfo.Rewards)
            {
                controller.AddReward(UserGoods.getUserGoodsName((UserGoods.Type)reward.RewardType, reward.RewardId), reward.Num);
            }
        }
        foreach (var reward in Data.StoryFinish.data.AchievedInfo._rewards)
        {
            controller.AddReward(reward.UserGoodsData.Name, reward.num);
        }
        controller.Show();
        while (!controller.IsClosed)
        {
            yield return null;
        }
    }
}
