/*
 * Pairs a removal's play tags with a first-target-selected flag that starts false.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIVirtualRemovalInfo
	{
		public List<AIPlayTag> Tags { get; private set; }

		public bool IsFirstTargetSelected;

		public AIVirtualRemovalInfo(List<AIPlayTag> tags)
		{
			Tags = tags;
			IsFirstTargetSelected = false;
		}
	}
}
