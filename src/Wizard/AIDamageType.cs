namespace Wizard
{
	/// <summary>The source of damage a barrier applies to.</summary>
	public enum AIDamageType
	{
		All,
		Attack,
		Skill,
		Spell,
	}
}
