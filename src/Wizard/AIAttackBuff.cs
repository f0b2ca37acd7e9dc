/*
 * Reads an AttackBuff argument by position from the end. The last expression is TEMP or PERM, the
 * two before it are attack and life, and all earlier ones are the filters of the cards buffed.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Argument of an AttackBuff tag: filters of the cards buffed, attack, life, and TEMP or PERM.</summary>
	public class AIAttackBuff : AIFiltersArgument
	{
		private const int ATTACK_OFFSET = 3;
		private const int LIFE_OFFSET = 2;
		private const int TEMP_OFFSET = 1;

		public bool IsTemp { get; private set; }

		public AIAttackBuff( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			int cnt = _exprList.Count;
			// IsTemp is true only when the token reads TEMP; any other result counts as not
			// temporary.
			IsTemp = AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[cnt - TEMP_OFFSET], AIBuffSimulationUtility.LEGAL_TEMP_OR_PERM_ARGUMENTS ) == AIScriptTokenArgType.TEMP;
			Filters = GetFilters( _exprList.GetRange( 0, cnt - ATTACK_OFFSET ) );
		}

		/// <summary>
		/// Attack and life are evaluated on each call, not when the argument is parsed, so they can
		/// depend on the tag owner's field and the play pattern.
		/// </summary>
		public void GetBuff( AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, out int attack, out int life )
		{
			int cnt = _exprList.Count;
			attack = (int)_exprList[cnt - ATTACK_OFFSET].EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
			life = (int)_exprList[cnt - LIFE_OFFSET].EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
		}
	}
}
