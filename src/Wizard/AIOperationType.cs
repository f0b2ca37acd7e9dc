namespace Wizard
{
	/// <summary>The kind of action a situation simulates.</summary>
	public enum AIOperationType
	{
		UNKNOWN,
		PLAY,
		ATTACK,
		EVOLVE,
		TURNSTART,
		TURNEND,
	}
}
