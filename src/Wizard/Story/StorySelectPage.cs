using System.Collections;
using Cute;
using UnityEngine;

namespace Wizard.Story
{
	/// <summary>
	/// ストーリーのセクション選択画面: the sections of the selected story type, as the section API
	/// sends them, one button each; a chosen section opens its leader or chapter selection.
	/// </summary>
	public class StorySelectPage : UIBase
	{
		/// <summary>The parent of the section buttons.</summary>
		[SerializeField]
		UIGrid _sectionGrid;

		/// <summary>The section button copied for each section, its label showing the name.</summary>
		[SerializeField]
		UIButton _sectionButton;

		SelectedStoryInfo SelectedStoryInfo => Data.SelectedStoryInfo;

		public override void onFirstStart()
		{
			UIManager.GetInstance().CreateTopBar(gameObject, Data.SystemText.Get("Story_0002"), UIManager.ViewScene.MyPage);
			IsShowFooterMenu = false;
			base.onFirstStart();
		}

		protected override void onOpen()
		{
			StartCoroutine(InitCoroutine());
			base.onOpen();
		}

		IEnumerator InitCoroutine()
		{
			SelectedStoryInfo.ClearInfoForSectionSelectionScene();

			var task = new StorySectionTask(SelectedStoryInfo);
			task.SetParameter(false);
			yield return Toolbox.NetworkManager.Connect(task, null, null, null, true, false, true, true);
			while (!task.IsResultSuccess)
			{
				yield return null;
			}

			_sectionButton.gameObject.SetActive(false);
			foreach (StorySectionData section in Data.StorySection.DataList)
			{
				GameObject button = NGUITools.AddChild(_sectionGrid.gameObject, _sectionButton.gameObject);
				button.name = "section_" + section.Id;
				button.SetActive(true);
				button.GetComponentInChildren<UILabel>(true).text = section.Name;
				StorySectionData selected = section;
				EventDelegate.Set(button.GetComponent<UIButton>().onClick, () => OnSelectSection(selected));
			}
			_sectionGrid.Reposition();

			UIManager.GetInstance().OnReadyViewScene();
		}

		/// <summary>A section that has its leader chosen first opens the class selection, any other its chapters.</summary>
		void OnSelectSection(StorySectionData section)
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
			SelectedStoryInfo.SetSection(section);
			UIManager.GetInstance().ChangeViewScene(section.IsLeaderSelect ? UIManager.ViewScene.ClassSelectionPage : section.ChapterSelectionView);
		}
	}
}
