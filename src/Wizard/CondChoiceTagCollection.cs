/*
 * Chooses targets for a choice effect from the card ids named by tags whose conditions pass. One
 * overload returns only the cards those tags match. The other fills up to a fixed number of picks,
 * first from passing tags and then from the candidates in order.
 */
using System.Collections;
using System.Collections.Generic;
using Wizard;
using UnityEngine;
using System.Linq;


namespace Wizard
{
    public class CondChoiceTagCollection : TagCollection
    {
        public CondChoiceTagCollection()
        {
        }

        private CondChoiceTagCollection(CondChoiceTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new CondChoiceTagCollection(this);
        }

        /// <summary>
        /// For each passing tag, its first id is matched against CardId, and the first candidate
        /// with that id is added. Returns null when there are no tags.
        /// </summary>
        public List<BattleCardBase> GetCondChoiceTargets(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, IEnumerable<BattleCardBase> candidates)
        {
            if (!HasTag) return null;

            List<BattleCardBase> curContainer = null;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];

                if (tag.CheckCondition(owner, playPtn, field, null) == true)
                {
                    int id = tag.EvalID(0);

                    curContainer = AIParamQuery.AddElementToList(candidates.FirstOrDefault(c => c.CardId == id), curContainer);
                }
            }

            return curContainer;
        }

        /// <summary>
        /// Returns exactly choiceCount picks, unless choiceCount is zero or less. Tag matches come
        /// first, by BaseId, in TagList order, and any remaining slots are filled from the
        /// candidates in list order.
        /// </summary>
        public List<AIVirtualCard> GetCondChoiceTargets(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, List<AIVirtualCard> candidates, int choiceCount)
        {
            // Throws when the collection has no tags or when there are fewer candidates than
            // picks, so the fill step below can always reach choiceCount.
            if (!HasTag || choiceCount > candidates.Count)
                throw new System.Exception("CondChoiceTagCollection.GetCondChoiceTargets() error!! candidates are not enough!!!!! choiceCount = " + choiceCount);

            List<AIVirtualCard> curContainer = null;
            // This counts the picks still needed. For example, with choiceCount 3 and one passing
            // tag, one slot is filled by the tag match and two are left for the fill loop.
            int curContainerCount = choiceCount;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];

                if (tag.CheckCondition(owner, playPtn, field, null) == true)
                {
                    int id = tag.EvalID(0);
                    curContainer = AIParamQuery.AddElementToList(candidates.FirstOrDefault(c => c.BaseId == id), curContainer);

                    curContainerCount--;
                    if (curContainerCount <= 0)
                    {
                        break;
                    }
                }
            }

            // 조건체크한 상황에서 대상이 충분하지 못하면, candidates에서 순서대로 채워준다.
            if (curContainerCount > 0)
            {
                // Candidates already picked by a tag are skipped, so the fill step adds no
                // duplicates.
                for (int i = 0; i < candidates.Count; i++)
                {
                    AIVirtualCard candidate = candidates[i];
                    if (curContainer == null || !curContainer.Contains(candidate))
                    {
                        curContainer = AIParamQuery.AddElementToList(candidate, curContainer);

                        curContainerCount--;
                        if (curContainerCount <= 0)
                        {
                            break;
                        }
                    }
                }
            }

            return curContainer;
        }
    }
}
