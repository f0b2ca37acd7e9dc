/*
 * For a tutorial story while the user's tutorial step is still 1, applies the first-battle quality
 * setting; in every other case it does nothing and finishes at once.
 */
using System.Collections;
using static Cute.Toolbox;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// 初回戦闘直後の設定
    /// </summary>
    public class FirstBattleSetting : EndProcessingBase
    {
        public override IEnumerator ExecuteCoroutine(EndProcessingParameter param)
        {
            // The step must still read 1 here, which is why the controller runs this before
            // TutorialStepUpdater.
            if (param.StoryInfo.IsTutorial && Data.Load.data._userTutorial.tutorial_step == 1)
            {
                // StoryEndReporterが呼ばれる前に初回戦闘直後の設定
                QualityManager.SetFirstSetting();
            }

            yield break;
        }
    }
}
