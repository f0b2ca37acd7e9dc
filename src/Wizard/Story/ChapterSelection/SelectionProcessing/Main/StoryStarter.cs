/*
 * Final step for a normal chapter. It plays the decide sound, writes chapter, sub-chapter,
 * character, voice and replay info into the selected story info, and registers the deck and battle
 * settings. It then waits for the server start request to succeed and changes to the story or
 * class tutorial battle scene. It runs as a coroutine on CoroutineObject and needs IsPlayVoice
 * set, plus a chapter character whenever the chapter has a battle.
 */
using Cute;
using System.Collections;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  using static Cute.Toolbox;

  public class StoryStarter : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.CoroutineObject.StartCoroutine(this.ExecuteCoroutine(param));
    }

    private IEnumerator ExecuteCoroutine(Parameter param)
    {
      GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
      StoryStarter.RegisterSelectedStoryInfo(param);
      StoryStarter.RegisterDeck(param.DeckData, param.ChapterData.IsFixedDeck);
      StoryStarter.RegisterBattleData(param.ChapterData, param.ChapterCharaId);
      // Waits until the start task succeeds; the scene change is not requested before then.
      yield return StoryStarter.StoryStartTaskCoroutine(param.SelectedStoryInfo, param.DeckData);
      StoryStarter.ChangeScene(param.ChapterData);
      this.ExecuteNextProcessing(param);
    }

    private static void RegisterSelectedStoryInfo(Parameter param)
    {
      SelectedStoryInfo selectedStoryInfo = param.SelectedStoryInfo;
      selectedStoryInfo.SetChapterChara(param.ChapterCharaData);
      selectedStoryInfo.SetChapter(param.ChapterData, param.SubChapterId);
      selectedStoryInfo.SetPart(ScenarioPart.FirstHalf);
      selectedStoryInfo.Option.IsPlayVoice = param.IsPlayVoice.Value;
      selectedStoryInfo.TemporaryVoiceDownloadInfo = param.TemporaryVoiceDownloadInfo;
      selectedStoryInfo.SetOtherInfo(param.ReleasedChapterNum, param.ReplayChapterIndex);
    }

    private static void RegisterDeck(DeckData deckData, bool isFixedDeck)
    {
      // A chosen deck is registered with its format and attributes. With no deck, a fixed-deck
      // chapter only gets the player sleeve set to a fixed id, and other chapters get neither.
      if (deckData != null)
        StoryChapterSelectionUtility.RegisterStoryBattleDeck(deckData);
      else if (isFixedDeck)
        GameMgr.GetIns().GetDataMgr().SetPlayerSleeveId(3000011L);
    }

    private static void RegisterBattleData(StoryChapterData chapterData, int? chapterCharaId)
    {
      if (!chapterData.IsDoBattle)
        return;
      // Requires a decided chapter character; Value on a null int? throws
      // InvalidOperationException.
      StoryChapterSelectionUtility.RegisterStoryBattleData(chapterData.FindBattleSettingDataByPlayerCharaId(chapterCharaId.Value));
    }

    private static IEnumerator StoryStartTaskCoroutine(SelectedStoryInfo storyInfo, DeckData deckData)
    {
      StoryStartTask task = new StoryStartTask(storyInfo, deckData);
      yield return NetworkManager.Connect(task, null, null, null, true, false, true, true);
      while (!task.IsResultSuccess)
        yield return null;
    }

    private static void ChangeScene(StoryChapterData chapterData)
    {
      UIManager.ViewScene nextViewScene = chapterData.IsClassTutorial ? UIManager.ViewScene.ClassTutorialBattle : UIManager.ViewScene.StoryBattle;
      UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam() { IsDestroy_CurrentView = true };
      UIManager.GetInstance().ChangeViewScene(nextViewScene, param);
    }
  }
}
