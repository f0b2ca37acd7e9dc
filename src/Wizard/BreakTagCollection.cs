/*
 * Holds the break-family tag types named in its managed-type table and runs their effects when a
 * card dies. RegisterExecutingTagActions takes the index list from GetConditionPassedIndexList and
 * queues a deferred action on the situation. That action later calls Execute with those indices,
 * and each indexed tag's argument runs as a trigger-and-target filter. BreakAttachTag tags are
 * also kept in a second list, which AddTag, Clear and removal maintain.
 * GetConditionPassedAttachTagReceiverInfoList reads that list to build receiver information.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
    public class BreakTagCollection : TagCollection
    {
        /// <summary>
        /// Holds only the BreakAttachTag entries, alongside the base list. It is null until AddTag
        /// first stores one, and Clear sets it back to null.
        /// </summary>
        private List<AIPlayTag> _breakAttachTagList;

        protected override AIPlayTagType[] MANAGED_TAG_TYPES
        {
            get
            {
                return _managedTagTypes;
            }
        }
        /// <summary>
        /// IsBreakTagType reads this same table, so a type added here counts as a break tag both
        /// for this collection and for that static check.
        /// </summary>
        private static readonly AIPlayTagType[] _managedTagTypes = {
            AIPlayTagType.BreakDamage,
            AIPlayTagType.BreakBuff,
            AIPlayTagType.BreakDestroy,
            AIPlayTagType.BreakHeal,
            AIPlayTagType.BreakAttachTag,
                        AIPlayTagType.BreakAddStack
        };
        public BreakTagCollection()
        {
            _breakAttachTagList = null;
        }
        private BreakTagCollection(BreakTagCollection tagCollection) : base(tagCollection)
        {
            // The attach sub-list is rebuilt through CloneTagList next to the base copy, so a
            // cloned collection keeps its attach entries.
            _breakAttachTagList = AIPlayTagInitializingUtility.CloneTagList(tagCollection._breakAttachTagList);
        }

        public override TagCollection Clone()
        {
            return new BreakTagCollection(this);
        }
        
        public void RegisterExecutingTagActions(AIVirtualField field , AIVirtualCard tagOwner , AIVirtualCard dieCard , List<int> playPtn , AISituationInfo situation)
        {
            if (!HasTag)
            {
                return;
            }

            // The index list is built now, at registration, and captured by the closure. The later
            // Execute call therefore runs exactly these indices.
            List<int> conditionPassedIndexList = GetConditionPassedIndexList(tagOwner, field , playPtn ,situation );
            // Nothing is registered when the list is null or empty, so a death with no passing
            // tags adds no process info for dieCard.
            if((conditionPassedIndexList != null) && (conditionPassedIndexList.Count > 0))
            {
                situation.RegisterNewProcessInfo(dieCard, AISituationTriggerInformation.TriggerType.Undefined).AddExecutingAction(() =>
                {
                    Execute(field, tagOwner, dieCard, playPtn, conditionPassedIndexList, situation);
                });
            }            
        }

        public void Execute(AIVirtualField field, AIVirtualCard tagOwner ,AIVirtualCard dieCard, List<int>playPtn , List<int> tagIndexList , AISituationInfo situation)
        {
            if (!HasTag || tagIndexList == null || tagIndexList.Count <= 0)
            {
                return;
            }

            for(int i = 0; i < tagIndexList.Count; i++)
            {
                // An index at or past the end of TagList is ignored; for example, index 3 is
                // skipped when three tags are held.
                if (TagList.Count > tagIndexList[i])
                {
                    AITriggerAndTargetFiltersTagBase filterTag = (TagList[tagIndexList[i]].ArgumentExpressions as AITriggerAndTargetFiltersTagBase);
                    // The filter runs with field.BestPlayPtn rather than the playPtn argument.
                    filterTag.Execute(tagOwner, field , field.BestPlayPtn , dieCard, situation);
                }   
            }            
        }

        
        
        public static bool IsBreakTagType(AIPlayTagType type)
        {
            return _managedTagTypes.Contains(type);
        }

        public override void AddTag(AIPlayTag tag)
        {
            base.AddTag(tag);
            // The tag always goes into the base list first, and BreakAttachTag entries are also
            // appended to the attach sub-list.
            if (tag.Type == AIPlayTagType.BreakAttachTag)
            {
                _breakAttachTagList = AIParamQuery.AddElementToList(tag, _breakAttachTagList, false);
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (_breakAttachTagList != null)
            {
                _breakAttachTagList.Clear();
                _breakAttachTagList = null;
            }
        }

        protected override void RemoveTagFromManagedTagList(AIPlayTag tag)
        {
            // Only the attach sub-list is handled here.
            RemoveTagFromList(_breakAttachTagList, tag);
        }

        public List<AIAttachTagReceiverInformation> GetConditionPassedAttachTagReceiverInfoList(AIVirtualCard tagOwner, AIVirtualField field)
        {
            if ((_breakAttachTagList == null) || (_breakAttachTagList.Count <= 0))
            {
                return null;
            }

            // Conditions are tested against the field's BestPlayPtn, with no situation.
            List<int> verifyPlayPtn = field.BestPlayPtn;
            List<AIAttachTagReceiverInformation> resultList = null;
            int tagCount = _breakAttachTagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                AIPlayTag tag = _breakAttachTagList[i];
                if (tag.CheckCondition(tagOwner, verifyPlayPtn, field, null))
                {
                    AIBreakAttachTag breakAttachTag = (tag.ArgumentExpressions as AIBreakAttachTag);
                    // The result list is created on the first passing tag. The method returns
                    // null, not an empty list, when no attach tag passes or none are held.
                    if (resultList == null)
                    {
                        resultList = new List<AIAttachTagReceiverInformation>();
                    }
                    resultList.Add(breakAttachTag.CreateReceiverInformation());
                }
            }

            return resultList;
        }
    }
}
