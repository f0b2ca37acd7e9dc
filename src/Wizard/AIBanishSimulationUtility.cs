/*
 * Banishes every non-leader target, looping over a snapshot so that changes to targets during
 * removal do not disturb the loop.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Banishing on the virtual field.</summary>
	public static class AIBanishSimulationUtility
	{
		public static void BanishAll( List<AIVirtualCard> targets, AISituationInfo situation )
		{
			foreach( var target in targets.ToArray() )
			{
				if( !target.IsLeader ) target.RemoveCard( situation, AIRemovalType.Banish, true );
			}
		}
	}
}
