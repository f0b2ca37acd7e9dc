using UnityEngine;

/// <summary>Fades of UI objects.</summary>
public static class FadeUtility
{
	public const float FADE_TIME = 0.2f;

	/// <summary>Fades obj out, then deactivates it.</summary>
	public static void FadeOutObjectAndNonActive(GameObject obj)
	{
		TweenAlpha tween = TweenAlpha.Begin(obj, FADE_TIME, 0f);
		tween.SetOnFinished(() => obj.SetActive(false));
	}
}
