using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// A system variable read from the tag owner or its field when evaluated. Variables this
	/// simulation does not keep read as 0.
	/// </summary>
	public class AIScriptVariableToken : AIScriptTokenBase
	{
		public AIScriptTokenVariableType VariableType { get; private set; }

		public override bool IsOperand { get { return true; } }

		public AIScriptVariableToken( AIScriptTokenVariableType type )
		{
			Type = AIScriptTokenType.VARIABLE;
			VariableType = type;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			var units = field == null ? new List<AIVirtualCard>() : field.AllyInplayCards.Where( c => c.IsUnit && !c.IsDead ).ToList();
			switch( VariableType )
			{
				case AIScriptTokenVariableType.NOW_TURN: return field == null ? 0 : field.Turn;
				case AIScriptTokenVariableType.FIELD_SPACE: return field == null ? 0 : AIVirtualField.INPLAY_MAX - field.AllyInplayCards.Count;
				case AIScriptTokenVariableType.MEMBER_ATK_SUM: return units.Sum( c => c.Attack );
				case AIScriptTokenVariableType.MEMBER_LIFE_SUM: return units.Sum( c => c.Life );
				case AIScriptTokenVariableType.MEMBER_MAX_LIFE: return units.Count == 0 ? 0 : units.Max( c => c.Life );
				case AIScriptTokenVariableType.OWN_ATK: return owner.Attack;
				case AIScriptTokenVariableType.OWN_LIFE: return owner.Life;
				case AIScriptTokenVariableType.OWN_COST: return owner.Cost;
				case AIScriptTokenVariableType.OWN_BASE_ATK: return owner.BaseAttack;
				case AIScriptTokenVariableType.OWN_BASE_LIFE: return owner.BaseLife;
				case AIScriptTokenVariableType.IS_ALLY: return owner.IsAlly ? 1 : 0;
				case AIScriptTokenVariableType.IS_ENEMY: return owner.IsAlly ? 0 : 1;
				case AIScriptTokenVariableType.IS_ON_FIELD: return owner.IsOnField ? 1 : 0;
				case AIScriptTokenVariableType.IS_IN_HAND: return owner.IsInHand ? 1 : 0;
				case AIScriptTokenVariableType.IS_OWNER_TURN: return owner.IsSelfTurn ? 1 : 0;
				case AIScriptTokenVariableType.IS_EVOLVED: return owner.IsEvolution ? 1 : 0;
				case AIScriptTokenVariableType.IS_GUARD: return owner.IsGuard ? 1 : 0;
				case AIScriptTokenVariableType.IS_KILLER: return owner.IsKiller ? 1 : 0;
				case AIScriptTokenVariableType.IS_BERSERK: return field != null && AIBerserkUtility.IsToBeBerserk( field, null, situation, owner.IsAlly ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_TO_BE_BERSERK: return field != null && AIBerserkUtility.IsToBeBerserk( field, playPtn, situation, owner.IsAlly ) ? 1 : 0;
			}
			return 0f;
		}
	}
}
