// Stand-in for the game's battle engine (not the real engine): skills registered to a skill
// processor to be run on some cards.
using System.Collections.Generic;

public class SkillActivation
{
	public List<SkillBase> Skills { get; private set; }
	public List<BattleCardBase> Targets { get; private set; }

	public SkillActivation(List<SkillBase> skills, List<BattleCardBase> targets)
	{
		Skills = skills;
		Targets = targets;
	}
}
