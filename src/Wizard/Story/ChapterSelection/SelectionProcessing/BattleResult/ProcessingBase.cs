/*
 * Base for chain steps: each step does its work, then hands the same parameter to NextProcessing.
 */
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    /// <summary>
    /// バトル後の処理基底クラス
    /// </summary>
    public abstract class ProcessingBase : IProcessing
    {
        public abstract void Execute(Parameter param);
        public IProcessing NextProcessing { get; set; }

        protected void ExecuteNextProcessing(Parameter param)
        {
            // A null next step ends the chain.
            NextProcessing?.Execute(param);
        }
    }
}
