using System;
using UnityEngine;

/// <summary>Opens pages in the in-game web view; here the page opens in the system browser.</summary>
public class WebViewHelper
{
	public string LastUrl { get; private set; }

	public void OpenUrl(string url)
	{
		LastUrl = url;
		Application.OpenURL(url);
	}

	public void OpenWebViewZenvalor(string url, string title, Action onOpened, Action onClosed, int type = 0, Action onError = null)
	{
		LastUrl = url;
		Application.OpenURL(url);
		if (onOpened != null) {
			onOpened();
		}
		if (onClosed != null) {
			onClosed();
		}
	}
}
