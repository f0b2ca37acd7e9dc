/*
 * Holds prefab references assigned in the Unity inspector and exposes each through a getter-only
 * property. Nothing in the class assigns them at runtime, so a property returns null if its field
 * was left empty on the component. The three dialog prefab types match the contentsPrefab
 * parameters taken by the dialog classes in this folder.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// サマリー画面からダイアログ等で表示する画面のプレハブを参照するためのコンポーネント。
	//
	public class CommonPrefabContainer : MonoBehaviour
	{
		[SerializeField]
		CharaInfoPanel _charaInfoPanelPrefab;

		public CharaInfoPanel CharaInfoPanelPrefab { get { return _charaInfoPanelPrefab; } }

		[SerializeField]
		SectionInfoPanel _sectionInfoPanelPrefab;

		public SectionInfoPanel SectionInfoPanelPrefab { get { return _sectionInfoPanelPrefab; } }

		[SerializeField]
		AreaSelInfo _chapterRewardPanelPrefab;

		public AreaSelInfo ChapterRewardPanelPrefab { get { return _chapterRewardPanelPrefab; } }

		/// <summary>
		/// Its type matches the contentsPrefab parameter of
		/// SubChapterSelectionDialog.OpenCoroutine, which instantiates its gameObject under a new
		/// dialog.
		/// </summary>
		[SerializeField]
		StoryChapterSelectDialog _subChapterSelectionDialogPrefab;

		public StoryChapterSelectDialog SubChapterSelectionDialogPrefab { get { return _subChapterSelectionDialogPrefab; } }

		[SerializeField]
		StorySummaryDialog _summaryDialogPrefab;

		public StorySummaryDialog SummaryDialogPrefab { get { return _summaryDialogPrefab; } }

		[SerializeField]
		StoryLeaderSelectSummaryDialog _summaryWithCharaSelectionDialogPrefab;

		public StoryLeaderSelectSummaryDialog SummaryWithCharaSelectionDialogPrefab { get { return _summaryWithCharaSelectionDialogPrefab; } }
	}
}
