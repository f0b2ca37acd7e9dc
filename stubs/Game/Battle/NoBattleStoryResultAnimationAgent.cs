// Stand-in for the game's battle engine (not the real engine): the story result screens' animations.
/// <summary>The rewards of a story chapter that has no battle.</summary>
public class NoBattleStoryResultAnimationAgent : StoryResultAnimationAgentBase
{
}
