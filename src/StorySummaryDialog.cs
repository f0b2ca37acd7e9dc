using UnityEngine;
using Wizard;

/// <summary>
/// Contents of the chapter summary dialog: the summary text and, for a chapter whose battle may
/// be skipped, the skip and movie subtitle toggles.
/// </summary>
public class StorySummaryDialog : MonoBehaviour
{
	public enum SummaryType
	{
		Normal,
		UseBattleSkip,
	}

	[SerializeField]
	private UILabel _summaryLabel;
	[SerializeField]
	private UIToggle _battleSkipToggle;
	[SerializeField]
	private UIToggle _movieSubtitleToggle;

	public void SetSummary(string summary, bool isEnableBattleSkip, bool existsStoryMovie, StoryChapterData chapterData, SummaryType summaryType)
	{
		_summaryLabel.text = summary;
		_battleSkipToggle.gameObject.SetActive(summaryType == SummaryType.UseBattleSkip && isEnableBattleSkip);
		_movieSubtitleToggle.gameObject.SetActive(existsStoryMovie);
	}
}
