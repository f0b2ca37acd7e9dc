using System;
using UnityEngine;
using Wizard;

/// <summary>
/// A chapter's button in the area map's chapter list: its title, its clear label and a tap
/// callback. The selected button is shown at full size, the others smaller.
/// </summary>
public class ChapterSelectButton : MonoBehaviour
{
	private const float SELECTED_SCALE = 1f;
	private const float NOT_SELECTED_SCALE = 0.8f;
	private const float SCALE_INTERP_RATE = 0.3f;

	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _clearLabel;
	[SerializeField]
	private UIMarquee _titleMarquee;
	[SerializeField]
	private GameObject _tapEffectLocator;
	[SerializeField]
	private BoxCollider _collider;

	public Action OnClick;

	public StoryChapterData ChapterData { get; private set; }

	public Transform ClearLabelTransform => _clearLabel.transform;
	public GameObject TapEffectLocator => _tapEffectLocator;

	/// <summary>Path of the chapter's header texture; isFetch gives the path to read it once loaded.</summary>
	public static string GetHeaderPath(StoryChapterData chapterData, bool isFetch)
	{
		return Cute.Toolbox.ResourcesManager.GetAssetTypePath("story_chapter_header_" + chapterData.ChapterButtonBgId, Cute.ResourcesManager.AssetLoadPathType.StoryChapterHeader, isFetch);
	}

	public void SetChapterData(StoryChapterData chapterData, AreaSelectUI areaSelectUI, UIScrollView scrollView)
	{
		ChapterData = chapterData;
		_titleLabel.text = areaSelectUI.GetChapterTitleStory(chapterData.ChapterId);
		UpdateClearState(chapterData.ClearStatus);
		UIEventListener.Get(_collider.gameObject).onClick = _ => OnClick?.Invoke();
	}

	public void UpdateClearState(StoryChapterData.ChapterClearStatus clearStatus)
	{
		_clearLabel.gameObject.SetActive(clearStatus != StoryChapterData.ChapterClearStatus.NotCleared);
		AreaSelectUtility.SetClearLabelColor(_clearLabel, clearStatus);
	}

	/// <summary>The clear label hides while the clear effect plays and shows when it ends.</summary>
	public void OnStartClearEffect()
	{
		_clearLabel.enabled = false;
	}

	public void OnFinishClearEffect()
	{
		_clearLabel.enabled = true;
	}

	public void SetClearVisible(bool isVisible)
	{
		_clearLabel.gameObject.SetActive(isVisible);
	}

	public void SetMarqueeEnable(bool isEnable)
	{
		if (isEnable) {
			_titleMarquee.Reset();
			_titleMarquee.StartMarquee();
		}
		_titleMarquee.enabled = isEnable;
	}

	/// <summary>While scrolling is off the button takes no taps.</summary>
	public void SetScrollEnable(bool isEnable)
	{
		_collider.enabled = isEnable;
	}

	/// <summary>Scales the button towards its selected or not-selected size.</summary>
	public void UpdateSelectStatus(int selectIndex, int index, AreaSelectUI areaSelectUI, bool isInterpScale, UIScrollView scrollView)
	{
		float goal = selectIndex == index ? SELECTED_SCALE : NOT_SELECTED_SCALE;
		float scale = isInterpScale ? Mathf.Lerp(transform.localScale.x, goal, SCALE_INTERP_RATE) : goal;
		transform.localScale = new Vector3(scale, scale, 1f);
	}
}
