/*
 * Sums a bounce bonus from the tags whose condition passes. Every tag is evaluated against the
 * given field and that field's BestPlayPtn, rather than a caller-supplied play pattern.
 */
using AI.LogicExpression;

namespace Wizard
{
    public class BounceBonusTagCollection : TagCollection
    {

        public BounceBonusTagCollection()
            : base()
        {
        }
        private BounceBonusTagCollection(BounceBonusTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new BounceBonusTagCollection(this);
        }

        public float GetBounceBonus(AIVirtualField field, AIVirtualCard tagOwner)
        {
            // Without tags the result is 0. There is no null or death check on the owner, and
            // field is dereferenced, so it must not be null.
            if (this.HasTag)
            {
                float bonus = 0.0f;
                for (int i = 0; i < this.TagList.Count; i++)
                {
                    if (this.TagList[i].CheckCondition(tagOwner, field.BestPlayPtn, field, null))
                        bonus += this.TagList[i].EvalArg(tagOwner, field.BestPlayPtn, field, null);
                }
                return bonus;
            }
            return 0;
        }
    }
}
