/*
 * Sets one leader's max life from the last two parsed arguments, counted from the end of the list
 * through overridable offsets. Execute resolves ALLY or OPPONENT relative to the tag owner, clamps
 * the value at 0 and lowers current life to the new max.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Sets the max life of a side's leader: side (ALLY or OPPONENT of the owner), then the value.</summary>
	public class AISetMaxLife : AIScriptArgumentExpressions
	{
		protected AIScriptTokenArgType _side;
		protected AIPolishConvertedExpression _value;

		protected virtual int SIDE_OFFSET { get { return 2; } }

		protected virtual int VALUE_OFFSET { get { return 1; } }

		public AISetMaxLife( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			_side = AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[_exprList.Count - SIDE_OFFSET], new[] { AIScriptTokenArgType.ALLY, AIScriptTokenArgType.OPPONENT } );
			_value = _exprList[_exprList.Count - VALUE_OFFSET];
		}

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{
			if( _side == AIScriptTokenArgType.NONE ) return;
			// ALLY with an ally owner, or OPPONENT with an enemy owner, picks AllyClass; the other
			// two combinations pick EnemyClass.
			var leader = ( _side == AIScriptTokenArgType.ALLY ) == tagOwner.IsAlly ? field.AllyClass : field.EnemyClass;
			// The cast truncates, so 7.9 becomes 7, and negative results become 0.
			int value = System.Math.Max( 0, (int)_value.EvalArg( tagOwner, playPtn, field, situation ) );
			leader.MaxLife = value;
			// Raising the max leaves current life unchanged; only a lower max cuts it.
			if( leader.Life > value ) leader.Life = value;
		}
	}
}
