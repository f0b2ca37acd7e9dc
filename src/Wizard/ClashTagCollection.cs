/*
 * Manages a card's clash tags. AddTag keeps presence flags for destroy, damage and barrier tags,
 * plus separate lists for buff and token tags. Clear and RemoveTagFromManagedTagList keep those
 * flags and lists in step with TagList. The query methods then use the flags or lists to skip work
 * before walking the tags. RegisterConditionPassedTagProgress checks conditions at once but queues
 * execution on the situation, while the other methods evaluate damage, barrier, buff and token
 * effects straight away for simulation.
 */
using Wizard;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


namespace Wizard
{
    public class ClashTagCollection : TagCollection
    {
        /// <summary>
        /// These are the clash tag types this collection reports through MANAGED_TAG_TYPES. Only
        /// destroy, damage, barrier, buff and token get their own flag or list here.
        /// </summary>
        private readonly AIPlayTagType[] _managedTagTypes =
        {
            AIPlayTagType.ClashDestroy,
            AIPlayTagType.ClashDamage,
            AIPlayTagType.ClashBarrier,
            AIPlayTagType.ClashBuff,
            AIPlayTagType.ClashSkill,
            AIPlayTagType.ClashRemoveSkill,
            AIPlayTagType.ClashHeal,
            AIPlayTagType.ClashToken,
            AIPlayTagType.ClashBanish,
        };
        protected override AIPlayTagType[] MANAGED_TAG_TYPES
        {
            get { return _managedTagTypes; }
        }


        /// <summary>
        /// These three flags are set in AddTag and cleared in Clear or RemoveTagFromManagedTagList.
        /// The buff and token checks are read from their lists instead.
        /// </summary>
        public bool HasClashDestroy { get; private set; }


        public bool HasClashDamage { get; private set; }


        public bool HasClashBarrier { get; private set; }


        /// <summary>
        /// True only while the buff list exists and is non-empty, so Clear and removal can turn it
        /// off by emptying or nulling the list.
        /// </summary>
        public bool HasClashBuff
        {
            get { return _clashBuffTagList != null && _clashBuffTagList.Count > 0; }
        }


        public bool HasClashToken
        {
            get { return _clashTokenTagList != null && _clashTokenTagList.Count > 0; }
        }


        private List<AIPlayTag> _clashBuffTagList;
        private List<AIPlayTag> _clashTokenTagList;


        public ClashTagCollection()
        {
            HasClashDestroy = false;
            HasClashDamage = false;
            HasClashBarrier = false;
            _clashBuffTagList = null;
            _clashTokenTagList = null;
        }


        /// <summary>
        /// The flags are copied as they are, but the buff and token lists go through CloneTagList.
        /// This keeps the clone's side lists separate from the source's list objects.
        /// </summary>
        private ClashTagCollection(ClashTagCollection param)
            : base(param)
        {
            HasClashDestroy = param.HasClashDestroy;
            HasClashDamage = param.HasClashDamage;
            HasClashBarrier = param.HasClashBarrier;
            _clashBuffTagList = AIPlayTagInitializingUtility.CloneTagList(param._clashBuffTagList);
            _clashTokenTagList = AIPlayTagInitializingUtility.CloneTagList(param._clashTokenTagList);
        }


        public override TagCollection Clone()
        {
            return new ClashTagCollection(this);
        }


        /// <summary>
        /// Conditions are checked now, against the owner's own field and its BestPlayPtn. The
        /// passing tags are captured in a closure that runs later, when the situation carries out
        /// the registered process.
        /// </summary>
        public void RegisterConditionPassedTagProgress(AIVirtualCard tagOwner, AISituationInfo situation)
        {
            // 타고 있는 태그가 없으면 연산 스킵
            if (!HasTag) return;

            List<AIPlayTag> conditionPassedList = null;

            // 필드
            AIVirtualField field = tagOwner.SelfField;

            // 태그수
            for (int i = 0; i < TagList.Count; i++)
            {
                // 태그 객체
                AIPlayTag tag = TagList[i];

                // 조건 체크
                bool isConditionPassed = tag.CheckCondition(tagOwner, field.BestPlayPtn, field, situation);

                // 조건 충족했으면 리스트로 저장.
                if (isConditionPassed)
                {
                    // The list starts as null and is replaced by whatever AddElementToList
                    // returns, so it stays null if no tag passes.
                    conditionPassedList = AIParamQuery.AddElementToList(tag, conditionPassedList);
                }
            }

            if (conditionPassedList != null && conditionPassedList.Count > 0)
            {
                    // Nothing is registered when no tag passed, so no empty process entry is added
                    // to the situation.
                    situation.RegisterNewProcessInfo(tagOwner, AISituationTriggerInformation.TriggerType.Undefined)
                    .AddExecutingAction(() =>
                        {
                            for (int i = 0; i < conditionPassedList.Count; i++)
                            {
                                // The owner's state is read again on each iteration when the
                                // action runs. If an earlier tag's effect kills the owner, the
                                // later tags are skipped.
                                if (tagOwner.IsDead)
                                {
                                    continue;
                                }

                                var tag = conditionPassedList[i];
                                // Trigger-and-filter arguments take an extra trigger card, and
                                // here the owner itself is passed as that trigger.
                                if (tag.ArgumentExpressions is AITriggerAndTargetFiltersTagBase)
                                {
                                    (tag.ArgumentExpressions as AITriggerAndTargetFiltersTagBase).Execute(tagOwner, field, field.BestPlayPtn, tagOwner, situation);
                                }
                                else
                                {
                                    tag.ArgumentExpressions.Execute(tagOwner, field, field.BestPlayPtn, situation);
                                }
                            }
                        });
            }
        }


