// Stand-in for the game's battle engine (not the real engine): what the AI and the skill hash read
// of the abilities and values skills have given a card.
using System.Collections.Generic;

public interface ISkillApplyInformation
{
	List<RepeatSkillInfo> RepeatSkillTimingList { get; }
	int[] SkillGenericValueArray { get; }
	Dictionary<string, int> SkillGenericKeyAndValue { get; }
}
