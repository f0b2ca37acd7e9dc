using System;
using System.Collections;

/// <summary>Switches the UI fonts to the downloaded ones, then calls back.</summary>
public static class FontChanger
{
	public static IEnumerator FontChange(Action onFinished)
	{
		yield return null;
		if (onFinished != null) {
			onFinished();
		}
	}
}
