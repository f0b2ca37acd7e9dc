/*
 * Adds up flat battle bonus points from the tags whose condition passes for a living owner on its
 * own field. It returns 0 when there is nothing to add.
 */
using AI.LogicExpression;
using System.Collections.Generic;

namespace Wizard
{
    public class BattleBonusTagCollection : TagCollection
    {
        public BattleBonusTagCollection() : base() { }
        private BattleBonusTagCollection(BattleBonusTagCollection param) : base(param) { }

        public override TagCollection Clone()
        {
            return new BattleBonusTagCollection(this);
        }

        public float GetBattleBonus(AIVirtualCard tagOwner, List<int> playPtn)
        {
            float retPointBonus = 0f;
            if (tagOwner == null || tagOwner.IsDead || !HasTag) return retPointBonus;

            var ownerFeild = tagOwner.SelfField;
            var query = ownerFeild.ParamQuery;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag tag = TagList[i];
                // Tags for which IsHoldingEVAL is true are skipped before their condition is
                // checked, so they never add to this sum. Passing tags worth 2 and 3 give 5.
                if (!tag.IsHoldingEVAL() && tag.CheckCondition(tagOwner, playPtn, ownerFeild, null))
                    retPointBonus += tag.EvalArg(tagOwner, playPtn, ownerFeild, null);
            }
            return retPointBonus;
        }
    }
}
