using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The targets a card's skill really took in the battle, as virtual cards.</summary>
	public class RealSkillTargetAIVirtualInformation
	{
		public AIVirtualCard Owner { get; private set; }
		public List<AIVirtualCard> TargetList { get; private set; }

		public RealSkillTargetAIVirtualInformation( AIVirtualCard owner, List<AIVirtualCard> targetList )
		{
			Owner = owner;
			TargetList = targetList;
		}
	}
}
