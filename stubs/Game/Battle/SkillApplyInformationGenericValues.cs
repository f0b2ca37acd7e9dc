// Stand-in for the game's battle engine (not the real engine): the generic values skills keep on a
// card, by index and by key.
using System.Collections.Generic;

public partial class SkillApplyInformation : ISkillApplyInformation
{
	public int[] SkillGenericValueArray { get; set; }

	public Dictionary<string, int> SkillGenericKeyAndValue { get; } = new Dictionary<string, int>();
}
