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

	/// <summary>Opens url in a dialog titled title; the page itself opens in the system browser.</summary>
	public DialogBase OpenWebViewZenvalor(string url, string title = "", Action onOpened = null, Action onClosed = null, int type = 0, Action onError = null)
	{
		LastUrl = url;
		Application.OpenURL(url);
		DialogBase dialog = UIManager.GetInstance() != null ? UIManager.GetInstance().CreateDialogClose(false) : null;
		if (dialog != null) {
			dialog.SetTitleLabel(title);
		}
		if (onOpened != null) {
			onOpened();
		}
		if (onClosed != null) {
			onClosed();
		}
		return dialog;
	}

	public void OpenBrowserNtWebView(string url)
	{
		OpenUrl(url);
	}

	/// <summary>The web view shows inside dialog.</summary>
	public void SetWebViewDialog(DialogBase dialog, bool isFullScreen)
	{
		m_IsWebViewDestroyed = false;
	}

	public bool IsWebViewDestroyed()
	{
		return m_IsWebViewDestroyed;
	}

	private bool m_IsWebViewDestroyed = true;

	/// <summary>Closes the web view; the page was handed to the system browser, so nothing stays open.</summary>
	public void DestroyWebView()
	{
		LastUrl = null;
		m_IsWebViewDestroyed = true;
	}
}
