using System;
using System.Collections;
using UnityEngine;

/// <summary>Coroutines that wait.</summary>
public static class Timer
{
	/// <summary>Waits the seconds, then runs the action.</summary>
	public static IEnumerator DelayMethod(float waitTime, Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}
}
