using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The cards one target selection of an action chose.</summary>
	public class AISelectedTargetInfo
	{
		public List<AIVirtualCard> Targets { get; private set; }

		public bool HasTarget { get { return Targets != null && Targets.Count > 0; } }

		public AISelectedTargetInfo( List<AIVirtualCard> targets )
		{
			Targets = targets;
		}
	}
}
