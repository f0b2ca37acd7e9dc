/*
 * Gives a damage barrier to the base class's targets in the simulation. The barrier is built once,
 * at parse time, from the last two expressions: the cut-or-clip type is second to last and its
 * value is last. RunTagMethod hands the whole effect to that simulator on every call. Targets are
 * filtered with the same status-effective filtering that AIBreakDamage uses.
 */
namespace Wizard
{
    // ファミリー：[種族]へのダメージによるシンの肥大を[バリア値][カットorクリップ]
    public class AIBuffBarrier : AITriggerAndTargetFiltersTagBase
    {
        private AIBarrierSimulator _barrierSimulator;

        protected override int NON_FILTER_FIRST_OFFSET
        {
            get
            {
                return CUT_OR_CLIP_TYPE_OFFSET;
            }
        }

        private readonly int CUT_OR_CLIP_TYPE_OFFSET = 2;

        private readonly int CUT_OR_CLIP_VALUE_OFFSET = 1;

        public AIBuffBarrier(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);

            // RunTagMethod uses _barrierSimulator without a null check, so it depends on this
            // assignment having run.
            _barrierSimulator = AIPlayTagInitializingUtility.CreateBarrierSimulator(_exprList, CUT_OR_CLIP_TYPE_OFFSET, CUT_OR_CLIP_VALUE_OFFSET);
        }

        protected override void RunTagMethod(System.Collections.Generic.List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, System.Collections.Generic.List<int> playPtn, AISituationInfo situation)
        {
            base.RunTagMethod(targets, field, tagOwner, playPtn, situation);

            // The targets here have already been filtered.
            _barrierSimulator.GiveBarrier(targets, field, tagOwner, playPtn, situation);
        }

        protected override System.Collections.Generic.List<AIVirtualCard> GetFilteredTargets(System.Collections.Generic.List<AIVirtualCard> candidates, AIVirtualCard tagOwner, System.Collections.Generic.List<int> playPtn, AISituationInfo situation, bool isBlockDead = true)
        {
            return AIFilteringUtility.FilteringForStatusEffectiveAbility(candidates, tagOwner, TargetFilters, playPtn, situation, false, isBlockDead);
        }
    }
}
