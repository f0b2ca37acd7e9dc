/*
 * Splits a tag argument's expressions into target filters, then one select-type expression counted
 * SELECT_TYPE_OFFSET from the end. Any expressions after that are left for subclasses. The base
 * parse first builds Filters from every expression, and InitExpressions then overwrites Filters
 * with only the expressions before the select index.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Target filters followed by a select type (SELECT_TYPE_OFFSET from the end) and any fixed
	/// arguments after it.
	/// </summary>
	public class AIFiltersAndSelectTypeArgument : AIFiltersArgument
	{
		protected AIScriptTokenArgType[] LegalSelectTypes;

		public AIScriptTokenArgType SelectType { get; private set; }

		protected virtual int SELECT_TYPE_OFFSET { get { return 1; } }

		public AIFiltersAndSelectTypeArgument( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			// Must run before the select type is read, because CreateSingleArgType checks against
			// LegalSelectTypes.
			CreateLegalSelectTypes();
			// With 4 expressions and offset 1, selectIndex is 3, so expressions 0 to 2 are
			// filters. With none, it clamps to 0 and SelectType becomes NONE.
			int selectIndex = System.Math.Max( 0, _exprList.Count - SELECT_TYPE_OFFSET );
			SelectType = selectIndex < _exprList.Count ? AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[selectIndex], LegalSelectTypes ) : AIScriptTokenArgType.NONE;
			Filters = GetFilters( _exprList.GetRange( 0, selectIndex ) );
		}

		protected virtual void CreateLegalSelectTypes()
		{
			LegalSelectTypes = AIPlayTagInitializingUtility.SelectTypes;
		}
	}
}
