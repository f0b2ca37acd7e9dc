/*
 * Converts script argument tokens into barrier and damage types, and uses them to add or strip
 * damage-cut and damage-clipping barriers on virtual cards, or to record planned barrier removals
 * in simulation info entries. The list methods resolve the types once, then call AddBarrier or
 * DepriveBarrier per card; these switch on the barrier type and delegate to the card's
 * BarrierInfoCollection. An unknown barrier token logs an error and becomes None, which matches no
 * case, so nothing changes. An unknown damage token logs an error and falls back to All. The
 * removal path keeps one AIRemoveBarrierSimulationInfo per card in a list passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
    /// <summary>
    /// バリアーをシミュレートしたり、そのときの値を計算する静的クラス。
    /// </summary>
    public static class AIBarrierSimulationUtility
    {
        /// <summary>
        /// リストにあるキャラにバリアーを追加する関数
        /// </summary>
        public static void AddBarrierToAll(List<AIVirtualCard> targets, AIScriptTokenArgType barrierTypeArgument, AIScriptTokenArgType damageTypeArgument, int barrierValue, bool isDuplicateCheck = false)
        {
            // Both conversions run once before the loop, so an invalid token logs a single error
            // rather than one per target.
            AIBarrierType barrierType = GetBarrierTypeFromArgType(barrierTypeArgument);
            AIDamageType damageType = GetDamageTypeFromArgType(damageTypeArgument);
            for (int i = 0; i < targets.Count; i++)
            {
                AddBarrier(targets[i], barrierType, barrierValue, damageType, isDuplicateCheck);
            }
        }

        // 指定のターゲットのうちキャンディデートに含まれるキャラにバリアーを追加する
        public static void AddBarrierToTarget(AISituationInfo situation,
            List<AIVirtualCard> candidates, AIScriptTokenArgType barrierTypeArgument, AIScriptTokenArgType damageTypeArgument,
            int barrierValue, AIScriptTokenArgType whichTarget)
        {
            // The cards come from the situation's chosen target, not from candidates; with no
            // target or an empty target the method returns without touching any card.
            AISelectedTargetInfo target = situation.GetSituationTarget(whichTarget);
            if (target == null || !target.HasTarget)
            {
                return;
            }

            List<AIVirtualCard> targetList = target.Targets;

            AIBarrierType barrierType = GetBarrierTypeFromArgType(barrierTypeArgument);
            AIDamageType damageType = GetDamageTypeFromArgType(damageTypeArgument);

            for (int i = 0; i < targetList.Count; i++)
            {
                AIVirtualCard barrierTarget = targetList[i];

                // Only cards present in both the situation target and candidates receive the
                // barrier, so candidates acts as a filter on the target list.
                if (!candidates.Contains(barrierTarget))
                {
                    continue;
                }

                // Unlike AddBarrierToAll, the duplicate check is always off here.
                AddBarrier(barrierTarget, barrierType, barrierValue, damageType, false);
            }
        }


        /// <summary>
        /// バリアーを足す際の関数
        /// </summary>
        public static void AddBarrier(AIVirtualCard barrierTarget, AIBarrierType barrierType, int barrierValue, AIDamageType damageType, bool isDuplicateCheck)
        {
            // AIBarrierType.None, returned for an illegal token, hits no case and leaves the card
            // unchanged.
            switch (barrierType)
            {
                case AIBarrierType.DamageCut:
                    // ダメージカットを追加
                    barrierTarget.BarrierInfoCollection.AddDamageCutInfo(barrierValue, damageType, isDuplicateCheck);
                    break;
                case AIBarrierType.DamageClipping:
                    // ダメージ上限設定を追加
                    barrierTarget.BarrierInfoCollection.AddDamageClippingInfo(barrierValue, damageType, 9999, isDuplicateCheck);
                    break;
            }
        }


        /// <summary>
        /// リストにあるキャラのバリアーを剥奪する関数
        /// </summary>
        public static void DepriveBarrierToAll(List<AIVirtualCard> targets, AIScriptTokenArgType barrierTypeArgument, AIScriptTokenArgType damageTypeArgument, int barrierValue)
        {
            AIBarrierType barrierType = GetBarrierTypeFromArgType(barrierTypeArgument);
            AIDamageType damageType = GetDamageTypeFromArgType(damageTypeArgument);
            for (int i = 0; i < targets.Count; i++)
            {
                DepriveBarrier(targets[i], barrierType, barrierValue, damageType);
            }
        }


        /// <summary>
        /// 指定のバリアーを剥奪する
        /// </summary>
        private static void DepriveBarrier(AIVirtualCard barrierTarget, AIBarrierType barrierType, int barrierValue, AIDamageType damageType)
        {
            // As in AddBarrier, None or any other value falls through with no effect.
            switch (barrierType)
            {
                case AIBarrierType.DamageCut:
                    // ダメージカットを剥奪
                    barrierTarget.BarrierInfoCollection.DepriveDamageCut(barrierValue, damageType);
                    break;
                case AIBarrierType.DamageClipping:
                    // ダメージ上限設定を剥奪
                    barrierTarget.BarrierInfoCollection.DepriveDamageClipping(barrierValue, damageType, 9999);
                    break;
            }
        }


        /// <summary>
        /// スクリプト引数からバリアータイプに変換する関数
        /// </summary>
        public static AIBarrierType GetBarrierTypeFromArgType(AIScriptTokenArgType barrierTypeArgument)
        {
            switch (barrierTypeArgument)
            {
                case AIScriptTokenArgType.DAMAGE_CUT: return AIBarrierType.DamageCut;
                case AIScriptTokenArgType.DAMAGE_CLIP: return AIBarrierType.DamageClipping;
                // Any other token, such as a damage-type token passed by mistake, is logged and
                // mapped to None.
                default:
                    AIConsoleUtility.LogError("AIBarrierSimulationUtility.GetBarrierTypeFromArgType() error!! argument " + barrierTypeArgument + " is illegal!!!!!");
                    return AIBarrierType.None;
            }
        }


        /// <summary>
        /// スクリプト引数からダメージタイプに変換する関数
        /// </summary>
        public static AIDamageType GetDamageTypeFromArgType(AIScriptTokenArgType damageTypeArgument)
        {
            switch (damageTypeArgument)
            {
                case AIScriptTokenArgType.SKILL_DAMAGE: return AIDamageType.Skill;
                case AIScriptTokenArgType.ATTACK_DAMAGE: return AIDamageType.Attack;
                case AIScriptTokenArgType.SPELL_DAMAGE: return AIDamageType.Spell;
                case AIScriptTokenArgType.ALL_DAMAGE: return AIDamageType.All;
                default:
                    AIConsoleUtility.LogError("AIBarrierSimulationUtility.GetDamageTypeFromArgType() error!! argument " + damageTypeArgument + " is illegal!!!!!");
                    // The fallback is All rather than a none value, so callers still add or remove
                    // the barrier under All after the error is logged.
                    return AIDamageType.All;
            }
        }

        /// <summary>
        /// simBarrierList may be null on entry; the return of AIParamQuery.AddElementToList
        /// replaces it, and ref lets the caller see that reference.
        /// </summary>
        public static void AddRemoveBarrierInfoToTargets(ref List<AIRemoveBarrierSimulationInfo> simBarrierList, List<AIVirtualCard> targets, AIVirtualCard tagOwner, List<int> playPtn, AIVirtualField field, AISituationInfo situation, AIScriptTokenArgType barrierType, int barrierValue)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                AIVirtualCard target = targets[i];

                AIRemoveBarrierSimulationInfo simBarrier = null;
                if (simBarrierList != null)
                {
                    // Entries are matched with IsSameCard, so repeated calls for the same card add
                    // onto one entry instead of creating duplicates.
                    simBarrier = simBarrierList.Find(info => info.Owner.IsSameCard(target));
                }

                // シミュレーションの情報を足しておく
                if (simBarrier == null)
                {
                    simBarrier = new AIRemoveBarrierSimulationInfo(target);
                    simBarrierList = AIParamQuery.AddElementToList(simBarrier, simBarrierList);
                }
                // A new entry is put into the list before its amounts are added, so the list holds
                // every card that was processed.
                AddRemoveBarrierInfo(ref simBarrier, tagOwner, playPtn, field, situation, barrierType, barrierValue);
            }
        }

        // 指定のターゲットにバリアー剥奪の情報を加算する
        public static void AddRemoveBarrierInfo(ref AIRemoveBarrierSimulationInfo simBarrier, AIVirtualCard tagOwner, List<int> playPtn,
             AIVirtualField field, AISituationInfo situation, AIScriptTokenArgType barrierType, int barrierValue)
        {
            // This switches on the raw token, not on a converted AIBarrierType; tokens other than
            // the two cases are ignored without logging.
            switch (barrierType)
            {
                case AIScriptTokenArgType.DAMAGE_CUT:
                    // ダメージカット分を剥奪情報に足す。ダメージタイプはシミュレーションしない。All固定
                    simBarrier.AddDamageCutAmount(barrierValue, AIDamageType.All);
                    break;
                case AIScriptTokenArgType.DAMAGE_CLIP:
                    // ダメージクリッピング情報を剥奪情報に足す。ダメージタイプはシミュレーションしない。All固定
                    simBarrier.AddDamageClippingInfo(barrierValue, 9999, AIDamageType.All);
                    break;
            }
        }


        // 処理に使う引数は事前に絞っておく
        public static AIScriptTokenArgType[] LegalBarrierType = new AIScriptTokenArgType[]
        {
            AIScriptTokenArgType.DAMAGE_CUT,
            AIScriptTokenArgType.DAMAGE_CLIP
        };

        // 処理に使う引数は事前に絞っておく
        public static AIScriptTokenArgType[] LegalDamageType = new AIScriptTokenArgType[]
        {
            AIScriptTokenArgType.ALL_DAMAGE
            , AIScriptTokenArgType.SKILL_DAMAGE
            , AIScriptTokenArgType.ATTACK_DAMAGE
            , AIScriptTokenArgType.SPELL_DAMAGE
        };
    }
}
