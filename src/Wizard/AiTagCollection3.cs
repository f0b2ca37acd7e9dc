/*
 * Four tag collections each run their tags against a card's own field and a play pattern, and each
 * turns the tags that pass their conditions into one answer. CostBonusTagCollection adds up
 * integer cost bonuses. CountdownShieldTagCollection answers whether any countdown-shield tag
 * passes. DamageEvoTagCollection returns the tags that pass. DiscardedBonusTagCollection adds up
 * float bonuses for a discarded card. Each class copies itself through a private or public copy
 * constructor that hands the source to the base TagCollection constructor.
 */
using Wizard;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// Sums cost bonuses from tags whose conditions pass, for a card that is alive but not on the
    /// field.
    /// </summary>
    public class CostBonusTagCollection : TagCollection
    {
        public CostBonusTagCollection()
        {
        }
        private CostBonusTagCollection(CostBonusTagCollection param)
            : base(param)
        {
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the base class copies the tag state and
        /// the new object keeps this concrete type.
        /// </summary>
        public override TagCollection Clone()
        {
            return new CostBonusTagCollection(this);
        }

        public int GetCostBonus(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            int costBonus = 0;

            // A null, dead or on-field owner, or an empty collection, yields a bonus of 0 without
            // evaluating any tag.
            if (tagOwner == null || tagOwner.IsDead || tagOwner.IsOnField == true || !HasTag)
            {
                return costBonus;
            }

            AIVirtualField field = tagOwner.SelfField;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.CheckCondition(tagOwner, playPtn, field, situation) == true)
                {
                    // Each tag's value is cast to int on its own before it is added, so passing
                    // tags worth 1.0 and 2.7 give 1 + 2 = 3, not 3.7 rounded.
                    costBonus += (int)tag.EvalArg(tagOwner, playPtn, field, situation);
                }
            }

            return costBonus;
        }
    }


    public class CountdownShieldTagCollection : TagCollection
    {
        public CountdownShieldTagCollection()
        {
        }

        private CountdownShieldTagCollection(CountdownShieldTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new CountdownShieldTagCollection(this);
        }

        /// <summary>
        /// Returns true at the first CountdownShield tag whose condition passes; tags of any other
        /// type are skipped. The condition is checked against tagOwner.SelfField, not against the
        /// field argument.
        /// </summary>
        public bool IsEnabledTag(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
        {
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.Type == AIPlayTagType.CountdownShield)
                {
                    if (tag.CheckCondition(tagOwner, playPtn, tagOwner.SelfField, situation) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class DamageEvoTagCollection : TagCollection
    {
        public DamageEvoTagCollection()
        {
        }

        DamageEvoTagCollection(DamageEvoTagCollection tagCollection)
            : base(tagCollection)
        { }

        public override TagCollection Clone()
        {
            return new DamageEvoTagCollection(this);
        }

        public void Execute(AIVirtualCard tagOwner, List<AIVirtualCard> damagedCards, List<int> playPtn, AISituationInfo situation)
        {
        }

        /// <summary>
        /// Returns the tags whose conditions pass, in TagList order. The result is null, not an
        /// empty list, when the owner is dead, the collection has no tags, or no tag passes.
        /// tagOwner must not be null.
        /// </summary>
        public List<AIPlayTag> GetConditionPassedTagList(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            if (tagOwner.IsDead || !HasTag)
            {
                return null;
            }

            // The list is created only when the first tag passes, so callers must check for null
            // rather than for Count == 0.
            List<AIPlayTag> tagList = null;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
				if (tag.CheckCondition(tagOwner, playPtn, tagOwner.SelfField, situation))
                {
                    if (tagList == null)
                    {
                        tagList = new List<AIPlayTag>();
                    }

                    tagList.Add(tag);
                }
            }

            return tagList;
        }
    }


    public class DiscardedBonusTagCollection : TagCollection
    {
        public DiscardedBonusTagCollection()
        {
        }

        public DiscardedBonusTagCollection(DiscardedBonusTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new DiscardedBonusTagCollection(this);
        }

        /// <summary>
        /// Adds up float bonuses for an owner that is alive and not on the field. isIgnoreInBattle
        /// is passed unchanged to each passing tag's bonus argument.
        /// </summary>
        public float GetDiscardedBonus(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isIgnoreInBattle)
        {
            if (tagOwner == null || tagOwner.IsDead || tagOwner.IsOnField == true)
            {
                return 0;
            }

            float totalBonus = 0;

            AIVirtualField field = tagOwner.SelfField;

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.CheckCondition(tagOwner, playPtn, field, situation) == true)
                {
                    // Every tag that passes is treated as carrying an
                    // AIBonusArgumentWithIgnoreInBattle argument, and that argument supplies the
                    // bonus value.
                    AIBonusArgumentWithIgnoreInBattle bonusValue = tag.ArgumentExpressions as AIBonusArgumentWithIgnoreInBattle;

                    totalBonus += bonusValue.GetBonusValue(tagOwner, playPtn, situation, isIgnoreInBattle);
                }
            }

            return totalBonus;
        }
    }
}
