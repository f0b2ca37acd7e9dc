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

	public void OpenWebViewZenvalor(string url, string title = "", Action onOpened = null, Action onClosed = null, int type = 0, Action onError = null)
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

	/// <summary>Closes the web view; the page was handed to the system browser, so nothing stays open.</summary>
	public void DestroyWebView()
	{
		LastUrl = null;
	}
}
