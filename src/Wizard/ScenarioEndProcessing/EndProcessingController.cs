using System.Collections;
using Cute;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// シナリオ再生終了後の処理のコントローラー
    /// </summary>
    public class EndProcessingController
    {
        /// <summary>
        /// The order matters: the first-battle setting must come before the report, and the report
        /// before the reset and the reward display, which reads the report's result data.
        /// The tutorial's step moves on after the first-battle setting has read it.
        /// </summary>
        readonly IEndProcessing[] _processings = {
            new FirstBattleSetting(),
            new StoryEndReporter(),
            new TutorialStepUpdater(),
            new ParameterSetter(),
            new StoryRewardDisplay()
        };
 
        /// <summary>
        /// シナリオ終了後処理
        /// </summary>
        public IEnumerator ExecuteCoroutine(EndProcessingParameter param, System.Action finishCallback)
        {
            foreach (var processing in _processings)
            {
                yield return processing.ExecuteCoroutine(param);
            }

            // Called only after every step has finished.
            finishCallback.Call();
        }
    }
}
