// Stand-in for the game's battle engine (not the real engine): the story result screens' animations.
using System.Collections;

/// <summary>Shows a story's rewards on the result screen; here it only counts the showings.</summary>
public abstract class StoryResultAnimationAgentBase
{
    /// <summary>How many times a story result screen was shown.</summary>
    public static int ShownCount;

    public IEnumerator RunUI(BattleResultUIController controller, object param, bool isStory, bool isSkipBattleResult)
    {
        ShownCount++;
        yield break;
    }
}
