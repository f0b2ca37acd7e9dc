/*
 * Shared state passed along the processing chain for one chapter selection. Constructor values are
 * fixed, while the settable properties are filled in by the steps; several steps clear their
 * fields first so a rerun starts fresh. Derived properties read through SelectedStoryInfo, its
 * SectionData and ChapterData, so those must be non-null whenever they are read.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class Parameter
  {
    /// <summary>
    /// Host used to start every coroutine in the chain, so it must stay alive and active while they
    /// run.
    /// </summary>
    public MonoBehaviour CoroutineObject { get; }

    public CommonPrefabContainer CommonPrefabContainer { get; }

    public ScenarioSummary ScenarioSummary { get; }

    public SelectedStoryInfo SelectedStoryInfo { get; }

    public StoryChapterData ChapterData { get; }

    public int ReleasedChapterNum { get; }

    /// <summary>
    /// Optional index passed on to SelectedStoryInfo.SetOtherInfo by the starters.
    /// </summary>
    public int? ReplayChapterIndex { get; }

    public DialogBase SubChapterSelectionDialog { get; set; }

    public int? SubChapterId { get; set; }

    /// <summary>
    /// Null until the summary dialog is confirmed; the starters read Value, so they must run after
    /// that step.
    /// </summary>
    public bool? IsPlayVoice { get; set; }

    public ClassCharacterMasterData CharaDataSelectedInSummaryDialog { get; set; }

    public ScenarioTemporaryVoice.DownloadInfo TemporaryVoiceDownloadInfo { get; set; }

    public DialogBase DeckSelectionDialog { get; set; }

    /// <summary>
    /// Null when no deck was chosen, which several steps use to decide whether to skip.
    /// </summary>
    public DeckData DeckData { get; set; }

    public ClassCharacterMasterData ChapterCharaData { get; set; }

    public StoryType StoryType
    {
      get
      {
        return this.SelectedStoryInfo.StoryType;
      }
    }

    public StorySectionData SectionData
    {
      get
      {
        return this.SelectedStoryInfo.SectionData;
      }
    }

    public int SectionId
    {
      get
      {
        return this.SectionData.Id;
      }
    }

    public int? SectionCharaId
    {
      get
      {
        return this.SelectedStoryInfo.SectionCharaId;
      }
    }

    public int? SectionClassId
    {
      get
      {
        return this.SelectedStoryInfo.SectionClassId;
      }
    }

    public int ChapterId
    {
      get
      {
        return this.ChapterData.ChapterId;
      }
    }

    /// <summary>
    /// Null while ChapterCharaData is null, for example after the decider found no character.
    /// </summary>
    public int? ChapterCharaId
    {
      get
      {
        if (this.ChapterCharaData == null)
          return null;
        return new int?(this.ChapterCharaData.chara_id);
      }
    }

    public int? ChapterClassId
    {
      get
      {
        if (this.ChapterCharaData == null)
          return null;
        return new int?(this.ChapterCharaData.class_id);
      }
    }

    public Parameter(MonoBehaviour coroutineObject, CommonPrefabContainer commonPrefabContainer, ScenarioSummary scenarioSummary, SelectedStoryInfo selectedStoryInfo, StoryChapterData chapterData, int releasedChapterNum, int? replayChapterIndex)
    {
      this.CoroutineObject = coroutineObject;
      this.CommonPrefabContainer = commonPrefabContainer;
      this.ScenarioSummary = scenarioSummary;
      this.SelectedStoryInfo = selectedStoryInfo;
      this.ChapterData = chapterData;
      this.ReleasedChapterNum = releasedChapterNum;
      this.ReplayChapterIndex = replayChapterIndex;
    }
  }
}
