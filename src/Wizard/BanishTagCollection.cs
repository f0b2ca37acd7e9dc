/*
 * Holds banish-related tags and also keeps the BanishToken ones in a separate list, so they can be
 * queried without scanning every tag. RegisterExecutingTagActions checks conditions up front but
 * defers the work: it registers a Banish process for the banished card on the situation and queues
 * a closure that later calls Execute with the indices that passed. Execute dispatches each chosen
 * tag by the runtime type of its argument expression. GetBanishTokenIds collects token ids from
 * the separate list, optionally filtered by condition.
 */
using AI.LogicExpression;
using System;
using System.Collections.Generic;

namespace Wizard
{
    public class BanishTagCollection : TagCollection
    {
        /// <summary>
        /// Returned through MANAGED_TAG_TYPES; it is static, so every instance shares the same
        /// array.
        /// </summary>
        static readonly AIPlayTagType[] _managedTypes = new AIPlayTagType[] { AIPlayTagType.BanishToken, AIPlayTagType.BanishDamage };
        /// <summary>
        /// Created lazily when the first BanishToken tag is added and null until then, which
        /// HasBanishToken treats the same as empty.
        /// </summary>
        List<AIPlayTag> _banishTokenTagList = null;

        public bool HasBanishToken { get { return _banishTokenTagList != null && _banishTokenTagList.Count > 0; } }

        protected override AIPlayTagType[] MANAGED_TAG_TYPES
        {
            get
            {
                return _managedTypes;
            }
        }

        #region Constructor
        public BanishTagCollection() : base() { }
        private BanishTagCollection(BanishTagCollection tagCollection)
            : base(tagCollection)
        {
            // Copies into a new list so that adding tags to the clone leaves the source's token
            // list unchanged; the tag objects themselves are shared.
            if (tagCollection.HasBanishToken)
                this._banishTokenTagList = new List<AIPlayTag>(tagCollection._banishTokenTagList);
        }
        #endregion

        public override TagCollection Clone()
        {
            return new BanishTagCollection(this);
        }

        public override void AddTag(AIPlayTag tag)
        {
            base.AddTag(tag);
            // A BanishToken tag goes into both the base list and this list, so the two must be
            // kept in step on removal and on clear.
            if (tag.Type == AIPlayTagType.BanishToken)
            {
                if (this._banishTokenTagList == null) this._banishTokenTagList = new List<AIPlayTag>();
                this._banishTokenTagList.Add(tag);
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Only the contents are emptied; the list object is kept for later AddTag calls.
            if (HasBanishToken) this._banishTokenTagList.Clear();
        }


        protected override void RemoveTagFromManagedTagList(AIPlayTag tag)
        {
            // Removes the tag from the token side list as well, so it stays in step with the base
            // list.
            RemoveTagFromList(_banishTokenTagList, tag);
        }

        /// <summary>
        /// 追放処理情報としてSituationに登録する
        /// </summary>
        public void RegisterExecutingTagActions(
            AIVirtualField field,
            AIVirtualCard tagOwner,
            AIVirtualCard banishedCard,
            List<int> playPtn,
            AISituationInfo situation)
        {
            if (tagOwner.IsDead || !HasTag) return; // カード死亡時は実行しない

            // Conditions are evaluated now, at registration. The deferred Execute therefore runs
            // the tags that passed at this moment, even if the state changes before the situation
            // runs the action.
            var conditionPassedIndexList = GetConditionPassedIndexList(tagOwner, field, playPtn, situation);

            if (conditionPassedIndexList != null && conditionPassedIndexList.Count > 0)
            {
                // 条件が通ったTagが存在する場合のみ実行
                AISituationInfo.ProcessInfo tokenTagProcess = situation.RegisterNewProcessInfo(banishedCard, AISituationTriggerInformation.TriggerType.Banish);
                // The closure captures the index list and all arguments, so Execute runs only when
                // the situation invokes the registered action.
                tokenTagProcess.AddExecutingAction(() =>
                {
                    this.Execute(tagOwner, banishedCard, conditionPassedIndexList, field, playPtn, situation);
                });
            }
        }

        /// <summary>
        ///  複数あるプレイタグの内一部を実行する
        /// </summary>
        /// <param name="tagOwner">プレイタグを所持してるする自分のカード</param>
        /// <param name="banishedCard">追放したカード</param>
        /// <param name="conditionPassedIndexList">実行するタグ配列のインデックスリスト</param>
        public void Execute(
            AIVirtualCard tagOwner, 
            AIVirtualCard banishedCard,
            List<int> conditionPassedIndexList, 
            AIVirtualField field,
            List<int> playPtn, 
            AISituationInfo situation)
        {
            // These checks are repeated because Execute runs later through the queued action, and
            // the owner can be dead by then.
            if (tagOwner.IsDead || !HasTag || conditionPassedIndexList == null || conditionPassedIndexList.Count <= 0) return; // カード死亡時は実行しない

            for (int i = 0; i < conditionPassedIndexList.Count; i++)
            {
                // Skips indices at or beyond the current tag count; for example, index 3 is
                // skipped when only three tags (indices 0 to 2) remain.
                if (TagList.Count > conditionPassedIndexList[i])
                {
                    var tag = TagList[conditionPassedIndexList[i]];
                    // Trigger-and-filter expressions and banish tokens receive the banished card;
                    // any other expression runs without it.
                    var triggerAndFilter = tag.ArgumentExpressions as AITriggerAndTargetFiltersTagBase;
                    if (triggerAndFilter != null)
                    {
                        triggerAndFilter.Execute(tagOwner, field, playPtn, banishedCard, situation);
                    }
                    else
                    {
                        var banishToken = tag.ArgumentExpressions as AIBanishToken;
                        if (banishToken != null)
                        {
                            banishToken.Execute(tagOwner, banishedCard, field, playPtn, situation);
                        }
                        else
                        {
                            tag.ArgumentExpressions.Execute(tagOwner, field, playPtn, situation);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 追放耐性を返す
        /// </summary>
        /// <param name="isCheckCondition">条件をチェックして有効なもののみ返す</param>
        public List<int> GetBanishTokenIds(AIVirtualCard tagOwner, List<int> playPtn, bool isCheckCondition)
        {
            // Returns null, not an empty list, when there is no owner, no token tag, or no tag
            // passes, so callers must check for null.
            if (tagOwner == null || !HasBanishToken) return null;
            var retTokenIdList = (List<int>)null;
            var ownerFeild = tagOwner.SelfField;
            for (int i = 0; i < this._banishTokenTagList.Count; i++)
            {
                var tag = this._banishTokenTagList[i];
                var bToken = tag.ArgumentExpressions as AIBanishToken;
                if (bToken == null)
                    continue;

                // When isCheckCondition is false, every token tag counts regardless of its
                // condition.
                bool passed = isCheckCondition ? tag.CheckCondition(tagOwner, playPtn, tagOwner.SelfField, null) : true;

                if (passed)
                {
                    var tagBToken = ((AIBanishToken)(this._banishTokenTagList[i].ArgumentExpressions));
                    if (retTokenIdList == null) retTokenIdList = new List<int>();
                    // Ids from all passing tags are appended in list order, and duplicates are
                    // kept.
                    retTokenIdList.AddRange(tagBToken.GetTokenIds(tagOwner, playPtn, null));
                }
            }
            return retTokenIdList;
        }
    }
}
