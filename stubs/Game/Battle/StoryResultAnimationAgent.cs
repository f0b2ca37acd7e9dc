// Stand-in for the game's battle engine (not the real engine): the story result screens' animations.
/// <summary>The rewards of a story battle, on its result screen.</summary>
public class StoryResultAnimationAgent : StoryResultAnimationAgentBase
{
}
