using System;
using UnityEngine;

/// <summary>
/// The sphere beside the area map's chapter list: it switches between the list and dragging the
/// map, turns as the list scrolls and shows arrows where the list can scroll.
/// </summary>
public class ChapterSelectSphere : MonoBehaviour
{
	private const float ROTATION_PER_SCROLL = 0.5f;

	[SerializeField]
	private UISprite _arrowUp;
	[SerializeField]
	private UISprite _arrowDown;
	[SerializeField]
	private GameObject _sphere;
	[SerializeField]
	private BoxCollider _collider;

	public Action OnClick;

	public bool IsScrollUpEnable { get; set; }
	public bool IsScrollDownEnable { get; set; }

	private bool _isSelectEnable = true;

	private void Awake()
	{
		UIEventListener.Get(_collider.gameObject).onClick = _ => OnClick?.Invoke();
	}

	public void OnSelectChapter(bool isSelectEnable)
	{
		_isSelectEnable = isSelectEnable;
		UpdateArrowAlpha();
	}

	/// <summary>An arrow shows where the list can still scroll, while the list is in use.</summary>
	public void UpdateArrowAlpha()
	{
		_arrowUp.alpha = _isSelectEnable && IsScrollUpEnable ? 1f : 0f;
		_arrowDown.alpha = _isSelectEnable && IsScrollDownEnable ? 1f : 0f;
	}

	/// <summary>The sphere takes taps only where switching is used.</summary>
	public void UpdateChapterSelectStatus(bool isSelectEnable, bool isSwitchEnable)
	{
		_isSelectEnable = isSelectEnable;
		_collider.enabled = isSwitchEnable;
		UpdateArrowAlpha();
	}

	public void UpdateRotationOnScroll(int scrollY, int chapterCount)
	{
		_sphere.transform.localEulerAngles = new Vector3(0f, 0f, scrollY * ROTATION_PER_SCROLL);
	}

	public void ResetRotationOnScroll()
	{
		_sphere.transform.localEulerAngles = Vector3.zero;
	}
}
