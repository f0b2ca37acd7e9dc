using System.Collections.Generic;
using UnityEngine;

/// <summary>Plays the tweens of its children together.</summary>
public class TweenAnimationGroup : MonoBehaviour
{
	public bool IsPlaying { get; private set; }

	public void Play()
	{
		IsPlaying = true;
		foreach (UITweener tween in GetComponentsInChildren<UITweener>()) {
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	/// <summary>The index-th child object of the group.</summary>
	public GameObject GetChildObject(int index)
	{
		return transform.GetChild(index).gameObject;
	}
}
