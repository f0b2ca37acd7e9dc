/*
 * Final step of the processing chain that runs after a battle result. It fills the selected story
 * info, registers the chosen deck and sends the story start request. It then stops music, fades
 * the screen out, ends the current battle, reopens the fade, registers the next battle settings
 * and switches to the battle scene. Everything runs in one coroutine on the parameter's
 * CoroutineObject, so the next processing runs only after the scene change has been requested.
 */
using Cute;
using Wizard.Battle;
using System;
using System.Collections;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
  using static Cute.Toolbox;

  public class BattleStarter : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      param.CoroutineObject.StartCoroutine(this.ExecuteCoroutine(param));
    }

    private IEnumerator ExecuteCoroutine(Parameter param)
    {
      BattleStarter.RegisterSelectedStoryInfo(param);
      BattleStarter.RegisterDeck(param.DeckData);
      // Waits here until the server start task succeeds; the music stop, fade and scene change do
      // not run before that.
      yield return BattleStarter.StoryStartTaskCoroutine(param.SelectedStoryInfo, param.DeckData);
      GameMgr.GetIns().GetSoundMgr().StopAllBGM(0.5f);
      BattleManagerBase.GetIns().OnBattleSettingInfoClearIsNullClear();
      yield return BattleStarter.FadeoutCoroutine();
      // The previous battle is ended only once the fade has fully closed.
      yield return GameMgr.GetIns().GetBattleCtrl().BattleEnd(null);
      UIManager.GetInstance().CreatFadeOpen(null);
      // Registered after BattleEnd, so these settings are written after the old battle has been
      // ended.
      BattleStarter.RegisterBattleData(param.ChapterData, param.ChapterCharaId, param.ChapterClassId);
      BattleStarter.GoToBattleScene();
      this.ExecuteNextProcessing(param);
    }

    private static void RegisterSelectedStoryInfo(Parameter param)
    {
      SelectedStoryInfo selectedStoryInfo = param.SelectedStoryInfo;
      selectedStoryInfo.SetChapterChara(param.ChapterCharaData);
      selectedStoryInfo.Option.IsPlayVoice = param.IsPlayVoice;
      selectedStoryInfo.TemporaryVoiceDownloadInfo = param.TemporaryVoiceDownloadInfo;
    }

    private static void RegisterDeck(DeckData deckData)
    {
      if (deckData == null)
        return;
      StoryChapterSelectionUtility.RegisterStoryBattleDeck(deckData);
    }

    private static void RegisterBattleData(StoryChapterData chapterData, int chapterCharaId, int chapterClassId)
    {
      StoryChapterSelectionUtility.RegisterStoryBattleData(chapterData.FindBattleSettingDataByPlayerCharaId(chapterCharaId));
      if (!chapterData.IsClassTutorial)
        return;
      // For class tutorials the chapter class id is cast to a clan type to set up the tutorial
      // battle manager.
      GameMgr.GetIns().SetClassTutorialBattleManager((CardBasePrm.ClanType)chapterClassId);
    }

    private static IEnumerator StoryStartTaskCoroutine(SelectedStoryInfo storyInfo, DeckData deckData)
    {
      StoryStartTask task = new StoryStartTask(storyInfo, deckData);
      yield return NetworkManager.Connect(task, null, null, null, true, false, true, true);
      while (!task.IsResultSuccess)
        yield return null;
    }

    private static IEnumerator FadeoutCoroutine()
    {
      bool fadeoutFinished = false;
      UIManager.GetInstance().CreatFadeClose(() => fadeoutFinished = true);
      while (!fadeoutFinished)
        yield return null;
    }

    private static void GoToBattleScene()
    {
      UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam() { IsShow_CardIntroduction = true };
      UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, param);
    }
  }
}
