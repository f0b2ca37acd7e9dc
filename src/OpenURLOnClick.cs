/*
 * Opens the URL under the click point of the assigned NGUI label in the web view, ignoring clicks
 * that hit no link.
 */
using UnityEngine;
using Wizard;

public class OpenURLOnClick : MonoBehaviour
{
	public UILabel ClickedUrlLabel
	{
		private get;
		set;
	}

	private void OnClick()
	{
		string urlAtPosition = ClickedUrlLabel.GetUrlAtPosition(UICamera.lastHit.point);
		if (!string.IsNullOrEmpty(urlAtPosition))
		{
			UIManager.GetInstance().WebViewHelper.OpenUrl(urlAtPosition);
		}
	}
}
