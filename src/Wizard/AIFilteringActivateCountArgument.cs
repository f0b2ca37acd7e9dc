using System.Collections.Generic;

namespace Wizard
{
	/// <summary>An activate-count argument whose count rises only for trigger cards that pass the filters written first.</summary>
	public class AIFilteringActivateCountArgument : AIActivateCountTagArgument
	{
		public List<AIScriptTokenBase> Filters { get; private set; }

		public AIFilteringActivateCountArgument( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			Filters = GetFilters( _exprList.GetRange( 0, _exprList.Count - SKILL_OWNER_ID_OFFSET ) );
		}
	}
}
