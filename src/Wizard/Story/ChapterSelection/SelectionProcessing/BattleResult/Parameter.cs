/*
 * Carries one battle-result selection through the processing chain. It holds fixed inputs set by
 * the constructor, chapter values read through SelectedStoryInfo on each access, and mutable state
 * that the steps write and read in turn. That state includes the voice choice, download info,
 * opened dialog and chosen deck.
 */
using System;
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// バトル後の選択情報を扱うパラメータ
    /// </summary>
    public class Parameter
    {
        public MonoBehaviour CoroutineObject { get; }
        public SelectedStoryInfo SelectedStoryInfo { get; }
        /// <summary>
        /// These forward to SelectedStoryInfo on every read, so they reflect its current values.
        /// </summary>
        public int SectionId => SelectedStoryInfo.SectionId;
        public int? SectionCharaId => SelectedStoryInfo.SectionCharaId;
        public int? SectionClassId => SelectedStoryInfo.SectionClassId;
        public StoryChapterData ChapterData => SelectedStoryInfo.ChapterData;
        public int ChapterId => SelectedStoryInfo.ChapterId;
        public int? SubChapterId => SelectedStoryInfo.SubChapterId;
        /// <summary>
        /// These read the settable ChapterCharaData rather than SelectedStoryInfo.ChapterCharaData,
        /// so it must be assigned before they are read.
        /// </summary>
        public int ChapterCharaId => ChapterCharaData.chara_id;
        public int ChapterClassId => ChapterCharaData.class_id;

        public Format DeckSelectionDialogDefaultFormat { get; }
        public DeckAttributeType DeckSelectionDialogDefaultAttribute { get; }
        public System.Action DeckSelectionDialogCloseCallback { get; }
        public ClassCharacterMasterData CharaDataSelectedInSummaryDialog
        {
            get
            {
                // ダブる場合のみサマリダイアログで現在選択中のキャラデータ
                if (!ChapterData.IsDuplicateDeckClass)
                {
                    // Without a duplicate deck class, the deck dialog receives null instead of a
                    // character.
                    return null;
                }
                return SelectedStoryInfo.ChapterCharaData;
            }
        }

        public Action DeckDecideCallback { get; }
        public bool IsPlayVoice { get; set; }
        public ScenarioTemporaryVoice.DownloadInfo TemporaryVoiceDownloadInfo { get; set; }
        public DialogBase DeckSelectionDialog { get; set; }
        public DeckData DeckData { get; set; }
        public ClassCharacterMasterData ChapterCharaData { get; set; }

        public Parameter(MonoBehaviour coroutineObject, SelectedStoryInfo selectedStoryInfo, Format deckSelectionDialogDefaultFormat, DeckAttributeType deckSelectionDialogDefaultAttribute, Action deckSelectionDialogCloseCallback, Action deckDecideCallback)
        {
            CoroutineObject = coroutineObject;
            SelectedStoryInfo = selectedStoryInfo;
            // Seeded from the story selection, which therefore must be non-null; the confirm step
            // may overwrite it with the player's choice.
            IsPlayVoice = selectedStoryInfo.IsPlayVoice;
            DeckSelectionDialogDefaultFormat = deckSelectionDialogDefaultFormat;
            DeckSelectionDialogDefaultAttribute = deckSelectionDialogDefaultAttribute;
            DeckSelectionDialogCloseCallback = deckSelectionDialogCloseCallback;
            DeckDecideCallback = deckDecideCallback;
        }
    }
}
