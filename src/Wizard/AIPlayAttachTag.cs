/*
 * Parses a tag-attaching play effect and packages it for the receiver. The raw text is split into
 * words: the first is an expression list whose last three entries are the select type, select
 * count and removal timing, with filters before them, and any further words describe the tag to
 * attach. CreateReceiverInformation bundles the filters, tag, timing, select type and an evaluated
 * select count.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIPlayAttachTag : AITriggerAndTargetFiltersTagBase
    {
        private AIPolishConvertedExpression _selectCountArg;

        public AIPlayTag Tag
        {
            get;
            private set;
        }

        public AIScriptTokenArgType SelectType
        {
            get;
            private set;
        }

        public AIScriptTokenArgType RemoveTiming
        {
            get;
            private set;
        }

        private const int SELECT_TYPE_OFFSET = 3;
        /// <summary>
        /// Tells the base class the select type sits three from the end, matching the trailing
        /// layout read in InitExpressions.
        /// </summary>
        protected override int NON_FILTER_FIRST_OFFSET
        {
            get
            {
                return SELECT_TYPE_OFFSET;
            }
        }
        private const int SELECT_COUNT_OFFSET = 2;
        private const int TIMING_OFFSET = 1;

        public AIPlayAttachTag(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            var words = AIPlayTagInitializingUtility.SplitTagText(text);
            base.InitExpressions(words[0]);

            // Indexes count from the end: with five expressions, select type is index 2, select
            // count 3 and removal timing 4. Select type is checked against LegalSelectTypes, while
            // timing gets no legal list.
            SelectType = AIPlayTagInitializingUtility.CreateSingleArgType(
                _exprList[_exprList.Count - SELECT_TYPE_OFFSET],
                LegalSelectTypes);

            _selectCountArg = _exprList[_exprList.Count - SELECT_COUNT_OFFSET];

            RemoveTiming = AIPlayTagInitializingUtility.CreateSingleArgType(
                _exprList[_exprList.Count - TIMING_OFFSET],
                null);

            // Tag words exist only when the split text is longer than TAG_WORDS_LENTGH; otherwise
            // Tag stays null.
            if (words.Count > AIPlayTag.TAG_WORDS_LENTGH)
            {
                Tag = AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(words[1], words[2], words[3]);
            }
            else
            {
                Tag = null;
            }
        }

        public AIAttachTagReceiverInformation CreateReceiverInformation(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo sitauation)
        {
            var selectCount = GetSelectCount(tagOwner, playPtn, sitauation);
            return new AIAttachTagReceiverInformation(TargetFilters, TriggerFilters, Tag, RemoveTiming, SelectType, selectCount);
        }

        private int GetSelectCount(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
        {
            if (_selectCountArg == null)
            {
                return 0;
            }
            // Evaluated on the owner's own field rather than a passed-in field and truncated to
            // int; a missing argument gives 0.
            return (int)_selectCountArg.EvalArg(tagOwner, playPtn, tagOwner.SelfField, situation);
        }

        protected override void CreateLegalSelectTypes()
        {
            LegalSelectTypes = new AIScriptTokenArgType[]{
                    AIScriptTokenArgType.TARGET_SELECT,
                    AIScriptTokenArgType.SECOND_TARGET_SELECT,
                    AIScriptTokenArgType.ALL_SELECT,
                    AIScriptTokenArgType.RANDOM_SELECT,
                    AIScriptTokenArgType.RANDOM_MULTI_SELECT
            };
        }

        protected override List<AIVirtualCard> GetCandidateRange(AIVirtualField field)
        {
            return field.CardListSet.AllReferableCards;
        }
    }
}
