/*
 * For one timing, appends barrier-removal simulation entries to a caller's list: each
 * AIRemoveBarrier tag of that timing whose condition holds narrows the targets by its filters,
 * evaluates its amount, and adds entries for the filtered cards. Clone goes through the private
 * copy constructor.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>RemoveBarrier tags of a card: barriers taken from filtered cards at a timing.</summary>
	public class RemoveBarrierTagCollection : TagCollection
	{
		public RemoveBarrierTagCollection() { }

		private RemoveBarrierTagCollection( RemoveBarrierTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new RemoveBarrierTagCollection( this );
		}

		/// <summary>Adds to simBarrierList what the tags of this timing take from the filtered targets.</summary>
		public void ExecuteCurrentTimingRemoveBarrier( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, List<AIVirtualCard> targets, List<AIRemoveBarrierSimulationInfo> simBarrierList, AIScriptTokenArgType timing )
		{
			// A null list means there is nowhere to record entries, so nothing is evaluated.
			if( !HasTag || simBarrierList == null ) return;
			foreach( var tag in TagList )
			{
				var removeBarrier = tag.ArgumentExpressions as AIRemoveBarrier;
				// A tag counts only if its argument is an AIRemoveBarrier of this timing, has an
				// amount expression and passes its condition for tagOwner.
				if( removeBarrier == null || removeBarrier.Timing != timing || removeBarrier.CutOrClippingValue == null || !tag.CheckCondition( tagOwner, playPtn, field, null ) ) continue;
				var filtered = AIFilteringUtility.MultipleFiltering( targets, removeBarrier.Filters, tagOwner, playPtn, null );
				int value = (int)removeBarrier.CutOrClippingValue.EvalArg( tagOwner, playPtn, field, null );
				AIBarrierSimulationUtility.AddRemoveBarrierInfoToTargets( ref simBarrierList, filtered, tagOwner, playPtn, field, null, removeBarrier.BarrierType, value );
			}
		}
	}
}
