using System.Collections.Generic;

namespace Wizard
{
	/// <summary>What the AI has received from the battle about its board.</summary>
	public class AIBattleInfoReceivedData
	{
		/// <summary>The AI tags a skill gives the card it is attached to, by skill hash.</summary>
		public Dictionary<string, List<AIPlayTag>> AttachedInfoReceiveCollection { get; } = new Dictionary<string, List<AIPlayTag>>();
	}
}
