// Stand-in for the battle engine's skill condition (not the real engine): a leader at half life
// (10 or less) is in its empowered state.
public class SkillConditionHalfLife
{
	public const int HALF_LIFE = 10;

	public static bool IsHalfLife(int life)
	{
		return life <= HALF_LIFE;
	}
}
