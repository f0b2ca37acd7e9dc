/*
 * Helpers shared by the chapter selection screens. They build the top bar and title panel, load AI
 * data for battle chapters, and flag chapters whose enemy AI deck holds a maintenance card. They
 * also push a chosen deck and battle settings into the global data manager, which the starters
 * call before the start request. The title panel is a character panel when the section has a
 * character, and a section panel otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Cute;

namespace Wizard.Story.ChapterSelection
{
  using static Cute.Toolbox;

  public static class StoryChapterSelectionUtility
  {
    public static TopBar CreateTopBar(GameObject parent, SelectedStoryInfo storyInfo, UIManager.ChangeViewSceneParam changeViewSceneParam = null, int sortingOrder = 0)
    {
      TopBar topBar = UIManager.GetInstance().CreateTopBar(parent, Data.SystemText.Get("Story_0002"), GetBackScene(storyInfo), false, changeViewSceneParam);
      topBar.SetSortingOrder(sortingOrder);
      return topBar;
    }

    /// <summary>
    /// Event stories return to quest selection, sections with leader selection return to class
    /// selection, and all others return to story selection.
    /// </summary>
    public static UIManager.ViewScene GetBackScene(SelectedStoryInfo storyInfo)
    {
      if (storyInfo.StoryType == StoryType.EventStory)
        return UIManager.ViewScene.QuestSelectionPage;
      if (!storyInfo.SectionData.IsLeaderSelect)
        return UIManager.ViewScene.StorySelectPage;
      return UIManager.ViewScene.ClassSelectionPage;
    }

    public static TitlePanelBase CreateTitlePanel(GameObject parent, CharaInfoPanel charaInfoPrefab, SectionInfoPanel sectionInfoPrefab, SelectedStoryInfo storyInfo)
    {
      int? sectionCharaId = storyInfo.SectionCharaId;
      // A section character id selects the character panel; the returned panel's IsFinishInit
      // stays false until its texture loads.
      if (sectionCharaId.HasValue)
        return (TitlePanelBase) CreateCharaInfoPanel(parent, charaInfoPrefab, sectionCharaId.Value);
      return (TitlePanelBase) CreateSectionInfoPanel(parent, sectionInfoPrefab, storyInfo.SectionData.Name);
    }

    private static TitlePanelBase CreateCharaInfoPanel(GameObject parent, CharaInfoPanel prefab, int charaId)
    {
      CharaInfoPanel component = NGUITools.AddChild(parent, prefab.gameObject).GetComponent<CharaInfoPanel>();
      component.Init(charaId);
      return (TitlePanelBase) component;
    }

    private static TitlePanelBase CreateSectionInfoPanel(GameObject parent, SectionInfoPanel prefab, string sectionName)
    {
      SectionInfoPanel component = NGUITools.AddChild(parent, prefab.gameObject).GetComponent<SectionInfoPanel>();
      component.Init(sectionName);
      return (TitlePanelBase) component;
    }

    public static AreaSelInfo CreateChapterRewardPanel(GameObject parent, AreaSelInfo prefab)
    {
      return NGUITools.AddChild(parent, prefab.gameObject).GetComponent<AreaSelInfo>();
    }

    public static IEnumerator StoryInfoTaskCoroutine(SelectedStoryInfo storyInfo)
    {
      StoryInfoTask task = new StoryInfoTask(storyInfo);
      yield return NetworkManager.Connect(task, null, null, null, true, false, true, true);
      // Polls each frame until the task succeeds, so the caller does not resume before then.
      while (!task.IsResultSuccess)
        yield return null;
    }

    public static IEnumerator LoadAiMasterCoroutine(IReadOnlyList<StoryChapterData> chapterDatas)
    {
      List<AICsvLoadingInfo> aiInfos = StoryChapterSelectionUtility.GetAiMasterLoadInfos(chapterDatas);
      // Nothing to load when no chapter has a battle, so the coroutine ends without yielding a
      // frame.
      if (aiInfos.Count <= 0)
        yield break;
      else
      {
        bool loaded = false;
        Data.Master.LoadAICsvList(aiInfos, () => loaded = true);
        while (!loaded)
          yield return null;
      }
    }

    private static List<AICsvLoadingInfo> GetAiMasterLoadInfos(IReadOnlyList<StoryChapterData> chapterDatas)
    {
      // One load entry per battle chapter, taken from its enemy AI setting; two chapters with the
      // same AI give two equal entries.
      return chapterDatas.Where<StoryChapterData>(x => x.ExistsBattle).Select<StoryChapterData, StoryAISettingData>(x => Data.Master.StoryAISettingList.GetSettingData(x.EnemyAiId)).Select<StoryAISettingData, AICsvLoadingInfo>(x => new AICsvLoadingInfo(x.DeckId, x.StyleId, x.EmoteId)).ToList<AICsvLoadingInfo>();
    }

    public static void RegisterMaintenanceChapters(IReadOnlyList<StoryChapterData> chapterDatas)
    {
      foreach (StoryChapterData chapterData in chapterDatas)
        StoryChapterSelectionUtility.RegisterMaintenanceChapter(chapterData);
    }

    private static void RegisterMaintenanceChapter(StoryChapterData chapterData)
    {
      // Overwrites the flag on each call, so a chapter flagged earlier is cleared if it no longer
      // qualifies.
      chapterData.IsMaintenanceChapter = StoryChapterSelectionUtility.IsMaintenanceChapter(chapterData);
    }

    private static bool IsMaintenanceChapter(StoryChapterData chapterData)
    {
      if (chapterData.ExistsBattle)
        return StoryChapterSelectionUtility.IsMaintenanceAiDeck(chapterData.EnemyAiId);
      return false;
    }

    private static bool IsMaintenanceAiDeck(int aiId)
    {
      // Maps the AI id to a deck id, then the deck id to a file name under ai/, then checks every
      // card id in that loaded deck against the maintenance list. For example, a deck whose card
      // ids include a single maintenance card makes the whole chapter a maintenance chapter.
      int deckId = Data.Master.StoryAISettingList.GetSettingData(aiId).DeckId;
      string resourcePath = "ai/" + Data.Master.AIDeckFileNameList.GetFileName(deckId);
      return GameMgr.GetIns().GetDataMgr().m_AIDataLibrary.SearchDeckData(resourcePath).CardDic.Keys.Any<int>(x => GameMgr.GetIns().GetDataMgr().IsMaintenanceCard(x));
    }

    public static void RegisterStoryBattleDeck(DeckData deck)
    {
      // The card master is switched to the deck format's default before the deck is saved as the
      // last selection.
      CardMaster.SetBattleCardMasterId(FormatBehaviorManager.GetDefaultBehaviour(deck.Format).CardMasterId);
      DeckListUtility.DataMgrSaveLastSelectDeckData(deck);
      Data.CurrentFormat = deck.Format;
      Data.StoryInfo.IsPreBuildDeck = deck.IsDeckAttributeMatch(DeckAttributeType.BuildDeck);
      Data.StoryInfo.IsTrialDeck = deck.IsDeckAttributeMatch(DeckAttributeType.TrialDeck);
    }

    public static void RegisterStoryBattleData(BattleSettingData data)
    {
      DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
      dataMgr.m_BattleType = DataMgr.BattleType.Story;
      dataMgr.SetPlayerCharaId(data.PlayerCharaId);
      dataMgr.SetPlayerEmotionId(data.PlayerEmotionId);
      // Load runs after the player character and emotion are set and before any enemy field, so
      // only the player side is in place when it runs.
      dataMgr.Load();
      dataMgr.SetEnemyCharaId(data.EnemyCharaId);
      dataMgr.StoryEnemyClassId = data.EnemyClassId;
      dataMgr.SetEnemyEmotionId(data.EnemyEmotionId);
      // The enemy sleeve is always the same fixed id, whatever the battle settings hold.
      dataMgr.SetEnemySleeveId(3000011L);
      dataMgr.SetStoryAILogicAndDeckData(data.EnemyClassId, data.EnemyAiId);
      dataMgr.LoadEnemyClassData();
      dataMgr.SetSoroPlay3DFieldID(data.FieldId);
      dataMgr.SetStoryBgmID(data.BgmId);
    }
  }
}
