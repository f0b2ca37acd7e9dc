/*
 * Resets leftover story battle state after a scenario. The battle settings, BGM and emotion IDs
 * are cleared on retire or after a second half, and the prebuilt-deck flag is cleared only on a
 * retire that came before any story battle.
 */
using System.Collections;

namespace Wizard.ScenarioEndProcessing
{
    /// <summary>
    /// 各パラメーター初期化
    /// </summary>
    public class ParameterSetter : EndProcessingBase
    {
        public override IEnumerator ExecuteCoroutine(EndProcessingParameter param)
        {
            // バトルパラメーターを破棄する
            ClearBattleParameter(param);

            // 構築済みデッキのフラグを破棄
            ClearPreBuildDeckPurchaseFlag(param);
            
            yield break;
        }

        /// <summary>
        /// BGM名、エモーション情報などのバトルパラメーターを破棄
        /// </summary>
        void ClearBattleParameter(EndProcessingParameter param)
        {
            // A first half that ends normally keeps these values, because the following battle
            // still needs them.
            if (param.ScenarioEndType == ScenarioEndType.Retired || param.StoryInfo.IsSecondHalf)
            {
                var dataMgr = GameMgr.GetIns().GetDataMgr();

                dataMgr.ClearSpecialBattleSettingInfo();
                dataMgr.ResetStorySpecialBattleResultSkipFlag();
                // The BGM ID is reset to the literal "NONE" rather than to an empty string, unlike
                // the emotion IDs below.
                dataMgr.SetStoryBgmID("NONE");
                dataMgr.SetPlayerEmotionId(string.Empty);
                dataMgr.SetEnemyEmotionId(string.Empty);
            }
        }

        /// <summary>
        /// 構築済みデッキのフラグを破棄
        /// </summary>
        void ClearPreBuildDeckPurchaseFlag(EndProcessingParameter param)
        {
            // IsStoryBattleDone is reset to false when ChapterSelectionView initializes, so this
            // tests whether a story battle ran since then.
            if (!Data.StoryInfo.IsStoryBattleDone && param.ScenarioEndType == ScenarioEndType.Retired)
            {
                Data.StoryInfo.IsPreBuildDeck = false;
            }
        }
    }
}
