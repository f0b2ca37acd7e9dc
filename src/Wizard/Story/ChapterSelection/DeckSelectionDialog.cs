/*
 * Fetches the decks for a story chapter from the server, adjusts their skins and selectability for
 * that chapter, and opens DeckSelectUIDialog with them. Two public entry points feed one private
 * coroutine. The common entry takes its format from PlayerPrefs, uses no attribute and shows the
 * create-new option. The battle-result entry takes format and attribute from its caller, hides
 * create-new, also marks unusable decks as not selectable, and wires a close callback. When the
 * chapter has IsDuplicateDeckClass set, the deck list, skin overrides and allowed class ids are
 * all narrowed to the class of the character chosen in the summary dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cute;

namespace Wizard.Story.ChapterSelection
{
	using static Cute.Toolbox;

	//
	// デッキ選択ダイアログ。
	//
	public class DeckSelectionDialog
	{
		/// <summary>
		/// [共通リソース] デッキ選択処理を行う。
		/// </summary>
		/// <param name="storyInfo">ストーリー情報（メインストーリー／イベントストーリー）</param>
		/// <param name="chapterData">チャプター情報</param>
		/// <param name="availableDeckSelectCallback">デッキを選択したら呼ばれるコールバック（デッキがクエストなどで使用可能な場合）</param>
		/// <returns></returns>
		public static IEnumerator OpenCoroutine(
			SelectedStoryInfo storyInfo,
			StoryChapterData chapterData,
			ClassCharacterMasterData charaDataSelectedInSummaryDialog,
			Action<DialogBase, DeckData> availableDeckSelectCallback )
		{
			// The stored value is cast straight to Format with no range check. With
			// DeckAttributeType.Invalid as the attribute, FindDeck only matches a group whose
			// AttributeType is Invalid.
			var defaultFormat = (Format)PlayerPrefsWrapper.GetValue( PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT );
			var defaultAttribute = DeckAttributeType.Invalid;

			yield return OpenCoroutine(
				storyInfo,
				chapterData,
				charaDataSelectedInSummaryDialog,
				defaultFormat,
				defaultAttribute,
				true,
				UpdateDeckUI,
				availableDeckSelectCallback,
				null );
		}

		/// <summary>
		/// [バトルリザルト用] デッキ選択処理を行う。
		/// </summary>
		/// <param name="storyInfo">ストーリー情報（メインストーリー／イベントストーリー）</param>
		/// <param name="chapterData">チャプター情報</param>
		/// <param name="defaultFormat">デフォルトのフォーマット</param>
		/// <param name="defaultAttribute">デフォルトの属性</param>
		/// <param name="availableDeckSelectCallback">デッキを選択したら呼ばれるコールバック（デッキがクエストなどで使用可能な場合）</param>
		/// <param name="dialogCloseCallback">デッキ選択ダイアログが閉じられたときに呼ばれるコールバック</param>
		/// <returns></returns>
		public static IEnumerator OpenCoroutineForBattleResult(
			SelectedStoryInfo storyInfo,
			StoryChapterData chapterData,
			ClassCharacterMasterData charaDataSelectedInSummaryDialog,
			Format defaultFormat,
			DeckAttributeType defaultAttribute,
			Action<DialogBase, DeckData> availableDeckSelectCallback,
			Action dialogCloseCallback )
		{
			yield return OpenCoroutine(
				storyInfo,
				chapterData,
				charaDataSelectedInSummaryDialog,
				defaultFormat,
				defaultAttribute,
				false,
				UpdateDeckUIForBattleResult,
				availableDeckSelectCallback,
				dialogCloseCallback );
		}

		private static IEnumerator OpenCoroutine(
			SelectedStoryInfo storyInfo,
			StoryChapterData chapterData,
			ClassCharacterMasterData charaDataSelectedInSummaryDialog,
			Format defaultFormat,
			DeckAttributeType defaultAttribute,
			bool isVisibleCreateNew,
			Action<DeckUI, List<int>> deckUIUpdateFunc,
			Action<DialogBase, DeckData> availableDeckSelectCallback,
			Action dialogCloseCallback )
		{
			// デッキ一覧取得。
			List<DeckGroup> originalDeckGroups = null;
			// originalDeckGroups is assigned inside the callback, so it is set only after
			// StoryDeckListTaskCoroutine has finished.
			yield return StoryDeckListTaskCoroutine( storyInfo, chapterData.StoryId, ( result ) => { originalDeckGroups = result.DeckGroupList; } );

			// charaDataSelectedInSummaryDialog is dereferenced only when IsDuplicateDeckClass is
			// true, here and in the two helpers below, so it may be null for other chapters.
			if( chapterData.IsDuplicateDeckClass )
			{
				originalDeckGroups = DeckListUtility.StoryDeckSelectClass( originalDeckGroups, charaDataSelectedInSummaryDialog.class_id );
			}

			// デッキ一覧のスキンIDをストーリーで指定したものに置き換える。
			var deckGroups = GetSkinOverrideDeckGroups( originalDeckGroups, chapterData, charaDataSelectedInSummaryDialog );

			// 利用可能なデッキのクラス ID リストを抽出しておく。
			var availableDeckClassIds = GetAvailableDeckClassIds( chapterData, charaDataSelectedInSummaryDialog );

			// デッキ選択 UI 初期化設定を決める。
			var initOptions = new DeckSelectUI.InitOptions {
				OnUpdateDeckUICustomize = ( deckUI ) => {
					// DeckSelectUI invokes this through OnUpdateDeckUICustomize, and it forwards
					// to UpdateDeckUI or UpdateDeckUIForBattleResult with the class ids captured
					// above.
					deckUIUpdateFunc.Call( deckUI, availableDeckClassIds );
				},
				PrimaryFirstDisplayDeck = FindDeck( deckGroups, defaultFormat, defaultAttribute )
			};

			// デッキ選択ダイアログを開く。
			var deckSelectUIDialog = DeckSelectUIDialog.Create(
				Data.SystemText.Get( "Story_0018" ),
				new DeckGroupListData( deckGroups ),
				defaultFormat,
				DeckSelectUIDialog.eFormatChangeUIType.UseOtherCategory,
				isVisibleCreateNew,
				( deckListDialog, deckData ) => {
					// OnSelectDeck is given originalDeckGroups, the list before skin override,
					// rather than deckGroups.
					OnSelectDeck( deckListDialog, deckData, originalDeckGroups, availableDeckSelectCallback );
				},
				initOptions );

			// 警告テキストを表示する。
			deckSelectUIDialog.ShowCautionText( Data.SystemText.Get( "Story_0019" ) );

			// OnClose is assigned after Create returns; for the common entry point it is set to
			// null.
			deckSelectUIDialog.Dialog.OnClose = dialogCloseCallback;
		}

		private static IEnumerator StoryDeckListTaskCoroutine(
			SelectedStoryInfo storyInfo,
			int storyId,
			System.Action<DeckGroupListData> finishCallback )
		{
			var task = new StoryDeckListTask( storyInfo, storyId );
			yield return NetworkManager.Connect( task );

			// After Connect returns, the coroutine keeps yielding one frame at a time until the
			// task reports success.
			while( !task.IsResultSuccess )
			{
				yield return null;
			}

			finishCallback.Call( task.DeckGroupListData );
		}

		private static List<DeckGroup> GetSkinOverrideDeckGroups(
			List<DeckGroup> originalDeckGroups,
			StoryChapterData chapterData,
			ClassCharacterMasterData charaDataSelectedInSummaryDialog )
		{
			// Builds a class id to skin map. Normal chapters get one entry per battle setting,
			// DeckClassId to DeckSkinId, and ToDictionary throws ArgumentException if two settings
			// share a DeckClassId. Duplicate-class chapters map only the chosen class to the
			// chosen chara_id; for example, class 3 with chara 12 gives {3: 12}.
			var deckClass2chara = !chapterData.IsDuplicateDeckClass
				? chapterData.BattleSettingDatas.ToDictionary( x => x.DeckClassId, x => x.DeckSkinId )
				: new Dictionary<int, int>() { { charaDataSelectedInSummaryDialog.class_id, charaDataSelectedInSummaryDialog.chara_id } };

			return DeckListUtility.ConvertSkinOverrideDeckGroupList(
				originalDeckGroups,
				deckClass2chara );
		}

		private static List<int> GetAvailableDeckClassIds(
			StoryChapterData chapterData,
			ClassCharacterMasterData charaDataSelectedInSummaryDialog )
		{
			// Normal chapters return the chapter's own list instance, and duplicate-class chapters
			// get a new one-element list.
			if( !chapterData.IsDuplicateDeckClass )
			{
				return chapterData.AvailableDeckClassList;
			}
			else
			{
				return new List<int>() { charaDataSelectedInSummaryDialog.class_id };
			}
		}

		private static void UpdateDeckUI( DeckUI deckUI, List<int> availableDeckClassIds )
		{
			// Only entries of view type DECKUI are changed; other view types keep their current
			// selectable state.
			if( deckUI.ViewType == DeckUI.eViewType.DECKUI )
			{
				var isSelectable = availableDeckClassIds.Contains( deckUI.Deck.GetDeckClassID() );

				deckUI.SetSelectable( isSelectable );
			}
		}

		private static void UpdateDeckUIForBattleResult( DeckUI deckUI, List<int> availableDeckClassIds )
		{
			var deck = deckUI.Deck;
			// Unlike UpdateDeckUI, a deck here must both belong to an allowed class and pass
			// IsUsable, and no view type check is made.
			var isSelectable =
				availableDeckClassIds.Contains( deck.GetDeckClassID() )
				&& deck.IsUsable();

			deckUI.SetSelectable( isSelectable );

			// クエストに設定された初期表示デッキがあった場合
			if( deck.Format == GameMgr.GetIns().GetDataMgr().GetSelectDeckFormat()
				&& deck.GetDeckID() == GameMgr.GetIns().GetDataMgr().GetSelectDeckId() )
			{
				// The appeal label is added only when both the format and the deck id equal the
				// selection stored in DataMgr.
				deckUI.SetTextAppealLabelLeft( Data.SystemText.Get( "Card_0235" ) );
			}
		}

		private static void OnSelectDeck(
			DialogBase deckSelectionDialog,
			DeckData deckData,
			List<DeckGroup> originalDeckGroups,
			Action<DialogBase, DeckData> availableDeckSelectCallback )
		{
			// A usable deck goes to the caller together with the deck selection dialog.
			if( deckData.IsUsable() )
			{
				availableDeckSelectCallback.Invoke( deckSelectionDialog, deckData );
			}
			else
			{
				if( deckData.IsDeckAttributeMatch( DeckAttributeType.CustomDeck ) )
				{
					// For custom decks, the dialog gets the matching deck from the list before
					// skin override, looked up by format and deck id. FindDeck returns null if the
					// first group of that format lacks the id.
					var replacedDeckData = FindDeck( originalDeckGroups, deckData.Format, deckData.GetDeckID() );
					InCompleteDeckDecideDialog.Create(
						deckSelectionDialog,
						replacedDeckData,
						null,
						false );
				}
				else
				{
					InCompleteDeckDecideDialog.Create(
						deckSelectionDialog,
						deckData,
						null,
						false );
				}
			}
		}

		private static DeckData FindDeck( List<DeckGroup> deckGroups, Format format, DeckAttributeType attributeType )
		{
			// Returns the first deck of the first group that matches both format and attribute. It
			// returns null when no group matches, or when that group is empty because of
			// FirstOrDefault.
			var foundDeckGroup = deckGroups.Find( x => x.DeckFormat == format && x.AttributeType == attributeType );
			return foundDeckGroup == null
				? null
				: foundDeckGroup.DeckDataList.FirstOrDefault();
		}

		private static DeckData FindDeck( List<DeckGroup> deckGroups, Format format, int deckId )
		{
			// Matches groups by format only and searches just the first such group; List.Find
			// returns null when no deck there has the id.
			var foundDeckGroup = deckGroups.Find( x => x.DeckFormat == format );
			return foundDeckGroup == null
				? null
				: foundDeckGroup.DeckDataList.Find( x => x.GetDeckID() == deckId );
		}
	}
}
