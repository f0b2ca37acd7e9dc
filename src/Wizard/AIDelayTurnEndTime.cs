using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Policy argument: seconds to wait before ending the turn (argument 0).</summary>
	public class AIDelayTurnEndTime : AIScriptArgumentExpressions
	{
		public AIDelayTurnEndTime( string text ) : base( text ) { }

		public float GetDelayTime( AIVirtualCard owner, List<int> playPtn )
		{
			return EvalArg( 0, owner, playPtn, owner.SelfField );
		}
	}
}
