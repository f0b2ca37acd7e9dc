/*
 * Parses a damage argument: every expression but the last is a filter of the cards damaged, and
 * the last is the damage.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Filters of the cards damaged, then the damage.</summary>
	public class AIAllyClashDamage : AIScriptArgumentExpressions
	{
		private AIPolishConvertedExpression _damageArg;

		public List<AIScriptTokenBase> Filters { get; private set; }

		public AIAllyClashDamage( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			_damageArg = _exprList[_exprList.Count - 1];
			Filters = GetFilters( _exprList.GetRange( 0, _exprList.Count - 1 ) );
		}

		public int GetDamage( AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
			// The damage is evaluated on each call against the tag owner's own field, so it can
			// follow the current play pattern and situation.
			return (int)_damageArg.EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
		}
	}
}
