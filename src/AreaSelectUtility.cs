using UnityEngine;
using Wizard;

/// <summary>Shared looks of the chapter buttons of the area map and the sub-chapter dialog.</summary>
public static class AreaSelectUtility
{
	/// <summary>Start of the names of the chapter button textures.</summary>
	public const string ChapterSelectBtnPathPrefix = "story_chapter_select_btn";

	private static readonly Color CLEARED_COLOR = new Color(1f, 0.85f, 0.2f);
	private static readonly Color ALREADY_READ_COLOR = new Color(0.7f, 0.85f, 1f);

	/// <summary>Gold for a cleared chapter, pale blue for one only read.</summary>
	public static void SetClearLabelColor(UILabel label, StoryChapterData.ChapterClearStatus clearStatus)
	{
		label.color = clearStatus == StoryChapterData.ChapterClearStatus.Cleared ? CLEARED_COLOR : ALREADY_READ_COLOR;
	}
}
