/*
 * Splits its argument into filters for the attacked card and a final bonus expression. It returns
 * that bonus only when the target passes the filters, and 0 otherwise.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Filters of the card attacked, then the damage added when the owner's side plays out.</summary>
	public class AIOtherPlayoutDamageBonus : AIScriptArgumentExpressions
	{
		private List<AIScriptTokenBase> _filters;

		public AIOtherPlayoutDamageBonus( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			_filters = GetFilters( _exprList.GetRange( 0, _exprList.Count - 1 ) );
		}

		public int GetPlayoutDamageBonus( AIVirtualCard tagOwner, AIVirtualCard target, AIVirtualField field, List<int> playPtn )
		{
			if( !AIFilteringUtility.CheckMatchTargetFiltering( target, null, _filters, playPtn, tagOwner, null ) ) return 0;
			// Count - 1 is the last expression, the one InitExpressions left out of the filters.
			return (int)EvalArg( Count - 1, tagOwner, playPtn, field );
		}
	}
}
