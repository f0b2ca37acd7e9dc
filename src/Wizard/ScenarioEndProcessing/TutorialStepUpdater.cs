using System.Collections;
using static Cute.Toolbox;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// The main tutorial's report: a chapter's story played to its end brings the tutorial to the
    /// chapter's step (the tutorial master's), which then picks the next scene.
    /// </summary>
    public class TutorialStepUpdater : EndProcessingBase
    {
        public override IEnumerator ExecuteCoroutine(EndProcessingParameter param)
        {
            var storyInfo = param.StoryInfo;
            if (!storyInfo.IsTutorial || storyInfo.ChapterData.TutorialStep <= Data.Load.data._userTutorial.tutorial_step)
            {
                yield break;
            }

            var task = new TutorialUpdateTask();
            task.SetParameter(storyInfo.ChapterData.TutorialStep);
            yield return NetworkManager.Connect(task);
            while (!task.IsResultSuccess)
            {
                yield return null;
            }
        }
    }
}
