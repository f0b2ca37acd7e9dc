using UnityEngine;

/// <summary>The widgets of one part of a card detail (follower, evolved follower or non-follower).</summary>
public class DetailPanelInfo : MonoBehaviour
{
	public GameObject _root;
	public UISprite _bg;
	public UISprite _classBG;
	public UILabel _classLabel;
	public UILabel _nameLabel;
	public UISprite _costSprite;
	public UILabel _costLabel;
	public UILabel _detailLabel;
	public UITexture _logImage;
	public UIScrollView _scrollView;

	/// <summary>Starts hidden with no text; the detail panel shows the part a card needs.</summary>
	public void Initialize()
	{
		_detailLabel.text = string.Empty;
		_root.SetActive(false);
	}
}
