/*
 * Loads the button textures for a chapter's sub-chapters, then opens a dialog that lists them.
 * OpenCoroutine shows a loading indicator while LoadAssetsCoroutine builds an off/on texture path
 * pair for the read-all entry and for each sub-chapter, stores each path prefix on the chapter
 * data, and loads the whole group. The list of loaded paths is kept in _loadedAssets and released
 * when the dialog closes. Choosing a sub-chapter or read-all reports the dialog and the
 * sub-chapter id, or SUB_CHAPTER_ALL, to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
	//
	// サブチャプター（エピソード）選択ダイアログ。
	//
	public class SubChapterSelectionDialog
	{
		/// <summary>
		/// Set when loading finishes and reset to null by UnloadAssets; it is per instance, so each
		/// object tracks one loaded group.
		/// </summary>
		private List<string> _loadedAssets;

		public IEnumerator OpenCoroutine(
			StoryChapterSelectDialog contentsPrefab,
			ScenarioSummary scenarioSummary,
			int sectionId,
			int? sectionClassId,
			StoryChapterData chapterData,
			Action<DialogBase, int> selectCallback )
		{
			// ダイアログ上のボタンに載せるためのテクスチャを読み込む。

			UIManager.GetInstance().createInSceneCenterLoading();

			yield return LoadAssetsCoroutine(
				sectionId,
				sectionClassId,
				chapterData,
				( loadedAssets ) => { _loadedAssets = loadedAssets; } );

			UIManager.GetInstance().closeInSceneCenterLoading();

			var dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.XL );
			dialog.SetTitleLabel( Data.SystemText.Get( "Story_0073" ) );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.CloseBtn );
			// Unloading is tied to OnClose, so the textures stay loaded for as long as the dialog
			// is open.
			dialog.OnClose = () =>
			{
				UnloadAssets();
			};

			var contents = NGUITools.AddChild( dialog.gameObject, contentsPrefab.gameObject ).GetComponent<StoryChapterSelectDialog>();
			contents.Initialize(
				scenarioSummary,
				chapterData,
				( subChapterData ) => {
					GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
					// Both choices go through the same callback; the id is the sub-chapter's
					// SubChapterId, or SUB_CHAPTER_ALL for read-all.
					selectCallback.Call( dialog, subChapterData.SubChapterId );
				},
				() => {
					GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
					selectCallback.Call( dialog, StoryChapterData.SUB_CHAPTER_ALL );
				} );
		}

		private static IEnumerator LoadAssetsCoroutine(
			int sectionId,
			int? sectionClassId,
			StoryChapterData chapterData,
			Action<List<string>> finishCallback )
		{
			var assets = new List<string>();

			// オールネタと各サブチャプターのボタン（off／on）のリソースをロードする。

			// オールネタ。

			var scenarioId = ScenarioId.GetScenarioId( sectionId, sectionClassId, chapterData.ChapterId, StoryChapterData.SUB_CHAPTER_ALL, ScenarioPart.FirstHalf );
			// The path is the prefix, an underscore and the scenario id; for example, prefix P and
			// scenario id 1010 give P_1010, with textures P_1010_off and P_1010_on.
			var chapterSelectBtnWithScenarioIdPath = AreaSelectUtility.ChapterSelectBtnPathPrefix + "_" + scenarioId;
			assets.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath( chapterSelectBtnWithScenarioIdPath + "_off", Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture ) );
			assets.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath( chapterSelectBtnWithScenarioIdPath + "_on", Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture ) );

			// The chapter data keeps the path without the _off or _on suffix.
			chapterData.AllReadButtonPath = chapterSelectBtnWithScenarioIdPath;

			// サブチャプター。

			foreach( var subChapter in chapterData.SubChapterDatas )
			{
				scenarioId = ScenarioId.GetScenarioId( sectionId, sectionClassId, chapterData.ChapterId, subChapter.SubChapterId, ScenarioPart.FirstHalf );
				chapterSelectBtnWithScenarioIdPath = AreaSelectUtility.ChapterSelectBtnPathPrefix + "_" + scenarioId;
				assets.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath( chapterSelectBtnWithScenarioIdPath + "_off", Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture ) );
				assets.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath( chapterSelectBtnWithScenarioIdPath + "_on", Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture ) );

				subChapter.BtnLoadPath = chapterSelectBtnWithScenarioIdPath;
			}

			// finishCallback receives the same list that was loaded, which UnloadAssets later
			// passes to RemoveAssetGroup.
			yield return Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync( assets );

			finishCallback.Call( assets );
		}

		private void UnloadAssets()
		{
			// The field is cleared after removal, so a second call does nothing.
			if( _loadedAssets != null )
			{
				Cute.Toolbox.ResourcesManager.RemoveAssetGroup( _loadedAssets );
				_loadedAssets = null;
			}
		}
	}
}
