// Stand-in for the game's battle engine (not the real engine): the skills other cards attached.
public partial class SkillApplyInformation
{
	public AttachedSkillsInfo AttachedSkillsInfo { get; } = new AttachedSkillsInfo();
}
