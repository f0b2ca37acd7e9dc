/*
 * Decides whether ForceAttackUnit tags force an attacker: true at the first tag whose condition
 * holds for the owner on its own field and whose filters match the attacker.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>ForceAttackUnit tags: attackers that pass the filters must attack followers.</summary>
	public class ForceAttackUnitTagCollection : TagCollection
	{
		public ForceAttackUnitTagCollection() { }

		private ForceAttackUnitTagCollection( ForceAttackUnitTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new ForceAttackUnitTagCollection( this );
		}

		public bool IsForceAttackUnit( AIVirtualCard tagOwner, AIVirtualCard attacker, List<int> playPtn, AISituationInfo situation )
		{
			for( int i = 0; TagList != null && i < TagList.Count; i++ )
			{
				// Tags without filter arguments are passed over; a null or empty TagList gives
				// false.
				var arg = TagList[i].ArgumentExpressions as AIFiltersArgument;
				if( arg != null && TagList[i].CheckCondition( tagOwner, playPtn, tagOwner.SelfField, situation )
					&& AIFilteringUtility.CheckMatchTargetFiltering( attacker, null, arg.Filters, playPtn, tagOwner, situation ) ) return true;
			}
			return false;
		}
	}
}
