/*
 * Reports whether the situation's actor matches this tag's filters, checked against the ally hand
 * cards with no play pattern supplied.
 */
using Wizard.Script;

namespace Wizard
{
	public class AICannotPlay : AIFiltersArgument
	{
		public AICannotPlay( string text ) : base( text ) { }

		#region いるかどうかの判定

		public bool IsCannotPlay( AISituationInfo situation, AIVirtualField field, AIVirtualCard owner )
		{

			if( AIFilteringUtility.CheckMatchTargetFiltering( situation.Actor, field.AllyHandCards, this.Filters, null, owner, situation ) )
			{
				return true;
			}

			return false;

		}
		#endregion

	}
}
