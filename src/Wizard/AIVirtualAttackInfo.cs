using System.Collections.Generic;

namespace Wizard
{
	/// <summary>An attack of the simulation: attacker, target, and whether it went through.</summary>
	public class AIVirtualAttackInfo : AIVirtualActionInfo
	{
		public bool IsAttackSuccessed { get; set; }

		/// <summary>Processes the when-attack preprocesses registered, run before the rest.</summary>
		public AISituationProcessCollection ProcessCollection { get; private set; }

		public AIVirtualAttackInfo( AIVirtualCard attacker, AIVirtualCard target, AIVirtualActionInfo premise = null )
			: base( attacker, AIOperationType.ATTACK, new AISelectedTargetInfoSet( new AISelectedTargetInfo( new List<AIVirtualCard> { target } ), null ), premise )
		{
			ProcessCollection = new AISituationProcessCollection( this );
		}
	}
}
