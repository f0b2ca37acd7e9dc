/*
 * Splits an AttackDamage argument into filters for the cards hit and a damage expression, then
 * evaluates that damage against the tag owner's own field.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Argument of an AttackDamage tag: filters of the cards hit, then the damage.</summary>
	public class AIAttackDamage : AIFiltersArgument
	{
		private AIPolishConvertedExpression _damageArg;

		public AIAttackDamage( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			// The last expression is the damage and every one before it is a filter, so three
			// expressions give two filters.
			_damageArg = _exprList[_exprList.Count - 1];
			Filters = GetFilters( _exprList.GetRange( 0, _exprList.Count - 1 ) );
		}

		public int GetDamage( AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
			return (int)_damageArg.EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
		}
	}
}
