/// <summary>The game's alpha tween of its UI parts (an NGUI TweenAlpha).</summary>
public class UITweenAlpha : TweenAlpha
{
}
