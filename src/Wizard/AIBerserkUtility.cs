/*
 * Decides whether a side counts as berserk for a planned play. The side's life, minus the life
 * spent by the planned ally cards, is checked against the half-life condition. Failing that, each
 * ForceBerserk tag holder on the same side is asked whether it forces berserk.
 */
using System.Collections.Generic;

namespace Wizard
{
    public static class AIBerserkUtility
    {
        /// <summary>
        /// バーサークになるかどうか
        /// </summary>
        /// <param name="playPtn">プレイする手札のインデックス</param>
        public static bool IsToBeBerserk(AIVirtualField field, List<int> playPtn, AISituationInfo situation, bool isAlly)
        {
            // Life costs are only summed for the ally side with a non-null pattern, so for the
            // enemy the leader's current life is checked unchanged.
            int lifeCost = 0;

            // なくてもよいが、念のため確認
            if (isAlly && (playPtn != null))
            {
                // プレイするカードのうちプレイ時にライフを消費するカードの分を合計する
                for (var index = 0; index < playPtn.Count; index++)
                {
                    // Each entry is an index into AllyHandCards, not a card ID.
                    int i = playPtn[index];
                    BattleCardBase pCost = field.AllyHandCards[i].BaseCard;
                    lifeCost += AIPlayOnSkillUtility.GetLifePenaltyOnPlay(pCost, field.AI);
                }
            }

            // Example: life 20 with planned costs of 2 and 1 checks IsHalfLife(17); the force
            // check only runs if this fails.
            if (SkillConditionHalfLife.IsHalfLife((isAlly ? field.AllyClass : field.EnemyClass).Life - lifeCost)
                || IsForceBerserk(field, playPtn, situation, isAlly))
            {
                return true;
            }
            return false;
        }

        public static bool IsForceBerserk(AIVirtualField field, List<int> playPtn, AISituationInfo situation, bool isAlly)
        {
            var tagList = field.CardListSet.ForceBerserkTagHolders;
            if (tagList == null || tagList.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < tagList.Count; i++)
            {
                AIVirtualCard tagOwner = tagList[i];
                // Holders on the other side are skipped, and the first holder that reports forced
                // berserk ends the search with true.
                if (tagOwner.IsAlly != isAlly)
                {
                    continue;
                }
                if ((tagOwner.TagCollectionContainer.GetTagCollection(AIPlayTagType.ForceBerserk) as ForceBerserkTagCollection).IsForceBerserk(tagOwner, playPtn, situation))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
