/*
 * Final step for tutorial chapters. It fills the selected story info, sets story battle defaults
 * with empty emotions and a fixed sleeve for both sides, and switches scene without any server
 * request. The tutorial step decides the scene: step 21 in a battle chapter goes to the battle
 * scene with a chapter tutorial battle manager, and any other case goes to the scenario scene.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class TutorialStoryStarter : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
      TutorialStoryStarter.RegisterSelectedStoryInfo(param);
      TutorialStoryStarter.RegisterBattleData();
      TutorialStoryStarter.ChangeScene(param.SectionData, param.ChapterData);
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

    private static void RegisterBattleData()
    {
      DataMgr instance = GameMgr.GetIns().GetDataMgr();
      instance.m_BattleType = DataMgr.BattleType.Story;
      instance.SetPlayerEmotionId(string.Empty);
      instance.SetEnemyEmotionId(string.Empty);
      instance.SetPlayerSleeveId(3000011L);
      instance.SetEnemySleeveId(3000011L);
    }

    private static void ChangeScene(StorySectionData sectionData, StoryChapterData chapterData)
    {
      int num;
      // A tutorial section uses the user's current tutorial step. A replay takes the chapter's
      // step, also storing it in the user's tutorial_replay_step.
      if (sectionData.IsTutorial)
        num = Data.Load.data._userTutorial.tutorial_step;
      else
        num = Data.Load.data._userTutorial.tutorial_replay_step = chapterData.TutorialStep;
      UIManager.ViewScene nextViewScene = UIManager.ViewScene.Scenario;
      if (num == 21 && chapterData.IsDoBattle)
      {
        nextViewScene = UIManager.ViewScene.Battle;
        GameMgr.GetIns().SetTutorialBattleManager(GameMgr.TutorialBattleType.Chapter3);
      }
      // Dialogs are kept through the change, and the card introduction shows only for the battle
      // scene.
      UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam() { IsShow_CardIntroduction = (nextViewScene == UIManager.ViewScene.Battle), IsDestroy_AllDialog = false };
      UIManager.GetInstance().ChangeViewScene(nextViewScene, param);
    }
  }
}
