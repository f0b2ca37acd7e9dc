using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// [AI] シミュレーションで障壁の付与と除去を担当するクラス
    /// </summary>
    public class AIBarrierSimulator
    {
        /// <summary>
        /// [AI] 操作の対象が属性かダメージか、また完全か一部か
        /// </summary>
        public AIScriptTokenArgType CutOrClipType { get; private set; }
        /// <summary>
        /// [AI] 適応する障壁の値
        /// </summary>
        public AIPolishConvertedExpression CutOrClipValue { get; private set; }
        #region initialize methods
        /// <summary>
        /// [AI] 新しいインスタンスを初期化する
        /// </summary>
        /// <param name="value">[AI] 操作する値</param>
        /// <param name="type">[AI] 操作の仕方</param>
        public AIBarrierSimulator(AIPolishConvertedExpression value, AIScriptTokenArgType type)
        {
            // The value expression is kept unevaluated. It is evaluated each time a barrier is
            // applied, against that call's owner, play pattern and field.
            CutOrClipValue = value;
            CutOrClipType = type;
        }
        #endregion
        /// <summary>
        /// [AI] 障壁の除去量を引数から取り出す
        /// </summary>
        /// <param name="tagOwner">[AI] タグの所有者</param>
        /// <param name="playPtn">[AI] 代入すべき変数が格納されている添え字</param>
        /// <param name="field">[AI] 参照するフィールド</param>
        /// <returns>[AI] 適応する障壁の値</returns>
        private int GetCutOrClipValue(AIVirtualCard tagOwner, List<int> playPtn, AIVirtualField field, AISituationInfo situation)
        {
            // With no expression, the barrier amount is 0.
            if (CutOrClipValue == null)
            {
                return 0;
            }
            // The result is cast to int, so any fractional result is truncated toward zero. For
            // example, 2.7 becomes 2.
            int value = (int)CutOrClipValue.EvalArg(tagOwner, playPtn, field, situation);
            return value;
        }
        #region public methods
        /// <summary>
        /// [AI] 次のターンに使用できる障壁を累積する
        /// </summary>
        /// <param name="targets">[AI] 適応先</param>
        /// <param name="field">[AI] シミュレーションを実行するフィールド</param>
        /// <param name="tagOwner">[AI] タグの所有者</param>
        /// <param name="playPtn">[AI] プレイ添え字</param>
        public void GiveBarrier(List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            // With no targets, the expression is not evaluated at all.
            if (targets == null || targets.Count <= 0)
            {
                return;
            }
            // The amount is evaluated once, from the tag owner's point of view, and the same value
            // is used for every target.
            int value = GetCutOrClipValue(tagOwner, playPtn, field, situation);
            AIBarrierSimulationUtility.AddBarrierToAll(targets, CutOrClipType, AIScriptTokenArgType.ALL_DAMAGE, value, false);
        }
        /// <summary>
        /// [AI] 使用できる障壁の計算に用いるパラメーターの計算を行う
        /// </summary>
        /// <param name="tagOwner">[AI] シミュレーション対象</param>
        /// <param name="playPtn">[AI] プレイ添え字</param>
        /// <param name="simBarrier">[AI] 計算に用いるパラメータ一式</param>
        public void ApplyToCertainTarget(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, ref AIRemoveBarrierSimulationInfo simBarrier)
        {
            // The field comes from tagOwner, so tagOwner must be non-null.
            AIVirtualField field = tagOwner.SelfField;
            int value = GetCutOrClipValue(tagOwner, playPtn, field, situation);
            // simBarrier is passed by ref, so the utility can fill in or replace the caller's
            // struct or reference.
            AIBarrierSimulationUtility.AddRemoveBarrierInfo(ref simBarrier, tagOwner, playPtn, field, situation, CutOrClipType, value);
        }
        /// <summary>
        /// [AI] 障壁減少効果の所有者とその対象がいた場合、障壁の残量を減らす
        /// </summary>
        /// <param name="targets">[AI] 減らす障壁を持つカードのリスト</param>
        /// <param name="owner">[AI] 減らす判定を執り行うカード</param>
        /// <param name="field">[AI] プレイ中の仮想フィールド</param>
        /// <param name="playPtn">[AI] プレイ添え字の参照</param>
        /// <param name="simBarrierList">[AI] 障壁除去の計算に用いるパラメータのリスト</param>
        public void ApplyToTargets(List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, ref List<AIRemoveBarrierSimulationInfo> simBarrierList)
        {
            if (targets == null || targets.Count <= 0)
            {
                return;
            }
            var handler = field.ParamQuery;
            // A null expression gives 0 here, just as GetCutOrClipValue would.
            int value = (this.CutOrClipValue != null) ? this.GetCutOrClipValue(owner, playPtn, field, situation) : 0;
            // simBarrierList is passed by ref, so the caller's list may be created or replaced.
            AIBarrierSimulationUtility.AddRemoveBarrierInfoToTargets(ref simBarrierList, targets, owner, playPtn, field, situation, this.CutOrClipType, value);
        }
        #endregion
    }
}
