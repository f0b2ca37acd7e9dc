using UnityEngine;

/// <summary>Scrolls the label on its object sideways when its text is wider than the width it is given.</summary>
[RequireComponent(typeof(UILabel))]
public class UIMarquee : MonoBehaviour
{
	private const float SPEED = 60f;

	[SerializeField]
	private int _width = 300;

	private bool _isNeedsToScroll;
	private bool _isPlaying;

	private UILabel _label => GetComponent<UILabel>();

	/// <summary>Measures again whether the label's text needs to scroll.</summary>
	public void SetDefaultWidthOfNeedsToScroll()
	{
		_isNeedsToScroll = _label.width > _width;
	}

	public void Reset()
	{
		_isPlaying = false;
		_label.transform.localPosition = Vector3.zero;
	}

	public void StartMarquee()
	{
		_isPlaying = _isNeedsToScroll;
	}

	private void Update()
	{
		if (!_isPlaying) {
			return;
		}
		var pos = _label.transform.localPosition;
		pos.x -= SPEED * Time.deltaTime;
		if (pos.x < -_label.width) {
			pos.x = _width;
		}
		_label.transform.localPosition = pos;
	}
}
