/*
 * Removes every skill from the targets of a triggered tag. It reads the select type from the last
 * parsed expression. After the base tag behaviour has run, it strips skills from all targets only
 * when that type is ALL_SELECT.
 */
using System.Collections.Generic;


namespace Wizard
{
    public class AIClashRemoveSkill : AITriggerAndTargetFiltersTagBase
    {
        protected override int NON_FILTER_FIRST_OFFSET
        {
            get { return 1; }
        }

        private const int SELECT_TYPE_ARG_INDEX = 1;

        public AIScriptTokenArgType SelectType { get; private set; }

        public AIClashRemoveSkill(string text) : base(text) { }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            AIScriptTokenArgType type = AIScriptTokenArgType.NONE;
            // If the last expression is not a legal select type, SelectType keeps its default
            // value. In that case RunTagMethod changes no card.
            if (IsLegalSelectType(_exprList[_exprList.Count - 1], out type))
            {
                SelectType = type;
            }
        }

        protected override void RunTagMethod(List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner,
            List<int> playPtn,
            AISituationInfo situation)
        {
            base.RunTagMethod(targets, field, tagOwner, playPtn, situation);
            // The base behaviour always runs first. Select types other than ALL_SELECT leave the
            // targets untouched.
            switch (SelectType)
            {
                case AIScriptTokenArgType.RANDOM_SELECT:
                    //do nothing
                    break;
                case AIScriptTokenArgType.ALL_SELECT:
                    for (int i = 0; i < targets.Count; i++)
                    {
                        targets[i].RemoveAllSkills();
                    }

                    break;
            }
        }
    }
}
