// Stand-in for the game's battle engine (not the real engine): a repeat of skills given to a class.
public class RepeatSkillInfo
{
	public string Timing { get; private set; }
	public string Target { get; private set; }
	public SkillBase Skill { get; private set; }
	/// <summary>True once the repeat is set to be taken off.</summary>
	public bool IsRemoveReservation { get; set; }

	public RepeatSkillInfo(string timing, string target, SkillBase skill)
	{
		Timing = timing;
		Target = target;
		Skill = skill;
	}
}
