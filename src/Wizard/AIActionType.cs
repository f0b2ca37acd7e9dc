namespace Wizard
{
	/// <summary>Action kinds the activate counts react to, as the situation's AIOperationType.</summary>
	public static class AIActionType
	{
		/// <summary>An attack (the simulation attacks only with the AI's own cards).</summary>
		public const AIOperationType ALLY_ATTACK = AIOperationType.ATTACK;
	}
}
