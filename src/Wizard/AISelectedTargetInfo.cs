using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The cards one target selection of an action chose.</summary>
	public class AISelectedTargetInfo
	{
		public List<AIVirtualCard> Targets { get; set; }
		public TargetSelectType Type { get; set; }
		/// <summary>How the selecting skill removes its targets.</summary>
		public AIRemovalType RemovalType { get; set; }

		public bool HasTarget { get { return Targets != null && Targets.Count > 0; } }

		public AISelectedTargetInfo( List<AIVirtualCard> targets )
		{
			Targets = targets;
		}
	}
}
