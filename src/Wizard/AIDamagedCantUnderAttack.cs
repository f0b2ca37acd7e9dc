/*
 * Marks the tag owner as unable to be attacked. It does this by calling
 * ChangeIsCantUnderAttack(true) after the base execution, and nothing here turns it off.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIDamagedCantUnderAttack : AIScriptArgumentExpressions
    {
        public AIDamagedCantUnderAttack(string text) : base(text)
        {
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn,
            AISituationInfo situation = null)
        {
            base.Execute(tagOwner, field, playPtn, situation);
            tagOwner.ChangeIsCantUnderAttack(true);
        }
    }
}
