/*
 * Gives the tag owner one keyword ability, chosen by the first token of the first expression. The
 * ability is applied after the base execution by setting one of four flags: killer,
 * destroy-when-attack, drain or guard. Each flag is only ever set to true here.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class AIClashSkill : AIScriptArgumentExpressions
    {
        public AIScriptTokenArgType Skill { get; private set; }

        public AIClashSkill(string text) : base(text)
        {
        }

        protected override void InitExpressions(string text)
        {
            base.InitExpressions(text);
            // Skill is reset to NONE before parsing. If there are no expressions, or the first
            // token is not an argument token, Skill stays NONE and Execute sets no flag.
            Skill = AIScriptTokenArgType.NONE;
            if (_exprList == null || _exprList.Count < 1)
            {
                return;
            }

            AIScriptArgumentToken token = _exprList[0].TokenList[0] as AIScriptArgumentToken;
            if (token != null)
            {
                Skill = token.ArgumentType;
            }
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn,
            AISituationInfo situation = null)
        {
            base.Execute(tagOwner, field, playPtn, situation);
            // Any Skill value outside these four cases, including NONE, changes nothing on the
            // owner.
            switch (Skill)
            {
                case AIScriptTokenArgType.KILLER:
                    tagOwner.IsKiller = true;
                    break;
                case AIScriptTokenArgType.MEDUSA:
                    tagOwner.IsDestroyWhenAttack = true;
                    break;
                case AIScriptTokenArgType.DRAIN:
                    tagOwner.IsDrain = true;
                    break;
                //ガードスキル：title: "ガード", "comment": "相手のフォロワーは、このフォロワーしか攻撃できない。", "デッキ生成": "○",
                case AIScriptTokenArgType.GUARD:
                    tagOwner.IsGuard = true;
                    break;
            }
        }
    }
}
