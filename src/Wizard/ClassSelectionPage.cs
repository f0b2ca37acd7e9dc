using Cute;
using UnityEngine;
using Wizard.Story;

namespace Wizard
{
	/// <summary>
	/// クラス選択画面: a story section that has its leader chosen first lists the classes' leaders,
	/// one button each; the chosen leader becomes the section's character and its chapters open.
	/// </summary>
	public class ClassSelectionPage : UIBase
	{
		/// <summary>The parent of the class buttons.</summary>
		[SerializeField]
		UIGrid _classButtonGrid;

		/// <summary>The class button copied for each class.</summary>
		[SerializeField]
		ClassSelectionButton _classButtonParts;

		SelectedStoryInfo SelectedStoryInfo => Data.SelectedStoryInfo;

		public override void onFirstStart()
		{
			var backScene = SelectedStoryInfo.StoryType == StoryType.EventStory ? UIManager.ViewScene.QuestSelectionPage : UIManager.ViewScene.StorySelectPage;
			UIManager.GetInstance().CreateTopBar(gameObject, Data.SystemText.Get("Story_0002"), backScene);
			IsShowFooterMenu = false;
			base.onFirstStart();
		}

		protected override void onOpen()
		{
			SelectedStoryInfo.ClearInfoForLeaderSelectionScene();
			ResourcesManager resourcesManager = Toolbox.ResourcesManager;
			_classButtonParts.gameObject.SetActive(false);
			// Class ids 1 to 8, each with its leader.
			for (int classId = 1; classId < 9; classId++)
			{
				ClassCharacterMasterData chara = GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(classId);
				GameObject button = NGUITools.AddChild(_classButtonGrid.gameObject, _classButtonParts.gameObject);
				button.name = "class_" + classId;
				button.SetActive(true);
				Texture texture = resourcesManager.LoadObject<Texture>(resourcesManager.GetAssetTypePath(chara.skin_id.ToString(), ResourcesManager.AssetLoadPathType.NtDeckClassCharaButton, true));
				button.GetComponent<ClassSelectionButton>().Init(chara, texture, OnSelectClass, false, false, false);
			}
			_classButtonGrid.Reposition();
			base.onOpen();
			UIManager.GetInstance().OnReadyViewScene();
		}

		/// <summary>The chosen leader is the section's character; the section's chapters open.</summary>
		void OnSelectClass(ClassSelectionButton button)
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
			SelectedStoryInfo.SetSectionChara(button.ClassCharacterMasterData);
			UIManager.GetInstance().ChangeViewScene(SelectedStoryInfo.ChapterSelectionView);
		}
	}
}
