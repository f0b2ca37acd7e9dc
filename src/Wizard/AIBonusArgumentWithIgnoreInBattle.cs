/*
 * Reads a bonus whose value is the last expression, or the one before it when the last expression
 * is IGNORE_IN_BATTLE.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A bonus value, last or before a closing IGNORE_IN_BATTLE (the bonus then counts outside battle only).</summary>
	public class AIBonusArgumentWithIgnoreInBattle : AIScriptArgumentExpressions
	{
		protected AIPolishConvertedExpression _bonusValueArg;
		protected int _valueIndexOffset;

		public bool IsIgnoreInBattle { get; private set; }

		public AIBonusArgumentWithIgnoreInBattle( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			// A single expression is always taken as the value, so the flag needs at least two
			// expressions.
			IsIgnoreInBattle = _exprList.Count > 1 && AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[_exprList.Count - 1], new[] { AIScriptTokenArgType.IGNORE_IN_BATTLE } ) != AIScriptTokenArgType.NONE;
			_valueIndexOffset = IsIgnoreInBattle ? 2 : 1;
			_bonusValueArg = _exprList[_exprList.Count - _valueIndexOffset];
		}

		public float GetBonusValue( AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isIgnoreInBattle )
		{
			// Returns 0 only when the caller skips battle-ignored bonuses and this bonus is
			// marked; otherwise the value is evaluated against the owner's field.
			if( isIgnoreInBattle && IsIgnoreInBattle ) return 0f;
			return _bonusValueArg.EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
		}
	}
}