        /// <summary>
        /// Uses the HasClashDestroy flag to avoid a scan, then returns true at the first
        /// ClashDestroy tag whose condition passes for the given play pattern.
        /// </summary>
        public bool IsActiveClashDestroy(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            // 죽었거나 보유 태그가 없으면 패스
            if (tagOwner.IsDead || !HasClashDestroy)
            {
                return false;
            }

            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                if (tag.Type == AIPlayTagType.ClashDestroy && tag.CheckCondition(tagOwner, playPtn, tagOwner.SelfField, situation))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Does anything only when the collection holds a ClashDamage tag. Tags are walked in
        /// TagList order: each passing ClashBarrier tag is applied to the simulated barrier list as
        /// it is reached. The method returns true at the first passing ClashDamage tag that
        /// predicts another remaining attacker will die, so barrier tags after that point are not
        /// applied.
        /// </summary>
        public bool IsDamageKillOtherAllyAttacker(AIVirtualCard tagOwner, AISituationInfo situation, List<AIVirtualCard> restAttackers, AIVirtualField field)
        { 

			if (HasClashDamage)
			{
				List<AIRemoveBarrierSimulationInfo> simInfoList = field.AllAttackBarrierList;

				for (int i = 0; i < TagList.Count; i++)
				{
					AIPlayTag tag = TagList[i];

					// Conditions here use EnemyAI.EmptyPlayPtn, while the kill prediction below
					// uses field.BestPlayPtn.
					if (tag.Type != AIPlayTagType.ClashDamage && tag.Type != AIPlayTagType.ClashBarrier) continue;

					if (!tag.CheckCondition(tagOwner, EnemyAI.EmptyPlayPtn, field, situation)) continue;

					if (tag.Type == AIPlayTagType.ClashDamage)
					{
						if ((tag.ArgumentExpressions as AIClashDamage).WillOtherAttackerbeKilled(tagOwner, situation, restAttackers, field, field.BestPlayPtn))
						{
							return true;
						}
					}
					else if (tag.Type == AIPlayTagType.ClashBarrier)
					{
						(tag.ArgumentExpressions as AIClashBarrier).ApplyToTargets(tagOwner, tagOwner, EnemyAI.EmptyPlayPtn, field,
							situation, ref simInfoList);
					}
				}
			}

			return false;
        }

        /// <summary>
        /// Adds up the expected damage of every ClashDamage tag without checking their conditions,
        /// using the owner's own field and BestPlayPtn each time. It returns 0 when there is no
        /// ClashDamage tag.
        /// </summary>
        public int GetClashDamageExpectation(AIVirtualCard tagOwner)
        {
            int total = 0;

            if (HasClashDamage)
            {
                for (int i = 0; i < TagList.Count; i++)
                {
                    AIPlayTag tag = TagList[i];
                    if (tag.Type != AIPlayTagType.ClashDamage) continue;

                    AIClashDamage clashDamage = tag.ArgumentExpressions as AIClashDamage;

					AIVirtualField field = tagOwner.SelfField;

					AIParamQuery query = field.ParamQuery;
					List<int> playPtn = field.BestPlayPtn;

					total += clashDamage.GetClashDamageExpectation(tagOwner, field, playPtn);
                }
            }

            return total;
        }

        /// <summary>
        /// Applies every tag whose argument is an AIClashBarrier to a single barrier target,
        /// whatever the tag type, with no condition check here. simBarrier is passed by ref, so
        /// each tag sees the changes made by the tags before it.
        /// </summary>
        public void ApplyClashBarrierSimulationInfoToCertainTarget(AIVirtualCard tagOwner, AIVirtualCard triggerCard, AIVirtualCard barrierTarget, AISituationInfo situation, ref AIRemoveBarrierSimulationInfo simBarrier)
        {
            for (int i = 0; i < TagList.Count; i++)
            {
                AIClashBarrier clashBarrier = TagList[i].ArgumentExpressions as AIClashBarrier;

                if (clashBarrier != null)
                {
                    clashBarrier.ApplyToCertainTarget(tagOwner, triggerCard, barrierTarget, EnemyAI.EmptyPlayPtn, situation, ref simBarrier);
                }
            }
        }

        /// <summary>
        /// Adds to the caller's ref totals rather than overwriting them, so the caller must set
        /// them up first. For example, two passing buff tags that give the attacker +1 and +2
        /// attack raise attackerAtkBuff by 3.
        /// </summary>
        public void GetBuffValueToSituationForInstantAttackEvaluation(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, ref int attackerAtkBuff, ref int targetLifeBuff)
        {
            // Only attack actions are evaluated, because the buffs are read for the situation's
            // Actor and ActionTarget.
            if (!HasClashBuff || situation.ActionType != EnemyAI.AI_CARD_ACTION_TYPE_ATTACK) return;
            
            for (int i = 0; i < _clashBuffTagList.Count; i++)
            {
                AIPlayTag tag = _clashBuffTagList[i];
                if (tag.CheckCondition(owner, playPtn, field, situation))
                {
                    AIClashBuff clashBuff = tag.ArgumentExpressions as AIClashBuff;

                    AISimulationBuffInfo tempAttackerBuff = clashBuff.GetBuffToTarget(owner, field, situation.Actor, playPtn, situation);
                    AISimulationBuffInfo tempTargetBuff = clashBuff.GetBuffToTarget(owner, field, situation.ActionTarget, playPtn, situation);

                    // Only attack buffs to the actor and life buffs to the target count toward the
                    // totals. A null buff means that tag gives nothing to that card.
                    if (tempAttackerBuff != null) attackerAtkBuff += tempAttackerBuff.TotalAttackBuff;
                    if (tempTargetBuff != null) targetLifeBuff += tempTargetBuff.TotalLifeBuff;
                }
            }
        }

        /// <summary>
        /// Collects the token ids from token tags. When isCheckCondition is false, every token tag
        /// counts whatever its condition. Returns null when no ids are gathered.
        /// </summary>
        public List<int> GetClashTokenIds(AIVirtualCard tagOwner, List<int> playPtn, bool isCheckCondition)
        {
            if (!HasTag || !HasClashToken)
            {
                return null;
            }

            List<int> resultIds = null;
            for (int i = 0; i < _clashTokenTagList.Count; i++)
            {
                AIPlayTag tag = _clashTokenTagList[i];
                // The condition is checked with a null situation, because this query has no
                // situation to hand.
                if (isCheckCondition == false || tag.CheckCondition(tagOwner, playPtn, tagOwner.SelfField, null) == true)
                {
                    // Only token tags whose argument is an AICommonTokenArgument can add ids;
                    // other token tags give nothing.
                    if(tag.ArgumentExpressions is AICommonTokenArgument)
                    {
                        List<int> tokenids = (tag.ArgumentExpressions as AICommonTokenArgument).GetTokenIds(tagOwner, playPtn, null);
                        if(tokenids != null)
                        {
                            resultIds = AIParamQuery.AddRangeToList(tokenids, resultIds);
                        }
                    }
                }
            }

            return resultIds;
        }

        public override void AddTag(AIPlayTag tag)
        {
            // The base collection records the tag first. The flags and side lists below only
            // mirror its type.
            base.AddTag(tag);

            if (tag.Type == AIPlayTagType.ClashDestroy)
            {
                HasClashDestroy = true;
            }

            if (tag.Type == AIPlayTagType.ClashDamage)
            {
                HasClashDamage = true;
            }

            if (tag.Type == AIPlayTagType.ClashBarrier)
            {
                HasClashBarrier = true;
            }

            if (tag.Type == AIPlayTagType.ClashBuff)
            {
                _clashBuffTagList = AIParamQuery.AddElementToList(tag, _clashBuffTagList);
            }

            if (tag.Type == AIPlayTagType.ClashToken)
            {
                _clashTokenTagList = AIParamQuery.AddElementToList(tag, _clashTokenTagList);
            }
        }

        /// <summary>
        /// base.Clear empties TagList, and then the flags and side lists are reset so the Has*
        /// answers match an empty collection.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            HasClashDestroy = false;
            HasClashDamage = false;
            HasClashBarrier = false;

            if (HasClashBuff)
            {
                _clashBuffTagList.Clear();
                _clashBuffTagList = null;
            }

            if (HasClashToken)
            {
                _clashTokenTagList.Clear();
                _clashTokenTagList = null;
            }
        }

        /// <summary>
        /// A flag is cleared only when TagList holds no other tag of the removed tag's type, so
        /// removing one of two ClashDamage tags leaves HasClashDamage true. Buff and token tags are
        /// removed from their side lists instead.
        /// </summary>
        protected override void RemoveTagFromManagedTagList(AIPlayTag tag)
        {
            if (TagList == null) return;

            if (tag.Type == AIPlayTagType.ClashDestroy)
            {
                if (!TagList.Any(t => t.Type == AIPlayTagType.ClashDestroy))
                {
                    HasClashDestroy = false;
                    return;
                }
            }

            if (tag.Type == AIPlayTagType.ClashDamage)
            {
                if (!TagList.Any(t => t.Type == AIPlayTagType.ClashDamage))
                {
                    HasClashDamage = false;
                    return;
                }
            }

            if (tag.Type == AIPlayTagType.ClashBarrier)
            {
                if (!TagList.Any(t => t.Type == AIPlayTagType.ClashBarrier))
                {
                    HasClashBarrier = false;
                    return;
                }
            }

            if (RemoveTagFromList(_clashBuffTagList, tag))
            {
                return;
            }

            if (RemoveTagFromList(_clashTokenTagList, tag))
            {
                return;
            }
        }
    }
}
